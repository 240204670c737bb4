/*
 * Option that expects one following argument, which the parser stores in Value.
 */
namespace ValueOptions {
    internal class ValueOption : CommandLineOptions.OptionBase {
        /// <summary>
        /// Stays null until Parse assigns it, so an option that never appeared reads as null.
        /// </summary>
        private string value;

        public ValueOption(string name) : base(name) {
            Startup.Bootstrap.Initialize();
        }

        public override bool HasArgument {
            get {
                return true;
            }
        }

        public override string Value {
            get {
                return value;
            }
            set {
                this.value = value;
            }
        }
    }
}
