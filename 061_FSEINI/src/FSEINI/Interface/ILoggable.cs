/*
 * Lets a caller hand an implementation three separate logging delegates, one setter per delegate
 * type.
 */
namespace FSEINI.Interface
{
    public interface ILoggable
    {
        void SetDelegateLogFunction(Eu.Teltaza.MilleCommons.Beans.LogFunction logFunction);

        void SetDelegateLogExFunction(Eu.Teltaza.MilleCommons.Beans.LogExFunction logExFunction);
        
        void SetDelegateLogFileFunction(Eu.Teltaza.MilleCommons.Beans.LogFileFunction logFileFunction);

    }
}
