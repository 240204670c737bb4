/*
 * Abstract base for a named setting: subclasses supply a string value and their own validity
 * check, while the base keeps an on/off flag.
 */
namespace ElveTia.Fo
{
      internal abstract class SettingBase
      {
            private string name;
            private bool enabled;
            public SettingBase(string name)
            {
                  this.name = name;
            }
            public abstract bool IsValid { get; }
            public abstract string Value { get; set; }
            /// <summary>
            /// The flag starts false, and nothing here ties it to IsValid or Value.
            /// </summary>
            public bool Enabled
            {
                  get
                  {
                        return enabled;
                  }
                  set
                  {
                        enabled = value;
                  }
            }
      }
}
