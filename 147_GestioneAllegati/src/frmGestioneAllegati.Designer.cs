namespace GestioneAllegati { public partial class frmGestioneAllegati { private void InitializeComponent() { } } }
