/*
 * Serialization binder that resolves types from assembly names with a fixed prefix against the
 * executing assembly instead.
 */
namespace Serialization.TypeBinding {
    using System;
    using System.Runtime.Serialization;

    internal sealed class AssemblyTypeBinder : SerializationBinder {
        public AssemblyTypeBinder() {
            RuntimeBootstrap.TOf528UTOB8cNHIi6cT.OENldo5OB5();
        }

        public override Type BindToType(string assemblyName, string typeName) {
            Type type = null;
            if (assemblyName.StartsWith(StringHelpers.sq0gNrpkmmkKYmqW20.R33Sb2poP(-1203779977 ^ -1203779257))) {
                assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                // The type name and the rewritten assembly name are combined into one string for
                // Type.GetType.
                type = Type.GetType(string.Format(StringHelpers.sq0gNrpkmmkKYmqW20.R33Sb2poP(unchecked(-(-827741651)) ^ 827742851), typeName, assemblyName));
                return type;
            }

            // Any other assembly name leaves the type null.
            return type;
        }
    }
}
