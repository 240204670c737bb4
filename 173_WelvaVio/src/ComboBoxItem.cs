namespace WelvaVio
{
    // Modello semplice per popolamento combobox (Text/Value)
    public class ComboBoxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// ComboBox shows ToString(), so the list displays Text; a null Text shows an empty entry.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
