/*
 * Runs one health check chosen by the /A option, in the forms the code uses. It can look for
 * running processes with tasklist, look for local listening ports with netstat, or open TCP
 * connections to server addresses read from registry ODBC settings. For start_millewin it can also
 * repair a DSN's Servername by resolving a cached hostname through PowerShell. Every outcome goes
 * through scrivi_log, which writes a four-line log file when /L is given and ends the process with
 * any nonzero code. Callers therefore never continue past a logged failure.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;

namespace MWCheck
{
	internal class Program
	{
		/// <summary>
		/// Codes below 50000 report a failed check, and the 5000x codes report command, registry or
		/// connection failures. The check_port and check_executing branches pass the literals 100
		/// and 101, which equal PortClosed and ProcessNotFound.
		/// </summary>
		enum ExitCode
		{
			Success = 0,
			PortClosed = 100,
			ProcessNotFound = 101,
			DbmsNotFound=102,
			NORVATECNotFound=103,
			IPNotValid = 104,
			HostnameNotFound = 105,
			RegKeyNotFound = 106,
			PGNotRunning=50001,
			PGNotInstalled=50002,
			PGCommandError=50003,
			ExecuteCommandError=50004,
			SQLError=50005,
			RegistryAccessDenied=50006,
			ConnectionError=50007,
			GenericError=50100

		}

		/// <summary>
		/// Each argument is followed by "|", so {"/A=check_port","/P=80"} becomes
		/// "/A=check_port|/P=80|". The trailing pipe lets ExtractOptionValue cut every value,
		/// including the last, at a "|". With no arguments the program returns without writing a
		/// log and exits with 0.
		/// </summary>
		private static void Main(string[] args)
		{
			string strArgs = string.Empty;
			for(int iParam=0;iParam<args.Length;iParam++)
			{
				strArgs += args[iParam].ToString();
				strArgs += "|";
			}
			if(strArgs==string.Empty)
			{
				return; 
			}
			
			ParseCommandLine(strArgs);
		}

		/// <summary>
		/// Every option is read up front, and a missing one comes back as an empty string. Each
		/// branch ends in scrivi_log, and a nonzero code there terminates the process, so nothing
		/// after it in that branch runs. An unknown action only writes a success log.
		/// </summary>
		private static void ParseCommandLine(string sCommandLine)
		{
			string strAction = ExtractOptionValue(sCommandLine, "/A=");
			string strLog = ExtractOptionValue(sCommandLine, "/L=");
			string strMode = ExtractOptionValue(sCommandLine, "/F=");
			string strUser = ExtractOptionValue(sCommandLine, "/U=");
			string strTypeUser = ExtractOptionValue(sCommandLine, "/T=");
			string errMsg = string.Empty;
			
			// This exception is not caught anywhere, so a missing /A ends the program as an
			// unhandled exception and writes no log.
			if(strAction.Length==0)
			{
				throw new Exception("missing Action value");
			}

            bool enabled;
            string strPort;
            int port;

            switch(strAction)
			{
				case "check_millewin":
                    enabled = true;
					// Unless /F=forced (any case), the MWCheck registry value can turn the check
					// off with "no" or "false" in any case, or exactly "0". A missing key or value
					// throws inside the try, and the empty catch leaves the check enabled.
					if(string.Compare(strMode,"forced",true)!=0)
					{
						try
						{
							RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza", false);
							string value = key.GetValue("MWCheck").ToString();
							if (string.Compare(value, "no", true) == 0 || string.Compare(value, "false", true) == 0 || string.Compare(value, "0") == 0)
							{
								enabled = false;
							}
						}
						catch{}
					}
                    if(enabled==false)
					{
						scrivi_log(strLog, strAction, string.Empty, 0 , string.Empty );
						return;
					}

                    // check_millewin calls scrivi_log with a nonzero code on every failure, which
                    // exits the process. Reaching the next line therefore means all its checks
                    // passed, and the log file is rewritten with code 0.
                    check_millewin(strLog, strTypeUser, strUser, out errMsg);
					scrivi_log(strLog, strAction, string.Empty, 0 , string.Empty );
					break;
				case "get_server_ip":
					// Prints an empty line when no server address can be read from the registry.
					Console.WriteLine(GetMillewinServerIp());
					scrivi_log(strLog, strAction, string.Empty, 0 , string.Empty );
					break;
				case "check_port":
                    strPort = ExtractOptionValue(sCommandLine, "/P=");
                    if (strPort.Length == 0)
                    {
                        throw new Exception("missing Port Value");
                    }
                    // int.Parse throws on a non-numeric /P, and nothing here catches it.
                    port = int.Parse(strPort);
                    Console.WriteLine(string.Format("Controllo la porta {0}", port));
                    // checkPort only looks for a listener on this machine; it does not connect
                    // anywhere. A failure logs code 100 and exits.
                    if (checkPort(port, out errMsg))
					{
						//file di log di successo
						scrivi_log(strLog, strAction,string.Empty, 0 , string.Empty );
					}
					else
					{
						//file di log di insuccesso
						Console.WriteLine(errMsg);
						scrivi_log(strLog, strAction, errMsg, 100,  string.Empty); 
					}
					break;
				case "check_executing":
					// A missing /E yields an empty name, which fails checkProcess's pattern test,
					// so the result is logged with 101.
					string strProcess = ExtractOptionValue(sCommandLine, "/E=");
                    Console.WriteLine(string.Format("Controllo il processo {0}", strProcess));
                    if (checkProcess(strProcess, out errMsg))
					{
						//file di log di successo
						scrivi_log(strLog, strAction,string.Empty, 0 , string.Empty );
					}
					else
					{
						//file di log di insuccesso
						Console.WriteLine(errMsg);
						scrivi_log(strLog, strAction, errMsg, 101, string.Empty);  //  process name not found
					}
					break;
				case "start_millewin":                  
					enabled=true;
					// This is the same opt-out rule as check_millewin, but it reads
					// MWCheck_connessioneServer. The null-conditional chain turns a missing key or
					// value into an empty string, which keeps the check enabled.
					if(string.Compare(strMode,"forced",true)!=0)
					{
						try
						{
							RegistryKey key=Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza",false);
							string value=key?.GetValue("MWCheck_connessioneServer")?.ToString()??string.Empty;
							if(string.Compare(value,"no",true)==0 || string.Compare(value,"false",true)==0 || string.Compare(value,"0")==0)
							{
								enabled=false;
							}
						}catch{}
					}
					if(enabled==false)
					{
						scrivi_log(strLog, strAction, string.Empty, 0 , string.Empty );
						return ;
					}
					// VerificaConnessioneServer does its own logging and may exit. Its return
					// value is not used.
					VerificaConnessioneServer(strLog);
					scrivi_log(strLog, strAction, string.Empty, 0 , string.Empty );
					break;
				default:
					scrivi_log(strLog, strAction, string.Empty, 0 , string.Empty );
					break;
			}

		}

		#region funzioni di utilità per i controlli

		/// <summary>
		/// Finds the first case-sensitive occurrence of Option, then the "=" at or after it, and
		/// returns the text up to the next "|" or the end of the string. Example: in
		/// "/A=check_port|/P=80|", "/P=" puts "=" at index 16 and the next "|" at 19, so
		/// Substring(17, 2) gives "80". An option that is not found returns an empty string.
		/// </summary>
		private static string ExtractOptionValue(string CmdLine, string Option)
		{
			string result = string.Empty;
			int Cnt = CmdLine.IndexOf(Option);
			if (Cnt >= 0)
			{
				int Cnt1 = CmdLine.IndexOf("=", Cnt);
				if (Cnt1 >= 0)
				{
					int Cnt2 = CmdLine.IndexOf("|", Cnt1 + 1);
					if (Cnt2 >= 0)
					{
						result = CmdLine.Substring(Cnt1 + 1, Cnt2 - Cnt1 - 1);
					}
					else
					{
						result = CmdLine.Substring(Cnt1 + 1);
					}
				}
			}
			return result;
		}

		/// <param name="processo">nome del processo da controllare , nel formato name.exe</param>
		/// <param name="errMsg">output errore</param>
		private static bool checkProcess(string processo , out string errMsg)
		{
			bool result=false;
			errMsg=string.Empty;
            string output=string.Empty;
            if (processo == null || !Regex.IsMatch(processo, @"^[\w.\-]+$"))
            {
                errMsg=string.Format("Errore in checkProcess( {0} )",processo);
                return result;
            }
            if (executeCmd(string.Format("tasklist |findstr /I /B {0}", processo), out output) == 0)
            {
                result = output.Length > 0;
			}
			else
			{
				errMsg=string.Format("Errore in checkProcess( {0} )",processo);
			}
			return result;

		}

		/// <param name="ipserver">ipserver</param>
		/// <param name="strPort">porta da verificare</param>
		/// <param name="errMsg">output errore</param>
		private static bool check_port_base(string ipserver, string strPort , out string errMsg)
		{
			bool result=false;
			errMsg=string.Empty;
			try
			{
				int port = int.Parse(strPort);
				TcpClient client = new TcpClient(ipserver, port);
				// se non genera eccezione  porta aperta 
				result=client.Connected;
				client.Close();
			}
			catch(SocketException ex)
			{
				errMsg=string.Format("Errore in check_port_base( {0},{1}. {2} )",ipserver,strPort,ex.Message);
			}
			return result;
		}

		/// <param name="strLog">Output file log</param>
		/// <param name="errMsg">output errore</param>
		private static bool check_millewin(string strLog, string strTypeUser , string strUser , out string errMsg )
		{
			bool result=true;
			string strAction="check_millewin";

			bool success = false;
			int delay = 0;
			int time = 0;
			do 
			{
				delay ++ ;
				success  = checkProcess( "NORVATEC.ThinChatClient.exe", out errMsg  );
				if (success)
				{
					break;
				}
				Thread.Sleep(500);
				time = time + 500;
			}while (time <8000);

			
			if (!success)
			{
				// errMsg here comes from the last of the polling attempts.
				Console.WriteLine( errMsg );
				scrivi_log( strLog,  strAction, errMsg , (int)ExitCode.ProcessNotFound, "Riavvia il computer perché non si è avviato correttamente NORVATEC.ThinChatClient.exe");
			}
			else
			{
				// Only /T=C skips the QueueConsumer check. A missing /T arrives as an empty
				// string, so the check still runs.
				if(strTypeUser.CompareTo("C")!=0)
				{
					success = checkProcess( "QueueConsumer.exe", out errMsg  );
					if (!success)
					{
						Console.WriteLine( errMsg );
						scrivi_log( strLog,  strAction, errMsg , (int)ExitCode.ProcessNotFound, "Riavvia il computer perché non si è avviato correttamente QueueConsumer.exe");
					}
				}
				
				
				// The same address is used for both port checks and can be empty when neither
				// registry source has a value.
				string NORVATECServerIP = GetNORVATECServer();

				// Port 10083 is tried only after 10048 answered; either failure logs NORVATECNotFound
				// and exits.
				success = check_port_base(NORVATECServerIP,"10048",out errMsg);
				if (!success)
				{
					Console.WriteLine( errMsg );
					scrivi_log( strLog,  strAction, errMsg, (int)ExitCode.NORVATECNotFound, "Riavvia il computer (il PC server in caso di rete locale) perché non si è avviato correttamente il servizio NORVATEC (" + NORVATECServerIP + ")");
				}
				else
				{
					success = check_port_base(NORVATECServerIP,"10083",out errMsg);
					if(!success)
					{
						Console.WriteLine( errMsg );
						scrivi_log( strLog,  strAction, errMsg, (int)ExitCode.NORVATECNotFound, "Riavvia il computer (il PC server in caso di rete locale) perché non si è avviato correttamente il servizio NORVATEC (" + NORVATECServerIP + ")");
					}
				}
			}
			return result;
		}

		/// <param name="logfile">Output file log</param>
		/// <param name="azione">Nome dell'azione</param>
		/// <param name="errMsg">Stringa con l'errore</param>
		/// <param name="exitCode">codice di uscita con il quale chiudere l'app</param>
		private static void scrivi_log(string logfile, string azione, string errMsg, int exitCode , string UserMsg )
		{
			if(!string.IsNullOrEmpty(logfile))
			{
				string[] lines = {exitCode.ToString(),azione, errMsg , UserMsg};
				File.WriteAllLines(logfile,lines);
			}
			if(exitCode!=0)
			{
				Environment.Exit(exitCode);
			}
		}


		/// <param name="errMsg">output errore</param>
		private static bool check_dbms(out string errMsg)
		{
            errMsg = string.Empty;
            string ipserver = GetMillewinServerIp();
            if (string.IsNullOrEmpty(ipserver))
            {
                errMsg = "Errore in check_dbms (dbms non trovato)";
                return false;
            }
            // Port 5432 is PostgreSQL's default port. It is used when the DSN has no port value.
            string port = GetMillewinOdbcValue("port",getMillewinOdbcName());
			if(string.IsNullOrEmpty(port))
			{
				port="5432";
			}
			return check_port_base(ipserver, port, out errMsg);
		}
		
		/// <param name="port">porta da verificare</param>
		/// <param name="errMsg">output errore</param>
		private static bool checkPort(int port, out string errMsg)
		{
			bool result=false;
			errMsg=string.Empty;
            string output="";
            if (executeCmd(string.Format("netstat -nao |findstr /R /C:\":{0}.*LISTENING\"",port), out output) == 0)
            {
                result = output.Length > 0;
            }
			else
			{
				errMsg=string.Format("Errore in checkPort({0})",port);
			}
			return result;
		}
		
		/// <param name="command">Comando da eseguire sulla single console</param>
		/// <param name="output">output console</param>
		private static int executeCmd(string command , out string output)
		{
			// Wrapping the command in cmd /C "..." lets cmd interpret the pipe between tasklist or
			// netstat and findstr.
			return executeCommand("cmd", "/C \"" + command + "\"", out output);
		}

		/// <param name="command">Comando da eseguire powershell</param>
		/// <param name="output">output console</param>
		private static int executePowerShell(string command , out string output)
		{
            // The command text is appended unquoted after -Command, and PowerShell runs the
            // remaining arguments as the script.
            return executeCommand("powershell.exe", "-WindowStyle Minimized -Command " + command, out output);
		}

        /// <param name="commandType">Eseguibile da avviare, ad es. cmd o powershell</param>
		private static int executeCommand(string commandType, string commandSentence, out string output)
        {
            Process Process = null;
            output = string.Empty;
            try
            {
                StringBuilder outputBuilder = new StringBuilder();
                ProcessStartInfo startInfo = new ProcessStartInfo();

                startInfo.FileName = commandType;
                startInfo.Arguments = commandSentence;
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.WindowStyle = ProcessWindowStyle.Minimized;

                Process = new Process();

                Process.StartInfo = startInfo;
                Process.OutputDataReceived += (sender, e) =>
                {
                    // Each line gets a line break appended, so the output ends with "\r\n" on
                    // Windows. GetIPListByPowershell splits on that separator. The final callback
                    // at end of stream carries null Data and adds one more line break.
                    outputBuilder.Append(e.Data);
                    outputBuilder.AppendLine(); // Aggiungi una nuova riga per separare le linee
                };

                Process.Start();
                Process.BeginOutputReadLine(); // Inizia a leggere l'output in modo asincrono

                do
                {
                    // ReadToEnd blocks until the child closes its standard error, which normally
                    // happens when it exits. The loop therefore usually runs only once.
                    var error = Process.StandardError.ReadToEnd();
                    if (!Process.HasExited)
                    {
                        if (Process.Responding)
                        {
                            Console.WriteLine(commandType + ": running");
                        }
                        else
                        {
                            Console.WriteLine(commandType + ": not responding");
                        }
                    }
                    Console.WriteLine(error);
                } while (!Process.WaitForExit(2000));
                Process.WaitForExit();

                // Called after WaitForExit() without a timeout, which also waits for the
                // remaining asynchronous output to be handled.
                Process.CancelOutputRead(); // Annulla la lettura asincrona dell'output
                output = outputBuilder.ToString();

                if (Process.ExitCode == 0)
                {
                    return 0;
                }
                else
                {
                    return (int)ExitCode.PGCommandError;
                }
            }
            catch
            {
                return (int)ExitCode.ExecuteCommandError;
            }
            finally
            {
                if (Process != null)
                {
                    Process.Close();
                }
            }
        }

		/// <returns>Nome del DSN per jmille_db</returns>
		private static string getMillewinOdbcName()
		{
			string result = string.Empty;
			try
			{
				string connectstring = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\Database", false).GetValue("Connectstring").ToString();
				string[] arr = connectstring.Split(new string[] { ";"}, StringSplitOptions.RemoveEmptyEntries);
				for(int n=0;n<arr.Length;n++)
				{
					if(arr[n].StartsWith("DSN="))
					{
						result=arr[n].Substring(4);
						break;
					}
				}
			}
			catch
			{
			}
			return result;
		}

		/// <returns>Valore della chiave indicata per il DSN passato</returns>
		private static string GetMillewinOdbcValue(string key, string odbcname)
		{
			string result = string.Empty;
			try
			{
				if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(odbcname))
				{
					try
					{
						result = Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + odbcname, false).GetValue( key).ToString();
					}catch{}
					if (string.IsNullOrEmpty(result))
					{
						try
						{
							result = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + odbcname, false).GetValue( key).ToString();
						}
						catch
						{
							result = string.Empty;
								
						}
					}
				}
			}
			catch
			{
			}
			return result;
		}

        /// <returns>Indirizzo del server NORVATEC</returns>
        private static string GetNORVATECServer()
        {
            string result = string.Empty;
            try
            {
                // The GestioneStudio_ip_server override wins; when missing, the database server
                // address is used for NORVATEC too.
                result = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza", false).GetValue("GestioneStudio_ip_server").ToString();
            }
            catch
            {
            }
            if (string.IsNullOrEmpty(result))
            {
                result = GetMillewinServerIp();
            }
            return result;
        }

        /// <returns>Nome del server dell'odbc di navigazione nel registry jmille_db</returns>
		/// <returns>Nome del server dell'odbc collegato all'odbc di navigazione nel registry in caso di postazione in portatile.</returns>
		private static string GetMillewinServerIp()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key1=Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza",false);
				string strPortatileMode="no";
				try
				{
					// A missing key throws into the empty catch, which keeps "no". A missing value
					// turns into null through the null-conditional chain. Neither equals "yes".
					strPortatileMode=key1.GetValue("PRC_modalità_portatile")?.ToString()?.ToLower();
				}
				catch{}
				if(strPortatileMode=="yes")
				{
					RegistryKey key2=Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\",false);
					string[] odbc_keys = key2.GetSubKeyNames();
					foreach (string odbc_key in odbc_keys)
					{
						if(odbc_key.StartsWith("mille_"))
						{
							string port=string.Empty;
							string sServername=string.Empty;
							port = GetMillewinOdbcValue("port",odbc_key);
							sServername = GetMillewinOdbcValue("Servername",odbc_key);
							if(string.IsNullOrEmpty(port))
							{
								port="5432";
							}
							string errMsg;
							if(!string.IsNullOrEmpty(sServername) && check_port_base(sServername, port, out errMsg))
							{

								result=sServername;
								break;
							}
						}
					}
				}
				if(string.IsNullOrEmpty(result))
				{
					result= GetMillewinOdbcValue("Servername",getMillewinOdbcName());
				}
			}
			catch
			{
			}
			return result;
		}

		/// <returns>true se il valore è stato scritto nel registro</returns>
		private static bool SetMillewinOdbcValue(string key, string odbcname ,string ip, out string errMsg)
		{
			bool bSuccess = false;
			errMsg=string.Empty;

			if (!string.IsNullOrEmpty(odbcname) && !string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(GetMillewinOdbcValue(key, odbcname)))
			{
				try
				{
					string path = $"SOFTWARE\\ODBC\\ODBC.INI\\{odbcname}";
					using (RegistryKey key1 = Registry.CurrentUser.OpenSubKey(path, true))
					{
						if (key1 != null && key1.GetValue(key) != null)
						{
							key1.SetValue(key, ip);
							bSuccess = true;
						}
					}
					using (RegistryKey key2 = Registry.LocalMachine.OpenSubKey(path, true))
					{
						if (!bSuccess && key2 != null && key2.GetValue(key) != null)
						{
							key2.SetValue(key, ip);
							bSuccess = true;
						}
					}                    
				}
				catch (Exception ex)
				{
					errMsg=ex.Message;
				}
				if (!bSuccess)
				{    
					errMsg+=$"SetMillewinOdbcValue: chiave di registro {odbcname} non trovata.";
				}
			}
			else
			{
				errMsg+=$"SetMillewinOdbcValue: errore nel recuepro del nome o del ip del server da registro.";
			}

			return bSuccess;
		}

		/// <summary>
		/// Reads the DSN's Servername. If it is an IP literal and the database port answers, the IP
		/// is reverse-resolved and the hostname is cached under param_connessione_server, using the
		/// DSN name as the value name. If the port does not answer, the cached hostname is resolved
		/// to IPv4 addresses, and the first one that answers is written back as Servername. Errors
		/// are logged once at the end. The method always returns false.
		/// </summary>
		private static bool VerificaConnessioneServer(string strLog)
		{
			bool result=false;
			string errMsg=string.Empty;
			string userErrorMessage=string.Empty;
			int erroreAnalitico = (int)ExitCode.Success;
			string strODBCMill=getMillewinOdbcName();
			string strServerODBC = GetMillewinOdbcValue("Servername", strODBCMill);
			IPAddress ipserver;
			// controllo prima che sia un ip valido , lo uso come tale 
			//se non è un ip controllo che non sia "localhost" (che come Servername di fatto non emntra neppure dentro al if
			//e non controlo se riesco a risolvere hostname (che lo so già risolvve su se stesso)
			if (!string.IsNullOrEmpty(strServerODBC) && IPAddress.TryParse(strServerODBC, out ipserver))
			{
				string errPort;
				string param_connessione_server = string.Empty;
				// Under this key, each value name is a DSN name and its data is the last hostname
				// resolved for that DSN's server.
				string registryPath = "SOFTWARE\\Elvetia-Teltaza\\param_connessione_server";
				// GetMillewinOdbcValue never returns null, so an unset port arrives empty and
				// falls back to 5432.
				string port = GetMillewinOdbcValue("port",strODBCMill);
				if(string.IsNullOrEmpty(port))
				{
					port="5432";
				}

				if (check_port_base(strServerODBC,port, out errMsg))
				{
					param_connessione_server = GetServerHostnameByPowershell(strServerODBC, out errMsg);
					if (string.IsNullOrEmpty(errMsg))
					{
						try
						{
							// The key is created when absent. Writing under HKEY_LOCAL_MACHINE can
							// throw without administrator rights, which maps to
							// RegistryAccessDenied.
							using(RegistryKey k =Registry.LocalMachine.OpenSubKey(registryPath, true) ??Registry.LocalMachine.CreateSubKey(registryPath))
							{
								k.SetValue(strODBCMill, param_connessione_server);
							}
                        }
                        catch(Exception ex)
						{
                            errMsg=ex.Message;
                            Console.WriteLine(errMsg);
                            userErrorMessage="Accesso al registro di sistema negato. Avvia l'applicazione come amministratore.";
                            erroreAnalitico = (int)ExitCode.RegistryAccessDenied;
                        }
					}
					else
					{
						Console.WriteLine(errMsg);
						erroreAnalitico = (int)ExitCode.HostnameNotFound;
						userErrorMessage = " Si è verificato un errore durante l'esecuzione di un comando PowerShell. Verifica che powershell.exe sia installato e correttamente configurato nel sistema.";
					}
				}
				else
				{					
					// recupero l'hostname dalla chiave 

					try
					{
						using(RegistryKey key=Registry.LocalMachine.OpenSubKey(registryPath, false))
						{
							// A missing key or value gives null, which leads to the RegKeyNotFound
							// branch below.
							param_connessione_server = key?.GetValue(strODBCMill)?.ToString(); 
						}
					}
					catch(Exception ex)
					{
						errMsg+=ex.Message;
                        Console.WriteLine(errMsg);
                        userErrorMessage = "Accesso al registro di sistema negato. Avviare l'aplicazione come amministratore.";
                        erroreAnalitico = (int)ExitCode.RegistryAccessDenied;
					}


					if (!string.IsNullOrEmpty(param_connessione_server))
					{
                        errPort=string.Empty;
						string[] newIPList = GetIPListByPowershell(param_connessione_server, out errMsg);
                        // FirstOrDefault probes the addresses in order and stops at the first that
                        // connects. errPort keeps the message of the last address that failed. An
                        // empty or null list gives null and goes to the ConnectionError branch.
                        strServerODBC = newIPList?.FirstOrDefault(ip => check_port_base(ip, port, out errPort));

                        if (!string.IsNullOrEmpty(strServerODBC))
						{
							// Replacing Servername makes the next connection through this DSN use
							// the address that just answered.
							SetMillewinOdbcValue("Servername", strODBCMill, strServerODBC, out errMsg);

							if (!string.IsNullOrEmpty(errMsg))
							{
                                Console.WriteLine(errMsg);
								userErrorMessage = "Errore durante la scrittura del registro di sistema. Verifica i permessi di scrittura.";
                                erroreAnalitico = (int)ExitCode.RegKeyNotFound;
							}
						}
						else
						{
							errMsg = errPort;
							Console.WriteLine(errMsg);
                            userErrorMessage = "Nessuno degli indirizzi IP ottenuti ha risposto sulla porta specificata. Verificare la connettività di rete e le impostazioni del server.";
                            erroreAnalitico = (int)ExitCode.ConnectionError;
						}
					}
					else
					{
						errMsg = $"Controllare {strODBCMill} sotto {registryPath}";
						userErrorMessage = "Il valore specificato è vuoto. Assicurati che la chiave di registro esista e sia valorizzata.";
						erroreAnalitico = (int)ExitCode.RegKeyNotFound;
					}
				}
			}
			else
			{              
				// strServerODBC is never null here, because GetMillewinOdbcValue returns an empty
				// string instead. "localhost" in any case passes silently. Any other non-IP text,
				// including an empty value, is reported as IPNotValid.
				if(!strServerODBC.ToLower().Equals("localhost"))
				{
					errMsg = "IP recuperato non valido.";
					erroreAnalitico = (int)ExitCode.IPNotValid;
					userErrorMessage = "Il valore recuperato da registro non è un indirizzo ip valido. Il valore deve essere un indirizzo ip numerico.";
					Console.WriteLine(errMsg);
				}
			}

			// Unless MWCheck_abilita_messaggi_utente is exactly "yes", the error code is reset to
			// Success. The error is still written to the log, but with code 0, so scrivi_log does
			// not exit. A missing key or value also causes the reset.
			if(erroreAnalitico != (int)ExitCode.Success)
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza", false);
				string value = key?.GetValue("MWCheck_abilita_messaggi_utente")?.ToString();
				if(value != "yes")
				{
					erroreAnalitico = (int)ExitCode.Success;
				}
			}

			// Nothing is logged here when errMsg is empty. ParseCommandLine then writes the
			// success log.
			if (!string.IsNullOrEmpty(errMsg))
			{
				scrivi_log(strLog, "start_millewin", errMsg, erroreAnalitico, userErrorMessage);
			}
			
			return result;
		}
			
		/// <summary>
		/// For an IP address, Resolve-DnsName performs a reverse lookup, and NameHost holds the
		/// resulting name. Errors are silenced, so a failed lookup yields empty output, which sets
		/// errMsg. The caller only passes text that IPAddress.TryParse accepted. The PowerShell
		/// exit code is ignored, and only the output text is used.
		/// </summary>
		private static string GetServerHostnameByPowershell(string ip, out string errMsg)
		{
			errMsg = string.Empty;
			string hostname;
			executePowerShell($"(Resolve-DnsName -Name {ip} -ErrorAction SilentlyContinue).NameHost", out hostname);
			if (string.IsNullOrWhiteSpace(hostname))
			{
				errMsg = $"GetServerHostnameByPowershell :errore nel risolvere {ip}";
			}
			return hostname.Trim(new char[] { '\r', '\n' });
		}

		private static string[] GetIPListByPowershell(string hostname, out string errMsg)
		{
			errMsg = string.Empty;
			string[] result = new string[] { };
			string strIPlist = string.Empty;
			if (hostname != null && Regex.IsMatch(hostname, @"^[\w.\-]+$"))
			{
				executePowerShell($"(Resolve-DnsName -Name {hostname} -Type A -ErrorAction SilentlyContinue).IPAddress", out strIPlist);
			}
			if (string.IsNullOrEmpty(strIPlist))
			{
				errMsg = $"GetIPListByPowershell: errore nel recuperare ip da {hostname}";
			}
			else
			{
				result = strIPlist?.Split(new string[] { "\r\n"}, StringSplitOptions.RemoveEmptyEntries);
			}
			return result;
		}

		#endregion
	}
}
