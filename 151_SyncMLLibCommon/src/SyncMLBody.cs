using SyncMLContract;
using System;

namespace SyncMLLibCommon
{
    /// <summary>
    /// The Body tag container for commands.
    /// </summary>
    public class SyncMLBody
    {
        /// <summary>
        /// Starts false, so a body is synchronous unless a caller sets Async.
        /// </summary>
        private bool _async = false;
        public MethodClass MClass { get; set; }
        public MethodCommand MCommand{ get; set; }

        public Boolean Async
        {
            get
            {
                return this._async;
            }
            set
            {
                this._async = value;
            }
        }
        public String Data{ get; set; }       

        /// <summary>
        /// Specializable attributes must like on service response
        /// to override again on saveStream
        /// Some information could be dinamic,
        /// database credential for example
        /// </summary>
        public SyncMLResponse Result { get; set; }

        /// <summary>
        /// Sent with the body alongside Data; CreateBody fills it only through the four-argument
        /// overload.
        /// </summary>
        public String JsonConnectionParameters { get; set; }
    }
}
