/*
 * Bundles an Impegnativa bean, a StringPair and two booleans behind plain get and set methods, so
 * they can travel together as one object; values are stored as given, with no checks or copies.
 */
namespace CyriVan
{
    class ImpegnativaContext
    {

        private Beans.Impegnativa impegnativa;
        public Beans.Impegnativa GetImpegnativa()
        {
            return this.impegnativa;
        }
        public void SetImpegnativa(Beans.Impegnativa value)
        {
            this.impegnativa = value;
        }
        private StringPair pair;
        public StringPair GetPair()
        {
            return this.pair;
        }
        public void SetPair(StringPair value)
        {
            this.pair = value;
        }
        /// <summary>
        /// Both flags start false and the two references start null until their setters are called;
        /// the class gives the flags no meaning of its own.
        /// </summary>
        private bool firstFlag;
        public bool GetFirstFlag()
        {
            return this.firstFlag;
        }
        public void SetFirstFlag(bool value)
        {
            this.firstFlag = value;
        }
        private bool secondFlag;
        public bool GetSecondFlag()
        {
            return this.secondFlag;
        }
        public void SetSecondFlag(bool value)
        {
            this.secondFlag = value;
        }
    }
}
