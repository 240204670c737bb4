/*
 * A blood-glucose test whose Valore reads and writes the ValoreBreve inherited from Accertamento.
 */
namespace Beans
{
    public class Glicemia : Accertamento
    {
        public string Valore
        {
            get { return this.ValoreBreve; }
            set { this.ValoreBreve = value; }
        }
    }
}
