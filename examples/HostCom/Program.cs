// The host clinical program's part for COM components: it creates the component by its ProgId
// (as CreateObject does) from the assemblies beside this program, then calls its methods on that
// one object, in order (calls separated by "+"), and prints what each returns (a list with its
// items, as JSON). A call written "while <value> <Method> [args...]" is repeated once a second
// while it returns that value, as the host polls a component's state. A class that its exe serves
// out of process (ExecutableComServer) is created as COM does: the exe's Main starts the server first.
// A call that throws is reported (on standard error, exit code 4) and the next calls go on with the
// same object, as the host goes on after a component's error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using interop.UnmanagedLib;

namespace HostCom
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: HostCom <ProgId> [while <value>] <Method> [args...] [+ [while <value>] <Method> [args...]]...");
                return 1;
            }
            Type type = FindComponent(args[0]);
            if (type == null)
            {
                Console.Error.WriteLine("no component with ProgId " + args[0]);
                return 2;
            }
            var words = new List<List<string>> { new List<string>() };
            foreach (string arg in args.Skip(1))
            {
                if (arg == "+")
                    words.Add(new List<string>());
                else
                    words[words.Count - 1].Add(arg);
            }
            var calls = new List<Tuple<MethodInfo, string[], string>>();
            foreach (List<string> call in words)
            {
                string repeatWhile = call.Count > 2 && call[0] == "while" ? call[1] : null;
                string name = call.ElementAtOrDefault(repeatWhile == null ? 0 : 2);
                string[] values = call.Skip(repeatWhile == null ? 1 : 3).ToArray();
                // The class's own methods, then those of its COM interfaces (a method the class implements explicitly).
                MethodInfo method = type.GetMethods().Concat(type.GetInterfaces().SelectMany(i => i.GetMethods())).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == values.Length);
                if (method == null)
                {
                    Console.Error.WriteLine("no method " + name + " with " + values.Length + " arguments on " + type.FullName);
                    return 3;
                }
                calls.Add(Tuple.Create(method, values, repeatWhile));
            }
            MethodInfo main = type.Assembly.EntryPoint;
            if (main != null && type.Assembly.GetReferencedAssemblies().Any(a => a.Name == typeof(ExecutableComServer).Assembly.GetName().Name))
            {
                var server = new Thread(() => main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new[] { "-Embedding" } })) { IsBackground = true };
                server.SetApartmentState(ApartmentState.STA);
                server.Start();
                ExecutableComServer.Instance.Running.WaitOne();
            }
            object component = Activator.CreateInstance(type);
            int failed = 0;
            foreach (var call in calls)
            {
                object[] arguments = call.Item1.GetParameters().Select((p, i) => Argument(call.Item2[i], p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType)).ToArray();
                object result;
                try
                {
                    result = call.Item1.Invoke(component, arguments);
                    for (; call.Item3 != null && call.Item3 == Convert.ToString(result); result = call.Item1.Invoke(component, arguments))
                        Thread.Sleep(1000);
                }
                catch (TargetInvocationException ex)
                {
                    Console.Error.WriteLine(ex.InnerException);
                    failed = 4;
                    continue;
                }
                Console.WriteLine(result is System.Collections.IEnumerable && !(result is string) ? Newtonsoft.Json.JsonConvert.SerializeObject(result) : result);
            }
            return failed;
        }

        private static object Argument(string value, Type type)
        {
            if (type.IsArray)
            {
                // An array argument: its items separated by commas.
                string[] items = value.Length == 0 ? new string[0] : value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Argument(items[i], type.GetElementType()), i);
                return array;
            }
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
