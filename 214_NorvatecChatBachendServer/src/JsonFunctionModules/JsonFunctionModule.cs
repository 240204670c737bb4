/*
 * Handles one HTTP route whose posted form field carries an RGRegoleFuncProt message as JSON. It
 * dispatches on FuncName and returns the message, with RetValue filled in, serialized back to
 * JSON. Registry values are read once in the constructor and cached in registryValues. One
 * function name returns the first parameter's JSON object with those values added. InvokeFunction
 * runs the function at once, or, when AsynCall is set, starts it through BeginInvoke and returns
 * without waiting. Errors in parsing or dispatch are logged and give an empty response body.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using Microsoft.Win32;
using Elvetia.NORVATEC.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;

namespace JsonFunctionModules
{
	internal class JsonFunctionModule : HttpModule
	{
		/// <summary>
		/// Delegate type used so ExecuteFunction can be started with BeginInvoke.
		/// </summary>
		public delegate string FunctionInvoker(RGRegoleFuncProt message);

		private static ILog log;
		/// <summary>
		/// Snapshot of the value names and data under one HKEY_LOCAL_MACHINE subkey, taken at
		/// construction and never refreshed; stays empty if the key cannot be read.
		/// </summary>
		private Dictionary<string, object> registryValues;

		public JsonFunctionModule()
		{
			try
			{
				ConfigureLogging();
				registryValues = ReadRegistryValues();
			}
			catch (Exception ex)
			{
				log.Error(this, ex);
			}
		}

		~JsonFunctionModule()
		{
		}

		private JObject AddRegistryValues(JObject json)
		{
			// The dictionary is added as a JSON string property, not as a nested object;
			// JObject.Add throws if the incoming object already has a property with this name.
			json.Add(StringDecoding.StringDecryptor.vJFIhuoeUE(1420234798 ^ 1420235170), JsonConvert.SerializeObject(registryValues));
			return json;
		}

		private string BuildRegistryResponse(RGRegoleFuncProt message)
		{
			JObject parsedJson = ParseFirstParameter(message);
			parsedJson = AddRegistryValues(parsedJson);
			return JsonConvert.SerializeObject(parsedJson);
		}

		private string NoOperation(RGRegoleFuncProt message)
		{
			return string.Empty;
		}

		private Dictionary<string, object> ReadRegistryValues()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			try
			{
				// OpenSubKey returns null when the key does not exist; any exception in this block
				// is swallowed, leaving values empty or partly filled.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-460642934 - 78884985) ^ -539528003)))
				{
					if (key != null)
					{
						foreach (string valueName in key.GetValueNames())
						{
							object value = key.GetValue(valueName);
							// Registry value names are unique within one key, so Add does not meet
							// duplicates here.
							values.Add(valueName, value);
						}
					}
					key.Close();
				}
			}
			catch
			{
			}
			return values;
		}

		private void ConfigureLogging()
		{
			log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoding.StringDecryptor.vJFIhuoeUE(~-276593522 ^ 276593521)), StringDecoding.StringDecryptor.vJFIhuoeUE(1405401079 << 6 ^ -248644398))));
			log = LogManager.GetLogger(typeof(JsonFunctionModule));
		}

		private void WriteResponse(IHttpResponse response, string text)
		{
			StreamWriter writer = new StreamWriter(response.Body);
			writer.WriteLine(text);
			writer.Flush();
			GC.Collect();
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			if (request.UriParts.Length > 2 && request.UriParts[2] == StringDecoding.StringDecryptor.vJFIhuoeUE(910680456 ^ 910680534))
			{
				string result = ProcessJsonRequest(((HttpInput)request.Form)[StringDecoding.StringDecryptor.vJFIhuoeUE(-1733933505 ^ -1733933383)].LastValue);
				WriteResponse(response, result);
				// True only for the matching route; other requests return false and go on to later
				// modules.
				return true;
			}
			return false;
		}

		public RGRegoleFuncProt InvokeFunction(RGRegoleFuncProt message)
		{
			if (message.AsynCall)
			{
				// Callbacks are null and EndInvoke is never called, so the result of
				// ExecuteFunction is discarded and the message goes back with its RetValue
				// unchanged.
				new FunctionInvoker(ExecuteFunction).BeginInvoke(message, null, null);
			}
			else
			{
				message.RetValue = ExecuteFunction(message);
			}
			return message;
		}

		private string ExecuteFunction(RGRegoleFuncProt message)
		{
			string result = string.Empty;
			log.Debug(StringDecoding.StringDecryptor.vJFIhuoeUE(-852663219 ^ -852662853) + message.FuncName + StringDecoding.StringDecryptor.vJFIhuoeUE(576077895 << 3 ^ 313655350));
			string funcName = message.FuncName;
			// Only this branch sets result; the second name does nothing, the two names in the
			// last test pass silently, and any other name is logged at Info level with an empty
			// result.
			if (funcName == StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-99987217 - 202503975) ^ -302490658))
			{
				result = BuildRegistryResponse(message);
			}
			else if (funcName == StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-460642934 - 78884985) ^ -539527371))
			{
				NoOperation(message);
			}
			else if (funcName != StringDecoding.StringDecryptor.vJFIhuoeUE(719754616 ^ 719755084) && funcName != StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-(-538634009)) ^ 538633549))
			{
				log.Info(StringDecoding.StringDecryptor.vJFIhuoeUE(1888955019 >> 5 ^ 59030330));
			}
			return result;
		}

		private JObject ParseFirstParameter(RGRegoleFuncProt message)
		{
			// Parameter 0 must be a string holding a JSON object; a failed cast or parse goes up
			// to the catch in ProcessJsonRequest.
			return JObject.Parse((string)message.GetParamByRef(0));
		}

		public string ProcessJsonRequest(string json)
		{
			string responseJson = string.Empty;
			try
			{
				RGRegoleFuncProt rGRegoleFuncProt = JsonConvert.DeserializeObject<RGRegoleFuncProt>(json);
				log.Info(StringDecoding.StringDecryptor.vJFIhuoeUE(1309639424 ^ 1309639084) + rGRegoleFuncProt.FuncName);
				rGRegoleFuncProt = InvokeFunction(rGRegoleFuncProt);
				responseJson = JsonConvert.SerializeObject(rGRegoleFuncProt);
				// Logs the whole serialized response at Info level.
				log.Info(StringDecoding.StringDecryptor.vJFIhuoeUE(1689603658 ^ 1689603302) + rGRegoleFuncProt.FuncName + StringDecoding.StringDecryptor.vJFIhuoeUE(-1553665069 >> 3 ^ -194208600) + responseJson + StringDecoding.StringDecryptor.vJFIhuoeUE(-1510378246 ^ -1510377478));
			}
			catch (Exception ex)
			{
				log.Error(this, ex);
			}
			// Stays empty when deserialization, invocation or serialization throws.
			return responseJson;
		}
	}
}
