/*
 * Wraps a native library that hosts a Java virtual machine, giving each instance one Java object,
 * identified by a handle, to which login and message-sending calls are forwarded through P/Invoke
 * entry points. The constructor runs Init. Init tries to create the object, loads the VM from a
 * file next to the executing assembly if the handle comes back zero, retries, and then requires a
 * boolean call on the object to return true. Every public method passes the stored handle to a
 * native call, so Init must have succeeded first. Each method reports failures to the debug
 * message manager and log4net, then rethrows them wrapped in a new Exception carrying the same
 * message.
 */
using System;
using System.Reflection;
using System.Resources;
using System.IO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using Lga6XTJv903gT7MGwp;

namespace X1V1
{
    public class X1V1ConnectionJava : IX1V1Wrapper, IDisposable, IX1V1ConnectorWrapper
    {
        /// <summary>
        /// Per instance, so each connector keeps its own native object handle. Zero means no
        /// Java object exists.
        /// </summary>
        private uint javaObjectHandle = 0;
        /// <summary>
        /// Static and shared by all instances; Init uses it to record the handle value after each
        /// creation attempt, and every method uses it to log error messages.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(X1V1ConnectionJava));

        /// <summary>
        /// Optional callback; while it is null, WriteDebug does nothing.
        /// </summary>
        private MsgDbgFunction msgDbgFunction;

        public MsgDbgFunction DelegateMsgDbg
        {
            get { return msgDbgFunction; }
            set { msgDbgFunction = value; }
        }
        #region DLL Import Config Files
		/// <summary>
		/// Takes an ANSI path. Init treats a false return as fatal and throws.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Init_JavaVM_File", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool InitJavaVmFile(string szNomeFile);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Free_JavaVM", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool FreeJavaVm();

        /// <summary>
        /// Returns 0 when the Java object cannot be created. Init reads that zero as the signal to
        /// start the VM and try again.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_SJava_V_O_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern uint CreateJavaObject(string NomeClasse, string pathJar);

        /// <summary>
        /// This and the other Java call entries pass their strings as Unicode, while the VM-file
        /// and buffer entries use ANSI. The first string after the handle is the Java method name.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_V_B_W", CharSet= System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool CallJavaBool(uint JavaHandleObject, string FunctionName);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_SS_B_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool CallJavaTwoStringsBool(uint JavaHandleObject, string FunctionName, string str0, string str1);

        /// <summary>
        /// Returns a native null-terminated UTF-16 pointer. Callers copy it into a managed string
        /// with new String(char*), which stops at the first null character.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_SS_S_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern char* CallJavaTwoStringsString(uint JavaHandleObject, string FunctionName, string str0, string str1);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_SS_I_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int CallJavaTwoStringsInt(uint JavaHandleObject, string FunctionName, string str0, string str1);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_SSS_S_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern char* CallJavaThreeStringsString(uint JavaHandleObject, string FunctionName, string str0, string str1, string str2);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_BufferLen", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern uint GetJavaBufferLength(uint JavaHandleObject);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_BufferCpy", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool CopyJavaBuffer(uint JavaHandleObject, ref byte[] buffer, uint bufferlenght);

        /// <summary>
        /// Used by GetLoginMethod; the int comes back as the Java method returned it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java__I_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int CallJavaInt(uint JavaHandleObject, string FunctionName);

        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java__S_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern unsafe char* CallJavaString(uint JavaHandleObject, string str0);

        /// <summary>
        /// Login passes the Java method name as str0 and the pin code as str1.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MilleJava.dll", EntryPoint = "Call_Java_S_B_W", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool CallJavaStringBool(uint JavaHandleObject, string str0, string str1);

        #endregion

