namespace Elvetia.NORVATEC.Gate.InvioDematServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    public delegate void invioPrescrittoCompletedEventHandler(object sender, invioPrescrittoCompletedEventArgs e);
}
