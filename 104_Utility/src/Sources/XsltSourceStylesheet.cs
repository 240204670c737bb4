using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Compiles a stylesheet's source at run time into a compiled-stylesheet type, so that a class
    /// holding its XSL can be loaded with XslCompiledTransform.Load(Type) like the classes that
    /// xsltc compiled: the class hands on this type's staticData, ebTypes and Execute.
    /// </summary>
    internal sealed class XsltSourceStylesheet
    {
        private const BindingFlags Private = BindingFlags.Static | BindingFlags.NonPublic;
        private readonly MethodInfo execute;

        public byte[] StaticData { get; }
        public Type[] EbTypes { get; }

        public XsltSourceStylesheet(string name, string xsl)
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name + "_compiled"), AssemblyBuilderAccess.Run);
            var typeBuilder = assembly.DefineDynamicModule(name).DefineType(name, TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            using (var reader = XmlReader.Create(new StringReader(xsl)))
            {
                var errors = XslCompiledTransform.CompileToType(reader, XsltSettings.Default, null, false, typeBuilder, null);
                if (errors.HasErrors) throw new XsltException(name + ": " + errors[0]);
            }
            var type = typeBuilder.CreateType();
            StaticData = (byte[])type.GetField("staticData", Private).GetValue(null);
            EbTypes = (Type[])type.GetField("ebTypes", Private).GetValue(null);
            execute = type.GetMethod("Execute", Private);
        }

        public void Execute(XmlQueryRuntime runtime)
        {
            try { execute.Invoke(null, new object[] { runtime }); }
            catch (TargetInvocationException ex) when (ex.InnerException != null) { throw ex.InnerException; }
        }
    }
}
