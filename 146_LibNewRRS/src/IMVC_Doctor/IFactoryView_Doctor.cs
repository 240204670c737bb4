namespace IMVC_Doctor
{
   //
   // Factory pattern, questa questa Factory ritorna la view generica di tipo IVIEW
   //
   public interface IFactoryView_Doctor
   {
      // View generica
      IView_Doctor ViewCreate();
   }
}
