/*
 * Declares a factory that returns an ILogger for a given file name.
 */
using Microsoft.Extensions.Logging;

namespace IMVC_Doctor
{
   public interface IFactoryLogger
   {
      ILogger CreateLogger(string fileName);
   }
}
