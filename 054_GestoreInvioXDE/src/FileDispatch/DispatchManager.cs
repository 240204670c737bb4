/*
 * Sends a record's files or folders to remote services, choosing the path from the record's mode,
 * buffer flag, project id and file type. DispatchRecord stores the record and owner, then branches
 * to a direct send, a batch form, a mail send of a prepared archive, or a queued health-data
 * transmission. The Prepare methods pass each file through JamSecurityV04.cipher(), write the
 * output into the work folder and zip it there. The result comes back as a SendInfo file name. The
 * record and owner are held in fields, so the send and prepare methods depend on DispatchRecord or
 * CheckPendingBatches having set them first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using mwJamSecurityV04;
using Newtonsoft.Json.Linq;


namespace FileDispatch
{
	internal partial class DispatchManager
	{

		/// <summary>
		/// Native entry point with stdcall convention and ANSI marshalling of the string argument;
		/// the second argument is a raw byte pointer, so callers need an unsafe context.
		/// </summary>
		[DllImport("Millezip.dll", EntryPoint = "MZipFolder", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private static extern unsafe int ZipFolderNative(string p0, byte* p1);

		[DllImport("Millezip.dll", EntryPoint = "MZipFile", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private static extern unsafe int ZipFileNative(string p0, byte* p1);

		/// <summary>
		/// The constructor sets up logging and sets the certificate callback on
		/// ServicePointManager, which applies to every HTTPS connection in the process, not only to
		/// this instance.
		/// </summary>
		public DispatchManager()
		{
			// The config path is built from the application base directory, so logging depends on
			// a logconfig folder beside the executable.
			string file = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logconfig"), "GestoreInvioXDE.config");
			Elvetia.Log.LoggerManager.AddToLogger("Elvetia", new System.IO.FileInfo(file));
			// The logger is static, so each new instance reassigns the one logger shared by all
			// instances.
			DispatchManager.log = log4net.LogManager.GetLogger("Elvetia", "GestoreInvioXDE.DispatchManager");
			DispatchManager.log.Info("Aggancio evento ServerCertificateValidationCallback");
			// The callback returns true only when SslPolicyErrors is None, so any name mismatch,
			// chain error or missing certificate fails the TLS handshake.
			ServicePointManager.ServerCertificateValidationCallback = delegate (object obj, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
			{
				return errors == SslPolicyErrors.None;
			};
			DispatchManager.log.Info("Aggiunto evento ServerCertificateValidationCallback");
		}

		/// <summary>
		/// Returns false on the direct and batch paths because result is never assigned there; only
		/// the archive and health-data paths set it.
		/// </summary>
		internal bool DispatchRecord(GestoreInvioXDE.Registro record, GestoreInvioXDE.cMain mainInstance)
		{
			DispatchManager.log.Debug("Inizio metodo");
			bool result = false;
			this.registro = record;
			// Modes "00" and "10" take the buffer-flag branch before the project-id test, so those
			// two modes never reach the project-specific branch below.
			bool flag = this.registro.strModalita.Equals("00") || this.registro.strModalita.Equals("10");
			this.owner = mainInstance;
			if (flag)
			{
				// Buffer flag "N" sends directly, while "S" or "I" opens the batch form; any other
				// flag does nothing and the method returns false.
				if (this.registro.m_sUseBuffer.Equals("N"))
				{
					this.SendDirect();
				}
				else if (this.registro.m_sUseBuffer.Equals("S") || this.registro.m_sUseBuffer.Equals("I"))
				{
					this.InvioBatch();
				}
			}
			else if (this.registro.str_id_progetto == "KFCKD4IAZ")
			{
				if (this.registro.strModalita == "00")
				{
					MessageBox.Show("Invio Posta ok ..");
				}
				else if (this.registro.strModalita == "03")
				{
					// Mode "03" zips the record folder into the work folder and mails the
					// resulting zip.
					result = this.SendArchive(this.PrepareArchivePackage());
					if (!result)
					{
						this.owner.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
					}
				}
				else
				{
					// A JSON record is sent as-is by its own path, while other types are first
					// packed by PrepareArchivePackage, which sets a file name only for folders.
					if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adJson)
					{
						GestoreInvioXDE.SendInfo sendInfo = default(GestoreInvioXDE.SendInfo);
						sendInfo.filename = this.registro.path;
						result = this.SendHealthData(sendInfo);
					}
					else
					{
						result = this.SendHealthData(this.PrepareArchivePackage());
					}
					if (!result)
					{
						this.owner.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
					}
				}
			}
			DispatchManager.log.Debug("Fine metodo");
			return result;
		}

		/// <summary>
		/// Acts only for the matching project id with mode "10" or "11". Both modes queue the
		/// transmission and show a notice, and only "10" also sends mail. For every other case it
		/// returns false.
		/// </summary>
		private bool SendHealthData(GestoreInvioXDE.SendInfo sendInfo)
		{
			bool result = false;
			try
			{
				if (this.registro.str_id_progetto.Equals("KFCKD4IAZ"))
				{
					if (this.registro.strModalita.Equals("10") || this.registro.strModalita.Equals("11"))
					{
						DispatchManager.log.Debug("inizio MessageBox avviso invio file mail");
						string text = this.registro.m_fpt_pw;
						// Password rule: "-1" becomes empty, a value starting with "{1}" is
						// decoded from the rest, and anything else is dropped to empty. For
						// example, "{1}xy" decodes "xy".
						if (text.Equals("-1"))
						{
							text = "";
						}
						else if (!string.IsNullOrEmpty(text) && text.Length >= 3 && text.Substring(0, 3).Equals("{1}"))
						{
							text = this.DecodePassword(text.Substring(3), "A1");
						}
						else
						{
							text = "";
						}
						string text2 = this.registro.m_fpt_user;
						if (text2.Equals("-1"))
						{
							text2 = "";
						}
						// The value returned by the queue call is not checked, and result is set
						// true whether or not it succeeds.
						this.EnqueueTransmission(text, sendInfo.filename);
						result = true;
						MessageBox.Show("Avviso invio dati sanitari", "Sylenor sanitario");
						if (this.registro.strModalita.Equals("10"))
						{
							GestoreInvioXDE.MailClientLPD mailClientLPD = new GestoreInvioXDE.MailClientLPD();
							string text3 = mailClientLPD.run(this.registro.millexdefolder, this.registro.m_UPLOADIPAddress, this.registro.m_UPLOADPort, this.registro.m_EmailTo, this.registro.m_EmailSUBJECT, this.registro.m_EmailBody, sendInfo.filename, this.registro.userid, this.registro.codicefiscale, text2, text, Convert.ToInt32(this.registro.m_UPLOADIPTransferTimeout));
							DispatchManager.log.Debug("fine MessageBox avviso invio file mail");
							// The mail client reports success as a null or empty string; any other
							// text is the error, which is logged and recorded on the owner.
							if (string.IsNullOrEmpty(text3))
							{
								MessageBox.Show("Invio posta ok ..", "Sylenor sanitario");
								result = true;
							}
							else
							{
								DispatchManager.log.Error("Errore: " + text3);
								MessageBox.Show("Errore invio Posta:" + Environment.NewLine + Environment.NewLine + "Errore:" + Environment.NewLine + Environment.NewLine + "Verifica password applicazione Sylenor sanitario." + Environment.NewLine + Environment.NewLine, "Sylenor sanitario", MessageBoxButtons.OK);
								this.owner.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
								result = false;
							}
						}
					}
				}
				DispatchManager.log.Debug(">Postazione: " + Environment.MachineName);
			}
			catch (Exception val)
			{
				DispatchManager.log.Fatal("ErroreInvioDaMilleSanitario:" + val.Message);
				throw val;
			}
			return result;
		}

		/// <summary>
		/// Builds one delimited string in which markers "{0}" to "{12}" separate the fields. It
		/// starts with "{0}", "{n}" precedes field n, and the string ends with "{12}". The string
		/// is passed with the record's sender id, path and transmission type to the queue client.
		/// </summary>
		private string EnqueueTransmission(string password, string fileName)
		{
			string text = this.ReadTransmissionType(fileName);
			DispatchManager.log.Debug(">ininvio: " + text);
			StringBuilder stringBuilder = new StringBuilder("{0}");
			// AppendFormat needs doubled braces to emit a literal marker, so "{{1}}{0}" writes
			// "{1}" followed by the value.
			stringBuilder.AppendFormat("{{1}}{0}", this.registro.userid);
			stringBuilder.AppendFormat("{{2}}{0}", this.registro.codicefiscale);
			stringBuilder.AppendFormat("{{3}}{0}", this.registro.nominativo);
			stringBuilder.AppendFormat("{{4}}{0}", this.registro.m_SFTP_server_address);
			stringBuilder.AppendFormat("{{5}}{0}", this.registro.m_SFTP_server_port);
			stringBuilder.AppendFormat("{{6}}{0}", fileName);
			stringBuilder.AppendFormat("{{7}}{0}", this.registro.m_fpt_user);
			stringBuilder.AppendFormat("{{8}}{0}", password);
			stringBuilder.AppendFormat("{{9}}{0}", this.registro.millexdefolder);
			stringBuilder.AppendFormat("{{10}}{0}", this.registro.strModalita);
			stringBuilder.AppendFormat("{{11}}{0}", text);
			stringBuilder.Append("{12}");
			QueueConsumerClient.QueueConsumerClient queueConsumerClient = new QueueConsumerClient.QueueConsumerClient();
			DispatchManager.log.Debug(">serializzo: " + stringBuilder.Length + " caratteri");
			return queueConsumerClient.InsertQueue("", "", "", "", "", this.registro.useridInviante, this.registro.path, this.registro.m_Tipo_Trasmissione, stringBuilder.ToString());
		}

		/// <summary>
		/// For non-JSON records the type comes from the first line of Invio.txt in the record path.
		/// For example, "X\tABC " gives "ABC". For JSON it is the "tipo" property of the parsed
		/// argument.
		/// </summary>
		private string ReadTransmissionType(string json)
		{
			string result = null;
			try
			{
				if (this.registro.tipofile != GestoreInvioXDE.Registro.TypeFileFolder.adJson)
				{
					string[] array = System.IO.File.ReadAllLines(this.registro.path + "\\Invio.txt");
					int num = array[0].IndexOf("\t");
					// A tab at position 0 or no tab at all leaves the result null.
					if (num > 0)
					{
						result = array[0].Substring(num + 1).Trim();
					}
				}
				else
				{
					result = (string)JObject.Parse(json)["tipo"];
				}
				return result;
			}
			catch (Exception val)
			{
				throw val;
			}
		}

		/// <summary>
		/// Runs the batch form modally with buffer-only mode off, so the call blocks until the form
		/// closes.
		/// </summary>
		public void InvioBatch()
		{
			DispatchManager.log.Debug("Inizio metodo");
			GestoreInvioXDE.FormInvioBatch formInvioBatch = new GestoreInvioXDE.FormInvioBatch(this.registro, DispatchManager.log);
			formInvioBatch.HrAo3igcx(this);
			formInvioBatch.frominviobuffersonly = false;
			formInvioBatch.ShowDialog();
			DispatchManager.log.Debug("Fine metodo");
		}

		/// <summary>
		/// Produces a zip in the work folder named by a new uppercase GUID, and returns that GUID
		/// and the zip path. workfolder is concatenated without a separator, so it must end with
		/// one.
		/// </summary>
		public GestoreInvioXDE.SendInfo PrepareUploadPackage()
		{
			try
			{
				GestoreInvioXDE.SendInfo result = default(GestoreInvioXDE.SendInfo);
				string text = "";
				DispatchManager.log.Debug("Inizio Metodo");
				if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFile)
				{
					DispatchManager.log.Debug("ファイルをアップロードする");
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.registro.path);
					System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
					memoryStream = new JamSecurityV04(this.registro.path, memoryStream).cipher();
					string text2 = Guid.NewGuid().ToString("D").ToUpper();
					result.guid = text2;
					// For example, with extension ".pdf" and GUID G the ciphered copy is
					// workfolder+"G.pdf". After zipping it, "G.pdf.zip" is renamed to "G.zip".
					string path = string.Format("{0}{1}{2}", this.registro.workfolder, text2, fileInfo.Extension);
					DispatchManager.log.Debug("WoekFloder :" + this.registro.workfolder);
					DispatchManager.log.Debug("GUID:" + text2);
					DispatchManager.log.Debug("拡張子 :" + fileInfo.Extension);
					System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
					byte[] array = memoryStream.ToArray();
					fileStream.Write(array, 0, array.Length);
					fileStream.Close();
					Utility.Zip.ZipFileB(path);
					// The unzipped ciphered copy is removed, so only the zip stays in the work
					// folder.
					new System.IO.FileInfo(path).Delete();
					string text3 = path + ".zip";
					text = string.Format("{0}{1}.zip", this.registro.workfolder, text2);
					System.IO.FileInfo fileInfo2 = new System.IO.FileInfo(text3.ToString());
					fileInfo2.MoveTo(text);
				}
				else if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFolder)
				{
					DispatchManager.log.Debug("フォルダーをアップロードする");
					System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(this.registro.path);
					string text4 = this.registro.workfolder + directoryInfo.Name;
					System.IO.DirectoryInfo directoryInfo2 = System.IO.Directory.CreateDirectory(text4);
					string text5 = Guid.NewGuid().ToString("D").ToUpper();
					System.IO.FileInfo[] files = directoryInfo.GetFiles();
					if (files.Length != 0)
					{
						foreach (System.IO.FileInfo fileInfo3 in files)
						{
							System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream();
							memoryStream2 = new JamSecurityV04(fileInfo3.FullName, memoryStream2).cipher();
							string path2;
							// A file named like its folder, e.g. "F.txt" in folder "F", becomes
							// GUID+".txt.msn"; every other file keeps its name plus ".msn".
							if (System.IO.Path.GetFileNameWithoutExtension(fileInfo3.Name).Equals(directoryInfo.Name))
							{
								path2 = string.Format("{0}\\{1}{2}{3}", text4, text5, System.IO.Path.GetExtension(fileInfo3.Name), ".msn");
							}
							else
							{
								path2 = text4 + "\\" + fileInfo3.Name + ".msn";
							}
							System.IO.FileStream fileStream2 = new System.IO.FileStream(path2, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
							byte[] array2 = memoryStream2.ToArray();
							fileStream2.Write(array2, 0, array2.Length);
							fileStream2.Close();
						}
					}
					result.guid = text5;
					// The staging folder is renamed to the GUID before zipping, so the zip is
					// named GUID.zip beside it.
					text4 = directoryInfo2.Parent.FullName + "\\" + text5;
					directoryInfo2.MoveTo(text4);
					text = text4 + ".zip";
					Utility.Zip.ZipFolder(text4, "", text, "");
					System.IO.DirectoryInfo directoryInfo3 = new System.IO.DirectoryInfo(text4);
					if (directoryInfo3.Exists)
					{
						System.IO.FileInfo[] files2 = directoryInfo3.GetFiles();
						foreach (System.IO.FileInfo fileInfo4 in files2)
						{
							// Read-only files would make Delete throw, so the flag is cleared
							// first.
							if ((System.IO.File.GetAttributes(fileInfo4.FullName) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
							{
								System.IO.File.SetAttributes(fileInfo4.FullName, System.IO.FileAttributes.Normal);
							}
							fileInfo4.Delete();
						}
						directoryInfo3.Delete();
					}
					// Raises an exception when the zip path begins with "Errore". The check needs
					// the path to have at least six characters.
					if (text.Substring(0, 6).Equals("Errore"))
					{
						throw new Exception(text);
					}
				}
				result.filename = text;
				DispatchManager.log.Debug("オフメソッド");
				return result;
			}
			catch (Exception val)
			{
				throw val;
			}
		}

		/// <summary>
		/// Mails the prepared file only for the matching project id in mode "03". With the outlook
		/// flag "TRUE" it throws NotSupportedException, and otherwise returns false.
		/// </summary>
		private bool SendArchive(GestoreInvioXDE.SendInfo sendInfo)
		{
			DispatchManager.log.Debug("Inizio metodo");
			bool result = false;
			try
			{
				if (this.registro.str_id_progetto.Equals("KFCKD4IAZ") && this.registro.strModalita.Equals("03"))
				{
					DispatchManager.log.Debug("開始のㇼートの作成チェック");
					string text = this.registro.m_fpt_pw;
					// Unlike SendHealthData, a password without the "{1}" prefix is passed on
					// unchanged. The prefix test also needs more than three characters, so "{1}"
					// alone is not decoded.
					if (!string.IsNullOrEmpty(text) && text.Length > 3 && text.Substring(0, 3).Equals("{1}"))
					{
						text = this.DecodePassword(text.Substring(3), "A1");
					}
					GestoreInvioXDE.MailClientLPD mailClientLPD = new GestoreInvioXDE.MailClientLPD();
					string text2 = mailClientLPD.run(this.registro.millexdefolder, this.registro.m_UPLOADIPAddress, this.registro.m_UPLOADPort, this.registro.m_EmailTo, this.registro.m_EmailSUBJECT, this.registro.m_EmailBody, sendInfo.filename, this.registro.userid, this.registro.codicefiscale, this.registro.m_fpt_user, text, Convert.ToInt32(this.registro.m_UPLOADIPTransferTimeout));
					DispatchManager.log.Debug("完成のㇼートの作成チェック");
					if (string.IsNullOrEmpty(text2))
					{
						MessageBox.Show("Invio Posta ok ..", "Sylenor Invio sanitari");
						result = true;
					}
					else
					{
						DispatchManager.log.Error("Errore: " + text2);
						MessageBox.Show("Errore Invio Posta:" + Environment.NewLine + Environment.NewLine + "Errore:" + Environment.NewLine + Environment.NewLine + "Verificare la password applicativa di Sylenor Sanitario." + Environment.NewLine + Environment.NewLine, "Sylenor sanitario", MessageBoxButtons.OK);
						this.owner.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
						result = false;
					}
				}
				else if ("TRUE" == this.registro.m_mstrOutlook)
				{
					DispatchManager.log.Debug("Invio tramite Outlook non supportato");
					throw new NotSupportedException("Invio tramite Outlook non supportato");
				}
				DispatchManager.log.Debug(">Postazione: " + Environment.MachineName);
			}
			catch (Exception val)
			{
				DispatchManager.log.Debug("ErroreInvioDatiSanitario:" + val.Message);
				throw val;
			}
			return result;
		}

		/// <summary>
		/// XORs each character with the key characters in turn, cycling through the key. For
		/// example, with key "A1" index 0 uses 'A' (65) and index 1 uses '1' (49); 'p' (112) at
		/// index 0 gives 112^65=49, '1'. A result of zero keeps the original character, so decoding
		/// is not a pure XOR.
		/// </summary>
		private string DecodePassword(string encoded, string key)
		{
			// Pre-fills a buffer of spaces the length of the input so that the output array has
			// one slot per encoded character.
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < encoded.Length; i++)
			{
				stringBuilder.Append(' ');
			}
			char[] array = stringBuilder.ToString().ToCharArray();
			int num = 0;
			for (int i = 0; i < encoded.Length; i++)
			{
				if (num > key.Length - 1)
				{
					num = 0;
				}
				char c = key.ToCharArray()[num];
				char c2 = encoded.ToCharArray()[i];
				int num2 = (int)c2;
				char c3 = Convert.ToChar((int)c ^ num2);
				array[i] = c3;
				if (array[i] == '\0')
				{
					array[i] = c2;
				}
				num++;
			}
			stringBuilder.Remove(0, stringBuilder.Length);
			for (int i = 0; i < encoded.Length; i++)
			{
				stringBuilder.Append(array[i]);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Looks in millexdefolder+m_sSylenorUser for folders whose names start with "OUT". It
		/// counts their subfolders as pending batches and asks whether to resend them.
		/// </summary>
		public void CheckPendingBatches(GestoreInvioXDE.Registro record)
		{
			DispatchManager.log.Debug(">Inizio metodo");
			this.registro = record;
			List<System.IO.DirectoryInfo> list = new List<System.IO.DirectoryInfo>();
			string text = string.Format("{0}{1}", this.registro.millexdefolder, this.registro.m_sSylenorUser);
			DispatchManager.log.Debug("BatchFloder:" + text);
			System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(text);
			if (directoryInfo.Exists)
			{
				int num = 0;
				foreach (System.IO.DirectoryInfo directoryInfo2 in directoryInfo.GetDirectories())
				{
					if (directoryInfo2.Name.StartsWith("OUT", StringComparison.Ordinal) && directoryInfo2.GetDirectories().Length != 0)
					{
						// The count sums subfolders across all "OUT" folders. For example, OUT1
						// with 2 and OUT2 with 1 gives 3, and the prompt begins "Vi sono 3".
						num += directoryInfo2.GetDirectories().Length;
						list.Add(directoryInfo2);
					}
				}
				if (num > 0)
				{
					string text2 = "";
					string text3 = "";
					if (num == 1)
					{
						text2 = "Vi è un invio";
						text3 = "presente";
					}
					else
					{
						text2 = "Vi sono " + num.ToString();
						text3 = "presenti";
					}
					if (MessageBox.Show(text2 + " invii batch " + text3 + ".\r\nVuoi inviarli di nuovo?", "Sylenor", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						GestoreInvioXDE.FormInvioBatch formInvioBatch = new GestoreInvioXDE.FormInvioBatch(this.registro, DispatchManager.log);
						formInvioBatch.HrAo3igcx(this);
						// Buffer-only mode passes the collected "OUT" folders to the form instead
						// of the current record's data.
						formInvioBatch.frominviobuffersonly = true;
						formInvioBatch.buffers = list;
						formInvioBatch.ShowDialog();
					}
				}
			}
			DispatchManager.log.Debug(">Fine metodo");
		}

		/// <summary>
		/// Clears work-folder files older than 20 days, then ciphers a folder record's files into
		/// workfolder+name, zips that to name.zip and removes the folder. For non-folder records
		/// the file name stays empty.
		/// </summary>
		public GestoreInvioXDE.SendInfo PrepareArchivePackage()
		{
			GestoreInvioXDE.SendInfo result = default(GestoreInvioXDE.SendInfo);
			try
			{
				DispatchManager.log.Debug(">inizio metodo");
				string text = "";
				System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(this.registro.workfolder);
				if (!directoryInfo.Exists)
				{
					System.IO.Directory.CreateDirectory(this.registro.workfolder);
				}
				// The cutoff is creation time compared with now minus 20 days. For example, a file
				// created 21 days ago is deleted and one created 19 days ago is kept.
				foreach (System.IO.FileInfo fileInfo in directoryInfo.GetFiles("*.*"))
				{
					if (fileInfo.CreationTime < DateTime.Now.AddDays(-20.0))
					{
						fileInfo.Delete();
					}
				}
				if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFolder)
				{
					System.IO.DirectoryInfo directoryInfo2 = new System.IO.DirectoryInfo(this.registro.path);
					string text2 = this.registro.workfolder + directoryInfo2.Name;
					System.IO.DirectoryInfo directoryInfo3 = new System.IO.DirectoryInfo(this.registro.workfolder);
					if (!directoryInfo3.Exists)
					{
						System.IO.Directory.CreateDirectory(this.registro.workfolder);
					}
					System.IO.Directory.CreateDirectory(text2);
					System.IO.FileInfo[] files = directoryInfo2.GetFiles();
					if (files.Length != 0)
					{
						foreach (System.IO.FileInfo fileInfo2 in files)
						{
							DispatchManager.log.Debug(">Attachment:" + fileInfo2.Name);
							System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
							memoryStream = new JamSecurityV04(fileInfo2.FullName, memoryStream).cipher();
							System.IO.FileStream fileStream = new System.IO.FileStream(text2 + "\\" + fileInfo2.Name + ".msn", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
							byte[] array = memoryStream.ToArray();
							fileStream.Write(array, 0, array.Length);
							fileStream.Close();
						}
					}
					text = text2 + ".zip";
					Utility.Zip.ZipFolder(text2, "", text, "");
					DispatchManager.log.Debug("ZipSylenorFolder " + text2);
					if (System.IO.Directory.Exists(text2))
					{
						string[] fileSystemEntries = System.IO.Directory.GetFileSystemEntries(text2);
						foreach (string path in fileSystemEntries)
						{
							if ((System.IO.File.GetAttributes(path) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
							{
								System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);
							}
						}
						// Recursive delete after clearing read-only flags on the top-level
						// entries. Only the zip is left behind.
						System.IO.Directory.Delete(text2, true);
					}
					if (text.Substring(0, 6).Equals("Errore"))
					{
						throw new Exception(text);
					}
				}
				result.filename = text;
				DispatchManager.log.Debug("-オフメソッド");
				return result;
			}
			catch (Exception val)
			{
				DispatchManager.log.Fatal("ErroreInvioDatiSanitari:" + val.Message);
				throw val;
			}
		}

		/// <summary>
		/// Current record, replaced by each DispatchRecord or CheckPendingBatches call and read by
		/// every send and prepare method.
		/// </summary>
		private GestoreInvioXDE.Registro registro;

		/// <summary>
		/// Receives error codes through setlasterror. It is set only by DispatchRecord, so the send
		/// methods need that call to have run first.
		/// </summary>
		private GestoreInvioXDE.cMain owner;

		private static log4net.ILog log;
	}
}
