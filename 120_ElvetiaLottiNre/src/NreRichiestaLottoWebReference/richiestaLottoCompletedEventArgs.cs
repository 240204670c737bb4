namespace Elvetia.LottiNre.NreRichiestaLottoWebReference {
    using System.Diagnostics;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class richiestaLottoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal richiestaLottoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LottoRicevutaNRE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LottoRicevutaNRE)(this.results[0]));
            }
        }
    }
}
