// The host clinical program's part for COM components: it creates the component by its ProgId
// (as CreateObject does) from the assemblies beside this program, calls one method and prints
// what it returns.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace HostCom
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: HostCom <ProgId> <Method> [args...]");
                return 1;
            }
            Type type = FindComponent(args[0]);
            if (type == null)
            {
                Console.Error.WriteLine("no component with ProgId " + args[0]);
                return 2;
            }
            string[] values = args.Skip(2).ToArray();
            MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == args[1] && m.GetParameters().Length == values.Length);
            if (method == null)
            {
                Console.Error.WriteLine("no method " + args[1] + " with " + values.Length + " arguments on " + type.FullName);
                return 3;
            }
            object[] arguments = method.GetParameters().Select((p, i) => Argument(values[i], p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType)).ToArray();
            object component = Activator.CreateInstance(type);
            object result = method.Invoke(component, arguments);
            Console.WriteLine(result);
            return 0;
        }

        private static object Argument(string value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return value.Length == 0 ? null : Convert.ChangeType(value, underlying);
            return Convert.ChangeType(value, type);
        }

        private static Type FindComponent(string progId)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    ProgIdAttribute attribute = type.GetCustomAttribute<ProgIdAttribute>();
                    if ((attribute != null && string.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase)) || type.FullName == progId)
                        return type;
                }
            }
            return null;
        }
    }
}
