/*
 * Registers named options in a hashtable, then scans an argument array from its start. Each
 * dash-prefixed option is marked as set, and value options take the next argument as their value.
 * The scan stops at the first argument without a leading dash, and that argument and everything
 * after it become the remaining arguments. Options must be created before Parse runs.
 */
namespace CommandLineParsing {
    internal sealed class CommandLineParser {
        private System.Collections.Hashtable options;

        private string[] arguments;

        private string[] remainingArguments;

        /// <summary>
        /// Registering a name again replaces the earlier option, since the Hashtable indexer
        /// overwrites an existing key.
        /// </summary>
        public CommandLineOptions.OptionBase CreateFlag(string name) {
            CommandLineOptions.OptionBase option = new SwitchOptions.FlagOption(name);
            options[name] = option;
            return option;
        }

        public CommandLineOptions.OptionBase CreateValueOption(string name) {
            CommandLineOptions.OptionBase option = new ValueOptions.ValueOption(name);
            options[name] = option;
            return option;
        }

        public void Parse(string[] args) {
            arguments = args;
            // A null array returns before remainingArguments is assigned, so that field keeps what
            // an earlier Parse left, or null.
            if (args == null) {
                return;
            }
            int index = 0;
            // The length check guards the [0] index; an empty argument ends the option section
            // like any argument without a dash.
            while (index < args.Length && args[index].Length > 0 && args[index][0] == '-') {
                string argument = args[index++];
                if (argument[0] == '-') {
                    // The name is the text after one dash, so "--x" looks up "-x".
                    string optionName = argument.Substring(1);
                    CommandLineOptions.OptionBase option = FindOption(optionName);
                    if (option == null) {
                        throw new OptionErrors.OptionException(Localization.Messages.qrSiQtsB0I(-92580050 ^ -92580156) + optionName + Localization.Messages.qrSiQtsB0I(40484857 ^ 40484359));
                    }
                    // IsSet is raised before the value checks, so it stays true if those checks
                    // throw.
                    option.IsSet = true;
                    if (option.HasArgument) {
                        if (!HasMoreArguments(index)) {
                            throw new OptionErrors.OptionException(Localization.Messages.qrSiQtsB0I(unchecked(-(-2044254414)) ^ 2044254954) + optionName);
                        }
                        // Example: with -o a value option, {"-o", "out", "file"} stores "out" and
                        // leaves {"file"} remaining.
                        string optionValue = args[index++];
                        // A value starting with a dash is treated as a forgotten value; a lone "-"
                        // (standard output) is a value.
                        if (optionValue.Length > 1 && optionValue[0] == '-') {
                            throw new OptionErrors.OptionException(Localization.Messages.qrSiQtsB0I(~546009731 ^ -546009256) + optionName);
                        }
                        option.Value = optionValue;
                    }
                }
            }
            if (index < args.Length) {
                remainingArguments = new string[args.Length - index];
                System.Array.Copy(args, index, remainingArguments, 0, remainingArguments.Length);
                return;
            }
            remainingArguments = new string[0];
        }

        public string[] GetRemainingArguments() {
            return remainingArguments;
        }

        private bool HasMoreArguments(int index) {
            return index < arguments.Length;
        }

        /// <summary>
        /// Returns null for an unregistered name, as the Hashtable indexer does for missing keys.
        /// </summary>
        private CommandLineOptions.OptionBase FindOption(string name) {
            return (CommandLineOptions.OptionBase)options[name];
        }

        public CommandLineParser() {
            Startup.Bootstrap.Initialize();
            options = new System.Collections.Hashtable();
        }
    }
}
