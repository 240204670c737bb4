namespace Elvetia.NORVATEC.Gate.VisualizzaDematServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void visualizzaPrescrittoCompletedEventHandler(object sender, visualizzaPrescrittoCompletedEventArgs e);
}