        /// <summary>
        /// Sends only the message and level to the callback. The callback receives empty strings
        /// and 0 in place of the caller's class name, method name and line.
        /// </summary>
        private void WriteDebug(string message, Eu.Teltaza.MilleCommons.Beans.LogLevel level, string className="", string methodName="", int line = 0)
        {
            if (DelegateMsgDbg != null)
            {
                DelegateMsgDbg(message, level, "", "", 0); // anch'io logo nel log wrapper files
            }
        }

      
        #region Costruttore e distruttore
        /// <summary>
        /// Init runs here, so an instance that finishes construction holds a nonzero handle. An
        /// Init failure reaches the caller wrapped twice, once by Init and once here.
        /// </summary>
        public X1V1ConnectionJava()
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Returns true or throws; it never returns false. The handle is written on each attempt,
        /// so after a failure the field may hold zero or a handle whose boolean check failed. Init
        /// can be called again on the same instance, and doing so overwrites the handle.
        /// </summary>
        public bool Init()
        {
            try
            {
                // The first attempt runs without loading the VM. A zero result here leads to the
                // configuration-file path below rather than to an error.
                javaObjectHandle = CreateJavaObject(HisOaZohJ1VU71qv1U.YkOEyg3oJ(0), HisOaZohJ1VU71qv1U.YkOEyg3oJ(~23842800 ^ -23842743));
                log.Debug(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-898854480 ^ -898854448) + javaObjectHandle);
                if (javaObjectHandle == 0)
                {
                    // The file path is built from the directory of the executing assembly, so it
                    // does not depend on the process's current working directory.
                    if (!InitJavaVmFile(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), HisOaZohJ1VU71qv1U.YkOEyg3oJ(~1562010791 ^ -1562010676))))
                    {
                        throw new Exception(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-756415801 ^ -756415875));
                    }
                    // This retry runs only after the VM loaded successfully. Its result goes
                    // through the same zero check as the first attempt.
                    javaObjectHandle = CreateJavaObject(HisOaZohJ1VU71qv1U.YkOEyg3oJ(0), HisOaZohJ1VU71qv1U.YkOEyg3oJ(1574061193 ^ 1574061263));

                }
                log.Debug(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-756415801 ^ -756415527) + javaObjectHandle);
                // This check catches a zero handle from either attempt. If the first attempt
                // succeeded, the second attempt was skipped.
                if (javaObjectHandle == 0)
                {
                    throw new Exception(HisOaZohJ1VU71qv1U.YkOEyg3oJ(unchecked(-1889448465 - 1859011699) ^ 546506798));
                }
                // The object exists at this point, but Init still fails unless this Java method
                // returns true.
                if (!CallJavaBool(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-950626281 ^ -369197835 ^ 782820692)))
                {
                    throw new Exception(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1282670593 ^ -1282671045));
                }
                return true;
            }
            catch (Exception ex)
            {
                // The error is first reported to the debug message manager, with a source
                // description and a fixed number, then logged, then rethrown. Callers therefore
                // see both the manager entry and the log line before the exception.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-(-1729294245) ^ 1729293709) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1334187336 ^ -1334187782), HisOaZohJ1VU71qv1U.YkOEyg3oJ(763247576 ^ 763246998), 137);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Nothing is released here. The JVM and the object handle remain alive for the rest of the
        /// process.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
        
		/// <summary>
		/// The return statement is reached only after CallJavaInt succeeds, because every exception
		/// is rethrown. The initial 666 is therefore always replaced before it is returned. The
		/// value is also reported to the debug manager at INFO level.
		/// </summary>
		public int GetLoginMethod()
        {
            int MetodoLogin = 666;
            try
            {
                MetodoLogin = CallJavaInt(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1604655986 ^ -1604655536));
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(MetodoLogin.ToString(), Eu.Teltaza.MilleCommons.Beans.LogLevel.INFO, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1379443906 ^ -1379444288), HisOaZohJ1VU71qv1U.YkOEyg3oJ(-600684648 ^ -600685098), 172);
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(1024293452 ^ 1024292964) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-375054651 ^ -375055301), HisOaZohJ1VU71qv1U.YkOEyg3oJ(987035238 ^ 987034664), 177);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
            return MetodoLogin;
        }

        /// <summary>
        /// Returns true or throws. A false result from Java becomes an exception whose message is
        /// the Java side's last login error text. That exception is then caught by this method's
        /// own handler, reported, logged and rethrown wrapped.
        /// </summary>
        public bool Login(string pincode)
        {
            try
            {
                var risultato = CallJavaStringBool(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(146974385 ^ 146974127), pincode);
                if (!risultato)
                    throw new Exception(GetLastLoginError());
                return risultato;
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(~23842800 ^ -23842265) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1547658932 ^ -1547658656), HisOaZohJ1VU71qv1U.YkOEyg3oJ(1411507902 << 5 ^ -2076387954), 210);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Unlike Login, a failed attempt is not turned into an exception: a nonzero code goes back
        /// to the caller unchanged, and only 0 is treated as success. The result is reported at
        /// INFO level in every case.
        /// </summary>
        public int LoginExtended(string username, string password)
        {
            int risultato = -1;
            try
            {
                risultato = CallJavaTwoStringsInt(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1379443906 ^ -1379444732), username, password);
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-898854480 ^ -898854168) + risultato.ToString(), Eu.Teltaza.MilleCommons.Beans.LogLevel.INFO, HisOaZohJ1VU71qv1U.YkOEyg3oJ(864976329 >> 6 ^ 13515411), HisOaZohJ1VU71qv1U.YkOEyg3oJ(~2121677123 ^ -2121677582), 230);
                if (!risultato.Equals(0))
                {
                    // Runs only for nonzero codes. If this call throws, the exception propagates
                    // through the catch below, and the code is not returned.
                    GetLastLoginError();

                }
                return risultato;
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-521690964 ^ -521690492) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1604655986 ^ -1604655126), HisOaZohJ1VU71qv1U.YkOEyg3oJ(1411507902 << 5 ^ -2076387954), 244);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
        }

        public bool IsLoginExpired()
        {
            try
            {
                // The Java result is inverted: true from Java means the login has not expired. For
                // example, a Java false gives IsLoginExpired() == true.
                return !CallJavaBool(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(150545158 ^ 150544516));
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(2087199871 ^ 2087200343) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(814501260 << 3 ^ -2073923588), HisOaZohJ1VU71qv1U.YkOEyg3oJ(489318951 ^ 489318505), 268);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The Java method and its arity depend on parametroChiamataAsl. For the four values tested
        /// below, the three-string call sends documento and allegato. For any other value, the
        /// two-string call sends only documento. A null parametroChiamataAsl makes Equals throw,
        /// and that exception is reported and wrapped like any other failure.
        /// </summary>
        public unsafe String SendMsg(String parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId, string relatedExtrinsicObject)
        {
            try
            {
                if (parametroChiamataAsl.Equals(HisOaZohJ1VU71qv1U.YkOEyg3oJ(1020231604 ^ 1020230664)) || parametroChiamataAsl.Equals(HisOaZohJ1VU71qv1U.YkOEyg3oJ(1746346325 ^ 1719965961 ^ 244562830)) ||
                    parametroChiamataAsl.Equals(HisOaZohJ1VU71qv1U.YkOEyg3oJ(1741724990 ^ 2087849157 ^ 463639045)) || parametroChiamataAsl.Equals(HisOaZohJ1VU71qv1U.YkOEyg3oJ(639594552 ^ 639595612)))
                {
                    // The returned native string is copied into a managed string before this
                    // method returns.
                    return new String(CallJavaThreeStringsString(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1822299737 >> 4 ^ -113894904), parametroChiamataAsl, documento, allegato));
                }
                else
                {
                    return new String(CallJavaTwoStringsString(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-2140743117 ^ -2140741983), parametroChiamataAsl, documento));
                }
            }
            catch (Exception ex) {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1336692625 ^ -1336692153) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1604655986 ^ -1604657110), HisOaZohJ1VU71qv1U.YkOEyg3oJ(2106065457 ^ -437318761 ^ -1738077208), 314);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
        }


        /// <summary>
        /// Login calls this to build its exception message, and LoginExtended calls it on a nonzero
        /// code. It uses the same handle, so it reads the state of this instance's Java object.
        /// </summary>
        public unsafe String GetLastLoginError()
        {
            try
            {
                // The text comes from the Java side's own state, so it reflects whichever login
                // call ran last on this instance's handle.
                return new String(CallJavaString(javaObjectHandle, HisOaZohJ1VU71qv1U.YkOEyg3oJ(-600684648 ^ -600685778)));
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(HisOaZohJ1VU71qv1U.YkOEyg3oJ(-1782931027 ^ -868275966 ^ 1501923975) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, HisOaZohJ1VU71qv1U.YkOEyg3oJ(1020231604 ^ 1020230504), HisOaZohJ1VU71qv1U.YkOEyg3oJ(unchecked(-1943552442 - 1881514662) ^ 469899758), 339);
                log.Error(ex.Message);
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
