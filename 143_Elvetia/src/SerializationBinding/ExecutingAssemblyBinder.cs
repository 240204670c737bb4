/*
 * Resolves serialized types whose assembly name starts with a prefix from SgEd7UMS0 against the
 * running assembly, and returns null for any other assembly name.
 */
using System;
using System.Runtime.Serialization;

namespace SerializationBinding {
    internal sealed class ExecutingAssemblyBinder : SerializationBinder {
        public override Type BindToType (string assemblyName, string typeName) {
            Type boundType = null;
            if (assemblyName.StartsWith (hBa92VG51QwY99l7p2.waBprsJh8YDbkeeRPh.SgEd7UMS0 (~1246053492 ^ -1246055237))) {
                assemblyName = System.Reflection.Assembly.GetExecutingAssembly ().FullName;
                // Type.GetType looks up a name built from typeName and the running assembly's full
                // name, and yields null when nothing matches.
                boundType = Type.GetType (string.Format (hBa92VG51QwY99l7p2.waBprsJh8YDbkeeRPh.SgEd7UMS0 (unchecked (-1258809010 - -1962164621) ^ 703354251), typeName, assemblyName));
                return boundType;
            }
            return boundType;
        }
    }
}
