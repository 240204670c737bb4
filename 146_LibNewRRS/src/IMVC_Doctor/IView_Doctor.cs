namespace IMVC_Doctor
{
    //
    // Interfaccia per le view
    //
    public interface IView_Doctor
    {
        //
        // Metodi dell interfaccia
        //
        void Show();                    // Per mostrare la view
        /// <summary>
        /// Called once per record after the job, including jobs that failed or were skipped
        /// partway.
        /// </summary>
        void Close();                   // Per chiudere la view
        void set_title_text(string text); // Setta il testo del titolo della view
        void set_view_name(string name);
        void set_label_text(string text); // Setta il testo della label della view
        void next_record();               // Passa al prossimo record
        /// <summary>
        /// The value should not exceed the maximum set by count_records.
        /// </summary>
        void set_value(int value);      // Setta il valore della progress bar
        void count_records(int count);  // Conta n° record e setta il massimo
        // Metodo impostazione controller
        void set_control(IControl_Doctor doctor);
        void set_label_description(string text);
    }
}
