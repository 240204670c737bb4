/*
 * Handles "Func.do" requests whose `__xml__` form field holds a JSON-serialized
 * `RGRegoleFuncProt`. It dispatches on its `FuncName` and writes the whole message back as JSON.
 * Registry values are read once in the constructor and kept for the module's life; Login adds them
 * to its parameters. A message flagged `AsynCall` runs on a background delegate and returns at
 * once with `RetValue` unset. Synchronously, only Login yields a non-empty `RetValue`, and any
 * failure gives an empty response.
 */
using Elvetia.NORVATEC.Contract;
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;

namespace NorvatecChatBachendServer.Engine
{
	class NorvatecChatMessageModule : HttpModule
	{
		static ILog Logger;
		/// <summary>
		/// This holds value names and values of one registry key as read at construction; later
		/// registry changes are not seen.
		/// </summary>
		Dictionary<string, object> _registry_keys;
		public NorvatecChatMessageModule()
		{
			try
			{
				InitLog();
				_registry_keys = GetRegistrySubKeys();
			}
			catch (Exception ex)
			{
				Logger.Error(this, ex);
			}
		}

		~NorvatecChatMessageModule()
		{
		}

		private JObject _add_registry_keys(JObject obj)
		{
			// The dictionary is stored as a JSON string inside the object, e.g.
			// `{"user":"x","_registry_keys":"{\"A\":1}"}`. `JObject.Add` throws if the parameters
			// already contain that property, and `FUNC` then logs and returns an empty string.
			obj.Add("_registry_keys", JsonConvert.SerializeObject(_registry_keys));
			return obj;
		}

		private string _login(RGRegoleFuncProt func)
		{
			// Parameter 0 is cast to string and must parse as a JSON object, or `JObject.Parse`
			// throws.
			var par = _getParametes(func);
			par = _add_registry_keys(par);
			return JsonConvert.SerializeObject(par);
		}

		private string _logout(RGRegoleFuncProt func)
		{
			return string.Empty;
		}

		private Dictionary<string, object> GetRegistrySubKeys()
		{
			Dictionary<string, object> registry_keys = new Dictionary<string, object>();
            try
			{
                // Any failure, including a missing key, ends in the catch and returns the values
                // gathered so far, which is none for a missing key.
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\OPZIONI"))
				{
                    if (regkey != null)
                    {
                        var SubKeyNames = regkey.GetValueNames();
                        foreach (var item in SubKeyNames)
                        {
                            var regkey_value = regkey.GetValue(item);
                            // Value names within one key are unique, so `Add` cannot hit a
                            // duplicate.
                            registry_keys.Add(item, regkey_value);
                        }
                    }
                    regkey.Close();
                };
            }
            catch { }
			return registry_keys;
		}

		private void InitLog()
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine((Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg")), "NorvatecChatServer_log.xml")));
            Logger = LogManager.GetLogger(typeof(NorvatecChatMessageModule));
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{

			if (request.UriParts.Length > 2 && request.UriParts[2] == "Func.do")
			{
				// The form field is deserialized directly as JSON, with no XML parsing.
				var func_response = FUNC(((HttpInput)request.Form)["__xml__"].LastValue);

				response_out(response, func_response);
			}
			return true;
		}

		private void response_out(IHttpResponse response, string response_msg)
		{
			var writer = new StreamWriter(response.Body);
			writer.WriteLine(response_msg);
			writer.Flush();
			response_msg = string.Empty;
			GC.Collect();
		}

		
		public delegate string AsyncCall(RGRegoleFuncProt message);
		
		public RGRegoleFuncProt Route(RGRegoleFuncProt func)
		{

			// `BeginInvoke` runs `RouteFunction` on a pool thread; its result and exceptions are
			// dropped, and the caller gets the message back unchanged.
			if (func.AsynCall)
			{
				AsyncCall outCall = new AsyncCall(RouteFunction);
				outCall.BeginInvoke(func, null, null);
			}
			else
			{
				func.RetValue = RouteFunction(func);
			}
			return func;

		}
		
		private string RouteFunction(RGRegoleFuncProt func)
		{
			var response = string.Empty;
			Logger.Debug("Ricevuto [" + func.FuncName + "] ");
			// Message_Notify and SendMessage are accepted but do nothing. Logout's result is
			// discarded, and unknown names are only logged; all of these return an empty string.
			switch (func.FuncName)
			{
				case "Login":
					response = _login(func);
					break;

				case "Logout":
					_logout(func);
					break;
				case "Message_Notify":
					break;
				case "SendMessage":
					break;
				default:
					Logger.Info("Ricevuta comando sconosciuto.");
					break;
			}
			return response;
		}

		private JObject _getParametes(RGRegoleFuncProt func)
		{
			return (JObject.Parse((string)func.GetParamByRef(0)));
		}


		public string FUNC(string param)
		{
			var ret = string.Empty;
			try
			{
				// Malformed JSON throws here, is logged by the catch, and makes the response
				// empty.
				RGRegoleFuncProt msg = JsonConvert.DeserializeObject<RGRegoleFuncProt>(param);
				Logger.Info("Called function: " + msg.FuncName);
				msg = Route(msg);
				// The whole message is serialized, so the caller reads the result from `RetValue`.
				ret = JsonConvert.SerializeObject(msg);
				Logger.Info("Called function: " + msg.FuncName + " return this value[: " + ret + "]");
			}
			catch (Exception ex)
			{
				Logger.Error(this,ex);
			}

			return ret;
		}




	}
}
