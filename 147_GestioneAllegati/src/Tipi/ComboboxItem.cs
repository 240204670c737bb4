/*
 * Pairs an integer Value with display Text; ToString returns Text, so a combo box holding the item
 * shows that text.
 */
namespace GestioneAllegati.Tipi
{
    public class ComboboxItem
    {
        public string Text { get; set; }
        public int Value { get; set; }

        public ComboboxItem()
        { }

        public ComboboxItem(int valore, string testo)
        {
            this.Value = valore;
            this.Text = testo;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
