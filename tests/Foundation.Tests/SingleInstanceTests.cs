using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using SingleInstance;
using Xunit;

namespace Foundation.Tests
{
    public class SingleInstanceTests
    {
        // Builds a program that exits 0 when SingleApplication.Run lets it start, 1 when refused.
        static string Program(string name)
        {
            var exe = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N") + ".exe");
            var options = new CompilerParameters(new[] { typeof(SingleApplication).Assembly.Location }, exe) { GenerateExecutable = true };
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static int Main() { return SingleInstance.SingleApplication.Run() ? 0 : 1; } }");
            Assert.Empty(result.Errors);
            return exe;
        }

        // Each copy runs in its own AppDomain of this process, as named mutexes do not cross Mono processes.
        static int Start(string exe)
        {
            var domain = AppDomain.CreateDomain(Path.GetFileName(exe), null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(SingleApplication).Assembly.Location) });
            return domain.ExecuteAssembly(exe);
        }

        [Fact]
        public void ASecondCopyOfTheSameProgramIsRefusedWhileAnotherProgramStarts()
        {
            var first = Program("first");
            var other = Program("other");
            Assert.Equal(0, Start(first));
            Assert.Equal(0, Start(other));
            Assert.Equal(1, Start(first));
        }
    }
}
