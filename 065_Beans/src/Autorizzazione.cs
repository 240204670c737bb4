/*
 * Two subclasses of AbstractAutorizzazione: Concessione adds a PrestIncentBase reference and
 * Registro adds a register-number string, and both constructors only chain to the base
 * constructor.
 */
using Beans.Abstract;

namespace Beans
{
    public class Concessione : AbstractAutorizzazione
    {
        PrestIncentBase ppip;
        public PrestIncentBase Ppip{ get{return this.ppip;} set{this.ppip = value;}}
        public Concessione() : base() {}
    }
    
    public class Registro : AbstractAutorizzazione
    {
        string numeroRegistro;
        public string NumeroRegistro{get{return this.numeroRegistro;} set{this.numeroRegistro = value;}}
        
        public Registro() : base() {}
    }
}
