/*
 * Base for parsed options: subclasses say whether a value follows and how it is stored, while
 * IsSet records that the option appeared on the command line.
 */
namespace CommandLineOptions {
    internal abstract class OptionBase {
        private string name;
        private bool isSet;

        public abstract bool HasArgument { get; }

        public abstract string Value { get; set; }

        public OptionBase(string name) {
            Startup.Bootstrap.Initialize();
            this.name = name;
        }

        public bool IsSet {
            get {
                return isSet;
            }
            set {
                isSet = value;
            }
        }
    }
}
