using System;
using System.Reflection;

namespace Utility
{
    /// <summary>The attributes of the assembly that holds a type (what a plug-in shows about itself).</summary>
    public class AssemblyInfoHelper
    {
        private readonly Assembly _assembly;

        public AssemblyInfoHelper(Type type)
        {
            _assembly = type.Assembly;
        }

        private T Attr<T>() where T : Attribute => (T)Attribute.GetCustomAttribute(_assembly, typeof(T));

        public string Title => Attr<AssemblyTitleAttribute>()?.Title ?? _assembly.GetName().Name;
        public string Description => Attr<AssemblyDescriptionAttribute>()?.Description ?? string.Empty;
        public string Company => Attr<AssemblyCompanyAttribute>()?.Company ?? string.Empty;
        public string AssemblyVersion => _assembly.GetName().Version.ToString();
    }
}
