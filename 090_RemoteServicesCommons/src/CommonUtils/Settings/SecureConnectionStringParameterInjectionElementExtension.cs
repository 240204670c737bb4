/*
 * Registers SecureConnectionStringParameterValueElement with Unity's configuration schema under
 * the element name connectionString, so configured values can read connection strings.
 */
using Microsoft.Practices.Unity.Configuration;

namespace CommonUtils.Settings
{
    /// <summary>
    /// Estensions to Unity ConnectionStrings configuration file
    /// </summary>
    public sealed class SecureConnectionStringParameterInjectionElementExtension : SectionExtension
    {
        public override void AddExtensions(SectionExtensionContext context)
        {
            context.AddElement<SecureConnectionStringParameterValueElement>("connectionString");
        }
    }
}
