/*
 * Keeps a modified flag that only goes one way. SetModified raises Modified once registering is
 * enabled, and nothing here ever clears it.
 */
namespace Beans.Beans
{
    public abstract class AbstractRegister
    {
        /// <summary>
        /// Passing false leaves changes unrecorded until EnableRegister is called.
        /// </summary>
        protected AbstractRegister(bool enableRegister = true)
        {
            if (enableRegister)
            {
                EnableRegister();
            }
        }
        
        protected void SetModified()
        {
            if ( _canRegister && !_modified )
            {
                _modified = true;
            }
        }

        public void EnableRegister()
        {
            _canRegister = true;
        }

        private bool _modified;
        public bool Modified { get { return _modified; } }

        private bool _canRegister;
    }
}
