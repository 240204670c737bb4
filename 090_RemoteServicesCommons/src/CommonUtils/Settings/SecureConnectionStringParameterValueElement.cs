/*
 * Supplies a Unity injection value from a named connection string. It resolves a Key Vault
 * reference against the secure connection file, then converts the text to the target type when
 * that type is not string. GetInjectionParameterValue uses the type Unity passes in at
 * configuration time. Resolve derives the type from the current property, constructor or method
 * build operation. Both then call CreateInstance.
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
    /// Implement Unity configuration file for getting ConnectionString values
    /// by using references to Azure Key Vault
    /// </summary>
    public sealed class SecureConnectionStringParameterValueElement : ValueElement, IDependencyResolverPolicy
    {
        /// <summary>
        /// Name of the connection string entry, written as the required key attribute.
        /// </summary>
        [ConfigurationProperty("key", IsRequired = true)]
        public string ConnectionStringKey
        {
            get { return (string)this["key"]; }
            set { this["key"] = value; }
        }

        private object CreateInstance(Type parameterType)
        {
            object value;
            try
            {
                // An unknown name makes the indexer return null and this property access throw;
                // the catch turns that, like any other read failure, into a null result.
                value = ConfigurationManager.ConnectionStrings[ConnectionStringKey].ConnectionString;
                if (value == null)
                {
                    return value;
                }
            }
            catch
            {
                return null;
            }

            // Plain connection strings come back from the mapper unchanged.
            value = KeyVaultMapper.MapConnectionString(value as string);

            if (parameterType != typeof(string))
            {
                value = this.GetTypeConverter(parameterType).ConvertFromInvariantString(value as string);
            }

            return value;
        }

        private TypeConverter GetTypeConverter(Type parameterType)
        {
            // A converter type named in the configuration overrides the default converter for
            // parameterType.
            if (!String.IsNullOrEmpty(this.TypeConverterTypeName))
            {
                return Activator.CreateInstance(TypeResolver.ResolveType(TypeConverterTypeName)) as TypeConverter;
            }
            return TypeDescriptor.GetConverter(parameterType);
        }

        public override InjectionParameterValue GetInjectionParameterValue(IUnityContainer container, Type parameterType)
        {
            // The value is computed once at configuration time and stays fixed in the returned
            // InjectionParameter.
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
                // Each comma-separated argument keeps only its first word, so "System.String name"
                // becomes "System.String"; Single then demands exactly one parameter with the
                // operation's name.
                Type[] constructorArgTypes = op.ConstructorSignature.Split('(')[1].Split(')')[0].Split(',').Select(x => Type.GetType(x.Trim().Split(' ')[0])).ToArray();
                requiredType = op.TypeBeingConstructed.GetConstructor(constructorArgTypes).GetParameters().Where(p => p.Name == op.ParameterName).Single().ParameterType;
            }
            else if (context.CurrentOperation is MethodArgumentResolveOperation)
            {
                var op = context.CurrentOperation as MethodArgumentResolveOperation;
                // The method name is the second space-separated word before '(', so "Void
                // Init(...)" gives "Init".
                string methodName = op.MethodSignature.Split('(')[0].Split(' ')[1];
                Type[] methodArgTypes = op.MethodSignature.Split('(')[1].Split(')')[0].Split(',').Select(x => Type.GetType(x.Trim().Split(' ')[0])).ToArray();
                requiredType = op.TypeBeingConstructed.GetMethod(methodName, methodArgTypes).GetParameters().Where(p => p.Name == op.ParameterName).Single().ParameterType;
            }

            return CreateInstance(requiredType);
        }
    }
}
