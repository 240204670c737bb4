/*
 * Supplies a Unity injection value from an appSettings entry, resolving a Key Vault reference
 * first and converting the text to the target type. GetInjectionParameterValue receives the type
 * at configuration time. Resolve works the type out from the current build operation. Both end in
 * CreateInstance.
 */
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using Microsoft.Practices.Unity.Configuration.ConfigurationHelpers;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;

namespace CommonUtils.Settings
{
    /// <summary>
    /// Implement Unity configuration file for getting AppSetting values
    /// by using references to Azure Key Vault
    /// </summary>
    public sealed class SecureAppSettingsParameterValueElement : ValueElement, IDependencyResolverPolicy
    {
        [ConfigurationProperty("appSettingsKey", IsRequired = true)]
        public string AppSettingsKey
        {
            get { return (string)this["appSettingsKey"]; }
            set { this["appSettingsKey"] = value; }
        }

        private object CreateInstance(Type parameterType)
        {
            // A missing entry returns null before any mapping or conversion, so the converter is
            // never handed null from here.
            object value = ConfigurationManager.AppSettings[AppSettingsKey];
            if (value == null)
            {
                return value;
            }

            // A value that is not a reference comes back unchanged, so this step changes nothing
            // when SecureConfigProxy has already resolved it.
            value = KeyVaultMapper.MapAppSetting(value as string);

            if (parameterType != typeof(string))
            {
                value = this.GetTypeConverter(parameterType).ConvertFromInvariantString(value as string);
            }

            return value;
        }

        private TypeConverter GetTypeConverter(Type parameterType)
        {
            // A converter type named in the configuration takes precedence over the default
            // converter for the parameter type.
            if (!String.IsNullOrEmpty(this.TypeConverterTypeName))
            {
                return Activator.CreateInstance(TypeResolver.ResolveType(TypeConverterTypeName)) as TypeConverter;
            }
            return TypeDescriptor.GetConverter(parameterType);
        }

        public override InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, Type parameterType)
        {
            // The value is read once here and fixed inside the InjectionParameter, so later
            // appSettings changes do not reach this registration.
            var value = CreateInstance(parameterType);
            return new InjectionParameter(parameterType, value);
        }

        public object Resolve(IBuilderContext context)
        {
            Type requiredType = null;

            if (context.CurrentOperation is ResolvingPropertyValueOperation)
            {
                var op = context.CurrentOperation as ResolvingPropertyValueOperation;
                requiredType = op.TypeBeingConstructed.GetProperty(op.PropertyName).PropertyType;
            }
            else if (context.CurrentOperation is ConstructorArgumentResolveOperation)
            {
                var op = context.CurrentOperation as ConstructorArgumentResolveOperation;
                // For a signature such as "Ctor(System.String a, System.Int32 b)", each argument
                // keeps its first word, giving "System.String" and "System.Int32" for
                // Type.GetType; Single then requires exactly one parameter with the operation's
                // name.
                Type[] constructorArgTypes = op.ConstructorSignature.Split('(')[1].Split(')')[0].Split(',').Select(x => Type.GetType(x.Trim().Split(' ')[0])).ToArray();
                requiredType = op.TypeBeingConstructed.GetConstructor(constructorArgTypes).GetParameters().Where(p => p.Name == op.ParameterName).Single().ParameterType;
            }
            else if (context.CurrentOperation is MethodArgumentResolveOperation)
            {
                var op = context.CurrentOperation as MethodArgumentResolveOperation;
                // For "Void Init(System.String s)", the text before '(' is split on spaces and
                // index 1 gives "Init".
                string methodName = op.MethodSignature.Split('(')[0].Split(' ')[1];
                Type[] methodArgTypes = op.MethodSignature.Split('(')[1].Split(')')[0].Split(',').Select(x => Type.GetType(x.Trim().Split(' ')[0])).ToArray();
                requiredType = op.TypeBeingConstructed.GetMethod(methodName, methodArgTypes).GetParameters().Where(p => p.Name == op.ParameterName).Single().ParameterType;
            }

            return CreateInstance(requiredType);
        }
    }
}
