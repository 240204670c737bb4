using System;

namespace IMVC_Doctor
{
    /// <summary>
    /// Null Object
    /// </summary>
    public class NullViewDoctor : IView_Doctor
    {
        /// <summary>
        /// Mostra dettaglio
        /// </summary>
        public void Show()
        {
        }

        /// <summary>
        /// Chiudi dettaglio
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Testo del titolo
        /// </summary>
        /// <param name="text"></param>
        public void set_title_text(string text)
        {
        }

        /// <summary>
        /// Nome della vista, ad esempio: PA, Reparto, etc...
        /// </summary>
        /// <param name="name"></param>
        public void set_view_name(string name)
        {
        }

        /// <summary>
        /// Label di testo
        /// </summary>
        /// <param name="text"></param>
        public void set_label_text(string text)
        {
        }

        /// <summary>
        /// Visualizza record successivo
        /// </summary>
        public void next_record()
        {
        }

        /// <summary>
        /// Imposta numero di record
        /// </summary>
        /// <param name="value"></param>
        public void set_value(int value)
        {
        }

        /// <summary>
        /// Conta i record
        /// </summary>
        /// <param name="count"></param>
        public void count_records(int count)
        {
        }

        /// <summary>
        /// Imposta il controller
        /// </summary>
        /// <param name="doctor"></param>
        public void set_control(IControl_Doctor doctor)
        {
        }

        /// <summary>
        /// Label di descrizione
        /// </summary>
        /// <param name="text"></param>
        public void set_label_description(string text)
        {
        }
    }
}
