/*
 * Declares two enumerations: project status stages and user type categories.
 */
namespace MilleUpdater
{
   public enum ProjectStatus
   {
      Active,

      Due,

      Expired
   }

   public enum TipoUtente
   {
      Amministratore,

      Titolare,

      Sostituto,

      Collaboratore
   }
}
