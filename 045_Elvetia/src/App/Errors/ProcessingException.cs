/*
 * Exception type with no message or inner exception, built only through its parameterless base
 * constructor.
 */
namespace App.Errors
{
    using System;
    
    internal class ProcessingException :
      Exception
    {
        public ProcessingException()
          : base()
        {
        }
    }
}
