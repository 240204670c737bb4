/*
 * Models a hospital admission as a kind of Visita, adding an admission type and a MotivoRicovero
 * reason. Both start null until assigned.
 */
namespace Beans
{
    /// <summary>
    /// Ricovero
    /// </summary>
    public class Ricovero : Visita
    {
        #region Constructors
        public Ricovero()
        {

        }

        #endregion

        //Ricovero
        private TipoRicovero tipo;
        public TipoRicovero Tipo
        {
            set
            {
                tipo = value;
            }
            get
            {
                return tipo;
            }
        }

        //Ricovero
        private MotivoRicovero motivo;
        public MotivoRicovero Motivo
        {
            set
            {
                motivo = value;
            }
            get
            {
                return motivo;
            }
        }


    }
}
