/*
 * A two-valued result enumeration, success or failure, for license services.
 */
namespace MilleUpdater.Services.License
{
   public enum status
   {
      SUCCESS,

      FAILURE
   }
}
