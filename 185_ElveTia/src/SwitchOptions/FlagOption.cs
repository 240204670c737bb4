/*
 * Option that takes no argument: the parser only sets IsSet for it, and any read or write of Value
 * throws.
 */
namespace SwitchOptions {
    internal class FlagOption : CommandLineOptions.OptionBase {
        public FlagOption(string name) : base(name) {
            Startup.Bootstrap.Initialize();
        }

        public override bool HasArgument {
            get {
                return false;
            }
        }

        /// <summary>
        /// Parse never touches Value for flags, because HasArgument is false.
        /// </summary>
        public override string Value {
            get {
                throw new System.Exception(Localization.Messages.qrSiQtsB0I(-236737036 ^ -236737452));
            }
            set {
                throw new System.Exception(Localization.Messages.qrSiQtsB0I(-1991027036 >> 5 ^ -62219499));
            }
        }
    }
}
