/*
 * Registers SecureAppSettingsParameterValueElement with Unity's configuration schema under the
 * element name appSettings, so configured values can read app settings.
 */
using Microsoft.Practices.Unity.Configuration;

namespace CommonUtils.Settings
{
    /// <summary>
    /// Estensions to Unity AppSettins configuration file
    /// </summary>
    public sealed class SecureAppSettingsParameterInjectionElementExtension : SectionExtension
    {
        public override void AddExtensions(SectionExtensionContext context)
        {
            context.AddElement<SecureAppSettingsParameterValueElement>("appSettings");
        }
    }
}
