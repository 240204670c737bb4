/*
 * Holds a named setting's string value in a private field, reports itself available, and returns
 * whatever text was last assigned.
 */
namespace Configuration {
    using Oy2jkJFdwV5VB6SWZr;

    internal class StringSetting : SettingBase {
        private string text;

        public StringSetting(string name) : base(name) {
        }

        /// <summary>
        /// Availability does not depend on the stored text, even when it is null or empty.
        /// </summary>
        public override bool IsAvailable => true;

        public override string Text {
            get => text;
            set => text = value;
        }
    }
}
