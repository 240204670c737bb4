/*
 * Routes one send request, described by a Registro, to the buffer, batch, mail or queue path. It
 * can also build ciphered, zipped packages for sending. Dispatch stores the Registro and cMain in
 * fields, and every helper reads its settings from those fields. A caller must therefore go
 * through Dispatch, or ScanPendingBatches for the registro field, before the helpers can work. The
 * constructor sets the static logger, so at least one instance must be built before any method
 * logs. Helpers log and rethrow their exceptions, and Dispatch does not catch them, so failures
 * reach Dispatch's caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Windows.Forms;
using log4net;
using Elvetia.Log;
using Newtonsoft.Json.Linq;

namespace MailDispatch
{
	internal partial class MailDispatcher
	{
		/// <summary>
		/// Set by Dispatch and ScanPendingBatches; every other method reads paths, credentials and
		/// modes from it.
		/// </summary>
		private GestoreInvioXDE.Registro registro;

		/// <summary>
		/// Assigned only in Dispatch and used to record ErroreInvioEmail through setlasterror when
		/// a send fails.
		/// </summary>
		private GestoreInvioXDE.cMain main;

		/// <summary>
		/// Static, so it is shared by all instances; each constructor call replaces it with a
		/// freshly fetched logger.
		/// </summary>
		private static ILog log;

		/// <summary>
		/// Builds a configuration file path under the application base directory and registers it
		/// with LoggerManager before fetching the logger, so the logger is configured before its
		/// first use.
		/// </summary>
		public MailDispatcher()
		{
			string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.rMtW4gV3YF(-1608970286 ^ -1608970286)), StringTable.rMtW4gV3YF(-1055523427 ^ -1055523443));
			LoggerManager.AddToLogger(StringTable.rMtW4gV3YF(-274348587 ^ 2117775580 ^ -1851820725), new FileInfo(path));
			MailDispatcher.log = LogManager.GetLogger(StringTable.rMtW4gV3YF(687880569 ^ 687880507), StringTable.rMtW4gV3YF(1180183927 ^ 1180183861));
			MailDispatcher.log.Info(StringTable.rMtW4gV3YF(-1870940032 ^ -1870939918));
			// ServicePointManager is process-wide, so from here on every connection it governs
			// accepts a server certificate only when validation reported SslPolicyErrors.None.
			ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
			MailDispatcher.log.Info(StringTable.rMtW4gV3YF((-966691825 + 4280518) ^ -962411349));
		}

		/// <summary>
		/// Returns true only when a mail or queue send reports success. The buffer, batch and
		/// message-box branches, and unmatched project ids, all leave it false.
		/// </summary>
		internal bool Dispatch(GestoreInvioXDE.Registro registro, GestoreInvioXDE.cMain main)
		{
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1374617435 ^ 1374614889));
			bool result = false;
			this.registro = registro;
			bool flag = this.registro.strModalita.Equals(StringTable.rMtW4gV3YF(-1342154141 ^ -1342154557)) || this.registro.strModalita.Equals(StringTable.rMtW4gV3YF(451919152 >> 1 ^ 225957082));
			this.main = main;
			// The two mode values in flag are checked before the project id, so they win even for
			// the project handled below.
			if (flag)
			{
				// If m_sUseBuffer matches none of the three compared values, nothing is sent and
				// the result stays false.
				if (this.registro.m_sUseBuffer.Equals(StringTable.rMtW4gV3YF((-1169149053 + -755186748) ^ -1924334309)))
				{
					this.SendFromBuffer();
				}
				else if (this.registro.m_sUseBuffer.Equals(StringTable.rMtW4gV3YF(-2055393480 ^ -2055396004)) || this.registro.m_sUseBuffer.Equals(StringTable.rMtW4gV3YF(2085638189 ^ 2085640775)))
				{
					this.InvioBatch();
				}
			}
			else if (this.registro.str_id_progetto == StringTable.rMtW4gV3YF(-164341384 ^ -164343032))
			{
				if (this.registro.strModalita == StringTable.rMtW4gV3YF(-2055393480 ^ -2055395992))
				{
					MessageBox.Show(StringTable.rMtW4gV3YF(2081924838 ^ 2081926302));
				}
				else if (this.registro.strModalita == StringTable.rMtW4gV3YF(1129821938 ^ -1282700732 ^ -254003296))
				{
					// SendByMail already calls setlasterror when the mail client reports an error;
					// on that path the call below records the same error again.
					result = this.SendByMail(this.PrepareZippedCopy());
					if (!result)
					{
						this.main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
					}
				}
				else
				{
					// JSON input is queued with its own path, while other types first go through
					// PrepareZippedCopy. That method builds a package only for folders, so for a
					// plain file the queued filename is empty.
					if (GestoreInvioXDE.Registro.TypeFileFolder.adJson == this.registro.tipofile)
					{
						GestoreInvioXDE.SendInfo sendInfo = default(GestoreInvioXDE.SendInfo);
						sendInfo.filename = this.registro.path;
						result = this.SendThroughQueue(sendInfo);
					}
					else
					{
						result = this.SendThroughQueue(this.PrepareZippedCopy());
					}
					if (!result)
					{
						this.main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
					}
				}
			}
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-740176907 ^ -740177013));
			return result;
		}

		/// <summary>
		/// Acts only for one project id and two modes; otherwise it returns false. It first
		/// enqueues a transmission and reports success with a message box. For one of the two
		/// modes, the mail client's outcome then replaces that result. Exceptions are logged as
		/// Fatal and rethrown.
		/// </summary>
		private bool SendThroughQueue(GestoreInvioXDE.SendInfo sendInfo)
		{
			bool result = false;
			try
			{
				if (this.registro.str_id_progetto.Equals(StringTable.rMtW4gV3YF(-1084441805 ^ -1084444349)))
				{
					if (this.registro.strModalita.Equals(StringTable.rMtW4gV3YF(1416953324 ^ 1416951516)) || this.registro.strModalita.Equals(StringTable.rMtW4gV3YF(-249636463 + 1550460178 ^ 1300821493)))
					{
						MailDispatcher.log.Debug(StringTable.rMtW4gV3YF((-1291394823 + 1713921252) ^ 422524607));
						// The stored password is resolved three ways: a sentinel value becomes
						// empty, a value with the three-character prefix is decoded, and anything
						// else becomes empty.
						string text = this.registro.m_fpt_pw;
						if (text.Equals(StringTable.rMtW4gV3YF(unchecked(-1510278318 + -1507793395) ^ 1276898051)))
						{
							text = "";
						}
						else if (!string.IsNullOrEmpty(text) && text.Length >= 3 && text.Substring(0, 3).Equals(StringTable.rMtW4gV3YF((242342987 + 906388528) ^ 1148734423)))
						{
							// Only the part after the prefix is decoded; for a stored value of 10
							// characters, the last 7 go to Decode.
							text = this.Decode(text.Substring(3), StringTable.rMtW4gV3YF(~-878400667 ^ 878403372));
						}
						else
						{
							text = "";
						}
						// The resolved user name is passed only to the mail client below;
						// EnqueueTransmission reads m_fpt_user directly from registro.
						string text2 = this.registro.m_fpt_user;
						if (text2.Equals(StringTable.rMtW4gV3YF((-70748144 + -1094257767) ^ -1165008395)))
						{
							text2 = "";
						}
						// The string that InsertQueue returns is not examined, so the result
						// becomes true once the call returns without throwing.
						this.EnqueueTransmission(text, sendInfo.filename);
						result = true;
						MessageBox.Show(StringTable.rMtW4gV3YF(687880569 ^ 687878817), StringTable.rMtW4gV3YF(982996004 >> 1 ^ 491497050));
						// Only one of the two accepted modes goes on to mail the package, and its
						// outcome then decides the result.
						if (this.registro.strModalita.Equals(StringTable.rMtW4gV3YF(191682472 ^ 191683736)))
						{
							GestoreInvioXDE.MailClientLPD mailClientLPD = new GestoreInvioXDE.MailClientLPD();
							// An empty or null return means success, and any other text is treated
							// as the error message. If the timeout setting fails to convert,
							// Convert.ToInt32 throws, and the catch logs and rethrows.
							string text3 = mailClientLPD.run(this.registro.millexdefolder, this.registro.m_UPLOADIPAddress, this.registro.m_UPLOADPort, this.registro.m_EmailTo, this.registro.m_EmailSUBJECT, this.registro.m_EmailBody, sendInfo.filename, this.registro.userid, this.registro.codicefiscale, text2, text, Convert.ToInt32(this.registro.m_UPLOADIPTransferTimeout));
							MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-526486411 ^ -526485497));
							if (string.IsNullOrEmpty(text3))
							{
								MessageBox.Show(StringTable.rMtW4gV3YF(-222638059 ^ -222634835), StringTable.rMtW4gV3YF(-473926860 >> 1 ^ -236964398));
								result = true;
							}
							else
							{
								MailDispatcher.log.Error(StringTable.rMtW4gV3YF(1945142398 << 2 ^ -809362202) + text3);
								MessageBox.Show(StringTable.rMtW4gV3YF((-1291394823 + 1713921252) ^ 422523105) + Environment.NewLine + Environment.NewLine + StringTable.rMtW4gV3YF(1945142398 << 2 ^ -809362300) + Environment.NewLine + Environment.NewLine + StringTable.rMtW4gV3YF(-771600758 >> 4 ^ -48223998) + Environment.NewLine + Environment.NewLine, StringTable.rMtW4gV3YF((-1466284333 - 212591754) ^ -1678873087), MessageBoxButtons.OK);
								this.main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
								result = false;
							}
						}
					}
				}
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(436389060 ^ 436390590));
			}
			catch (Exception ex)
			{
				MailDispatcher.log.Fatal(StringTable.rMtW4gV3YF(2081924838 ^ 2081925190) + ex.Message);
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Builds one record string by appending formatted fields in a fixed order, then hands it
		/// to QueueConsumerClient.InsertQueue. The other arguments are the sending user id, the
		/// source path and the transmission type, with five leading empty strings. It returns
		/// InsertQueue's result.
		/// </summary>
		private string EnqueueTransmission(string password, string fileName)
		{
			// For JSON input the file name argument is itself parsed as JSON text in
			// ReadHeaderValue, not opened as a file.
			string text = this.ReadHeaderValue(fileName);
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-1729197744 ^ -1729198108) + text);
			StringBuilder stringBuilder = new StringBuilder(StringTable.rMtW4gV3YF(~-1129258927 ^ 1129255238));
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(426705952 ^ 426707748), this.registro.userid);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(1785618053 ^ 1785614811), this.registro.codicefiscale);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(1785618053 ^ 1785614659), this.registro.nominativo);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(436389060 ^ 436393196), this.registro.m_SFTP_server_address);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(-472950071 ^ -473467876 ^ 540247), this.registro.m_SFTP_server_port);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF((970388835 + -1219239868) ^ -248855169), fileName);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(1785618053 ^ 1785614267), this.registro.m_fpt_user);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(1416953324 ^ 1416948848), password);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(-305371624 ^ -305367070), this.registro.millexdefolder);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(-1954523568 ^ -1954528252), this.registro.strModalita);
			stringBuilder.AppendFormat(StringTable.rMtW4gV3YF(-1870940032 ^ -1870943702), text);
			stringBuilder.Append(StringTable.rMtW4gV3YF(-1276868517 ^ -1276863665));
			QueueConsumerClient.QueueConsumerClient queueConsumerClient = new QueueConsumerClient.QueueConsumerClient();
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-772688670 ^ -772692016));
			return queueConsumerClient.InsertQueue("", "", "", "", "", this.registro.useridInviante, this.registro.path, this.registro.m_Tipo_Trasmissione, stringBuilder.ToString());
		}

		/// <summary>
		/// For non-JSON input, reads the file at registro.path plus a fixed suffix and takes the
		/// text after a marker on its first line, trimmed. In that case the argument is ignored. An
		/// empty file makes array[0] throw, and the exception is rethrown.
		/// </summary>
		private string ReadHeaderValue(string source)
		{
			string result = null;
			try
			{
				if (GestoreInvioXDE.Registro.TypeFileFolder.adJson != this.registro.tipofile)
				{
					string[] array = File.ReadAllLines(this.registro.path + StringTable.rMtW4gV3YF(-1342154141 ^ -1342158351));
					int num = array[0].IndexOf(StringTable.rMtW4gV3YF(-1570304390 ^ -1570300462));
					// A marker at index 0 or absent yields null. Found at index 5, the value
					// starts at index 7, two characters later.
					if (num > 0)
					{
						result = array[0].Substring(num + 2).Trim();
					}
				}
				else
				{
					result = (string)JObject.Parse(source).GetValue(StringTable.rMtW4gV3YF(-1328973796 >> 3 ^ -166118221));
				}
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Opens the batch form modally with frominviobuffersonly false and blocks until it closes.
		/// This dispatcher is handed to the form through TV5Jy4cCQ first.
		/// </summary>
		public void InvioBatch()
		{
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1152260700 ^ 1152256388));
			GestoreInvioXDE.FormInvioBatch formInvioBatch = new GestoreInvioXDE.FormInvioBatch(this.registro, MailDispatcher.log);
			formInvioBatch.TV5Jy4cCQ(this);
			formInvioBatch.frominviobuffersonly = false;
			formInvioBatch.ShowDialog();
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-1954523568 ^ -1954527864));
		}

		/// <summary>
		/// Ciphers the source with JamSecurityV04 and zips it into the work folder under a fresh
		/// GUID name, returning that GUID and the package path. A single file is ciphered, written,
		/// zipped and moved. A folder's top-level files are ciphered into a temporary folder, which
		/// is renamed and zipped. Any other type returns an empty filename and no GUID.
		/// </summary>
		public GestoreInvioXDE.SendInfo PrepareEncryptedPackage()
		{
			try
			{
				GestoreInvioXDE.SendInfo sendInfo = default(GestoreInvioXDE.SendInfo);
				string packagePath = "";
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF((-1099492749 + -401306436) ^ -1500803873));
				if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFile)
				{
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(982996004 >> 1 ^ 491503158));
					FileInfo fileInfo = new FileInfo(this.registro.path);
					MemoryStream memoryStream = new MemoryStream();
					memoryStream = new mwJamSecurityV04.JamSecurityV04(this.registro.path, memoryStream).cipher();
					// The same upper-cased GUID names the package and is returned in
					// sendInfo.guid, so a caller can match the two.
					string text = Guid.NewGuid().ToString(StringTable.rMtW4gV3YF(1581611969 << 4 ^ -464017320)).ToUpper();
					sendInfo.guid = text;
					string text2 = string.Format(StringTable.rMtW4gV3YF((-361700344 + 1757636843) ^ 1395939517), this.registro.workfolder, text, fileInfo.Extension);
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1572701881 ^ 1572704981) + this.registro.workfolder);
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(2067857332 ^ 2067852078) + text);
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1572701881 ^ 1572704779) + fileInfo.Extension);
					FileStream fileStream = new FileStream(text2, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
					byte[] array = memoryStream.ToArray();
					fileStream.Write(array, 0, array.Length);
					fileStream.Close();
					// The archive ends up at text2 plus a fixed suffix, as the next lines show.
					// The unzipped cipher file is deleted, and the archive is moved to
					// packagePath; MoveTo throws if that destination already exists.
					Utility.Zip.ZipFileB(text2);
					new FileInfo(text2).Delete();
					string path = text2 + StringTable.rMtW4gV3YF(1278997381 ^ 1278994277);
					packagePath = string.Format(StringTable.rMtW4gV3YF(1202167626 ^ 1202162598), this.registro.workfolder, text);
					FileInfo fileInfo2 = new FileInfo(path.ToString());
					fileInfo2.MoveTo(packagePath);
				}
				else if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFolder)
				{
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-305371624 ^ -305368292));
					DirectoryInfo directoryInfo = new DirectoryInfo(this.registro.path);
					// workfolder is joined by plain concatenation, so it must already end with a
					// directory separator.
					string text3 = this.registro.workfolder + directoryInfo.Name;
					DirectoryInfo directoryInfo2 = Directory.CreateDirectory(text3);
					string text4 = Guid.NewGuid().ToString(StringTable.rMtW4gV3YF(-1946208973 ^ -1946214021)).ToUpper();
					FileInfo[] files = directoryInfo.GetFiles();
					if (files.Length > 0)
					{
						FileInfo[] array2 = files;
						foreach (FileInfo fileInfo3 in array2)
						{
							MemoryStream memoryStream2 = new MemoryStream();
							memoryStream2 = new mwJamSecurityV04.JamSecurityV04(fileInfo3.FullName, memoryStream2).cipher();
							string path2;
							// A file whose base name equals the folder name is renamed to the GUID
							// plus its extension; every other file keeps its name. Both get a
							// fixed suffix.
							if (Path.GetFileNameWithoutExtension(fileInfo3.Name).Equals(directoryInfo.Name))
							{
								path2 = string.Format(StringTable.rMtW4gV3YF(1785618053 ^ 1785613231), text3, text4, Path.GetExtension(fileInfo3.Name), StringTable.rMtW4gV3YF((-1291394823 + 1713921252) ^ 422520983));
							}
							else
							{
								path2 = text3 + StringTable.rMtW4gV3YF(1710115821 + 322430256 ^ 2032546719) + fileInfo3.Name + StringTable.rMtW4gV3YF(-361700344 + 1757636843 ^ 1395939751);
							}
							FileStream fileStream2 = new FileStream(path2, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
							byte[] array3 = memoryStream2.ToArray();
							fileStream2.Write(array3, 0, array3.Length);
							fileStream2.Close();
						}
					}
					sendInfo.guid = text4;
					// Renaming the temporary folder to the GUID makes the zipped folder and the
					// archive carry the GUID rather than the source folder's name.
					text3 = directoryInfo2.Parent.FullName + StringTable.rMtW4gV3YF(238673772 ^ 238673390) + text4;
					directoryInfo2.MoveTo(text3);
					packagePath = text3 + StringTable.rMtW4gV3YF(2085638189 ^ 2085635277);
					Utility.Zip.ZipFolder(text3, "", packagePath, "");
					DirectoryInfo directoryInfo3 = new DirectoryInfo(text3);
					if (directoryInfo3.Exists)
					{
						FileInfo[] array4 = directoryInfo3.GetFiles();
						foreach (FileInfo fileInfo4 in array4)
						{
							// FileInfo.Delete fails on read-only files, so the attribute is reset
							// first.
							if ((File.GetAttributes(fileInfo4.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(fileInfo4.FullName, FileAttributes.Normal);
							}
							fileInfo4.Delete();
						}
						// The non-recursive Delete succeeds here because the folder holds only the
						// top-level files just deleted.
						directoryInfo3.Delete();
					}
					// If the package path begins with a given six-character value, an exception
					// carrying the path is thrown and passed on to the caller.
					if (packagePath.Substring(0, 6).Equals(StringTable.rMtW4gV3YF(unchecked(-1366011489 - 896660240) ^ 2032294193)))
					{
						throw new Exception(packagePath);
					}
				}
				sendInfo.filename = packagePath;
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(191682472 ^ 191677128));
				return sendInfo;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Mails the package only for one project id and mode, and returns the mail client's
		/// success. When the Outlook setting equals a fixed value instead, it throws
		/// NotSupportedException. Otherwise it returns false. Exceptions are logged at Debug level
		/// and rethrown.
		/// </summary>
		private bool SendByMail(GestoreInvioXDE.SendInfo sendInfo)
		{
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-542594634 ^ -542589914));
			bool result = false;
			try
			{
				if (this.registro.str_id_progetto.Equals(StringTable.rMtW4gV3YF(-605902556 ^ -605904044)) && this.registro.strModalita.Equals(StringTable.rMtW4gV3YF(-1332431341 ^ 487669466 ^ -1383758881)))
				{
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1129821938 ^ -1282700732 ^ -254003244));
					string text = this.registro.m_fpt_pw;
					// Here the length must exceed 3, so a value that is only the prefix is not
					// decoded. Values that are not decoded are passed on unchanged rather than
					// blanked as in SendThroughQueue.
					if (!string.IsNullOrEmpty(text) && text.Length > 3 && text.Substring(0, 3).Equals(StringTable.rMtW4gV3YF(-550812777 ^ -550811589)))
					{
						text = this.Decode(text.Substring(3), StringTable.rMtW4gV3YF(1068099572 ^ 1180888213 ^ 2043347159));
					}
					GestoreInvioXDE.MailClientLPD mailClientLPD = new GestoreInvioXDE.MailClientLPD();
					string text2 = mailClientLPD.run(this.registro.millexdefolder, this.registro.m_UPLOADIPAddress, this.registro.m_UPLOADPort, this.registro.m_EmailTo, this.registro.m_EmailSUBJECT, this.registro.m_EmailBody, sendInfo.filename, this.registro.userid, this.registro.codicefiscale, this.registro.m_fpt_user, text, Convert.ToInt32(this.registro.m_UPLOADIPTransferTimeout));
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1206510359 ^ 1206513509));
					if (string.IsNullOrEmpty(text2))
					{
						MessageBox.Show(StringTable.rMtW4gV3YF(1621078663 ^ 1621075775), StringTable.rMtW4gV3YF(-1332431341 ^ 487669466 ^ -1383758719));
						result = true;
					}
					else
					{
						MailDispatcher.log.Error(StringTable.rMtW4gV3YF((-41711125 + 1319329621) ^ 1277617246) + text2);
						MessageBox.Show(StringTable.rMtW4gV3YF(505635508 ^ 505638792) + Environment.NewLine + Environment.NewLine + StringTable.rMtW4gV3YF((1292205391 - 56011941) ^ 1236196822) + Environment.NewLine + Environment.NewLine + StringTable.rMtW4gV3YF(661511511 ^ 661508285) + Environment.NewLine + Environment.NewLine, StringTable.rMtW4gV3YF(-550812777 ^ -550809633), MessageBoxButtons.OK);
						this.main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
						result = false;
					}
				}
				else if (StringTable.rMtW4gV3YF(-1012704073 ^ -1012705581) == this.registro.m_mstrOutlook)
				{
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF((-526513329 + -258578980) ^ -785094879));
					throw new NotSupportedException();
				}
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF((-966691825 + 4280518) ^ -962407703));
			}
			catch (Exception ex)
			{
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF((-1655278000 + 1773543182) ^ 118266878) + ex.Message);
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Applies a repeating-key XOR character by character, and the result has the same length
		/// as the text. With a 3-character key and a 7-character text, the key indices run
		/// 0,1,2,0,1,2,0. An empty text returns an empty string, while an empty key with a
		/// non-empty text throws on key.ToCharArray()[0].
		/// </summary>
		private string Decode(string text, string key)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				// The spaces only size the working array; every position is overwritten in the
				// next loop.
				stringBuilder.Append(' ');
			}
			char[] array = stringBuilder.ToString().ToCharArray();
			int num = 0;
			for (int j = 0; j < text.Length; j++)
			{
				if (num > key.Length - 1)
				{
					num = 0;
				}
				char ch = key.ToCharArray()[num];
				char ch2 = text.ToCharArray()[j];
				char c = Convert.ToChar(ch ^ ch2);
				array[j] = c;
				// A zero result means the key and text characters were equal. The original text
				// character is kept, so 'A' against key 'A' stays 'A', while 'A' (65) against 'B'
				// (66) becomes character 3.
				if (array[j] == '\0')
				{
					array[j] = ch2;
				}
				num++;
			}
			stringBuilder.Remove(0, stringBuilder.Length);
			for (int k = 0; k < text.Length; k++)
			{
				stringBuilder.Append(array[k]);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Looks under a per-user folder for subdirectories whose names start with a fixed
		/// three-character value and that contain subfolders. It counts those subfolders and offers
		/// to open the batch form on them. With matching directories holding 2 and 3 subfolders,
		/// num is 5 and the list has 2 entries. Only registro is set here.
		/// </summary>
		public void ScanPendingBatches(GestoreInvioXDE.Registro registro)
		{
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1180183927 ^ 1180187415));
			this.registro = registro;
			List<DirectoryInfo> list = new List<DirectoryInfo>();
			string text = string.Format(StringTable.rMtW4gV3YF(151426751 ^ 2049187417 ^ 1931643554), this.registro.millexdefolder, this.registro.m_sMillewinUser);
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(2081924838 ^ 2081927272) + text);
			DirectoryInfo directoryInfo = new DirectoryInfo(text);
			if (directoryInfo.Exists)
			{
				int num = 0;
				DirectoryInfo[] directories = directoryInfo.GetDirectories();
				foreach (DirectoryInfo directoryInfo2 in directories)
				{
					// The length check keeps Substring from throwing on names shorter than three
					// characters.
					if (directoryInfo2.Name.Length >= 3 && directoryInfo2.Name.Substring(0, 3).Equals(StringTable.rMtW4gV3YF(-559217573 ^ 1116532693 ^ -1675100854)) && directoryInfo2.GetDirectories().Length != 0)
					{
						num += directoryInfo2.GetDirectories().Length;
						list.Add(directoryInfo2);
					}
				}
				if (num > 0)
				{
					string text2 = "";
					string text3 = "";
					// A count of exactly one picks the singular wording; any larger count is shown
					// as a number.
					if (num == 1)
					{
						text2 = StringTable.rMtW4gV3YF(-1570304390 ^ -1570301772);
						text3 = StringTable.rMtW4gV3YF(1759374438 ^ 1759378064);
					}
					else
					{
						text2 = StringTable.rMtW4gV3YF(1152260700 ^ 1152257184) + num;
						text3 = StringTable.rMtW4gV3YF(-143428836 ^ -143432692);
					}
					if (MessageBox.Show(text2 + StringTable.rMtW4gV3YF(unchecked(-1510278318 + -1507793395) ^ 1276900937) + text3 + StringTable.rMtW4gV3YF(-1826171056 ^ -1826176994), StringTable.rMtW4gV3YF(-1570304390 ^ -1570301668), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						GestoreInvioXDE.FormInvioBatch formInvioBatch = new GestoreInvioXDE.FormInvioBatch(this.registro, MailDispatcher.log);
						formInvioBatch.TV5Jy4cCQ(this);
						// With frominviobuffersonly true, the form receives the collected
						// directories through buffers rather than working from registro alone.
						formInvioBatch.frominviobuffersonly = true;
						formInvioBatch.buffers = list;
						formInvioBatch.ShowDialog();
					}
				}
			}
			MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(1785618053 ^ 1785612787));
		}

		/// <summary>
		/// Ensures the work folder exists and removes files matching a pattern that are older than
		/// 20 days. For a folder source it ciphers each top-level file into a temporary folder,
		/// zips it and deletes that folder. Any other type returns an empty filename. Exceptions
		/// are logged as Fatal and rethrown.
		/// </summary>
		public GestoreInvioXDE.SendInfo PrepareZippedCopy()
		{
			GestoreInvioXDE.SendInfo result = default(GestoreInvioXDE.SendInfo);
			try
			{
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(~226918725 ^ -226924262));
				string packagePath = "";
				DirectoryInfo directoryInfo = new DirectoryInfo(this.registro.workfolder);
				if (!directoryInfo.Exists)
				{
					Directory.CreateDirectory(this.registro.workfolder);
				}
				FileInfo[] files = directoryInfo.GetFiles(StringTable.rMtW4gV3YF((-1655278000 + 1773543182) ^ 118265392));
				foreach (FileInfo fileInfo in files)
				{
					// Uses local creation time: a file created 21 days ago is deleted, while one
					// created 19 days ago is kept.
					if (fileInfo.CreationTime < DateTime.Now.AddDays(-20.0))
					{
						fileInfo.Delete();
					}
				}
				if (this.registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFolder)
				{
					DirectoryInfo directoryInfo2 = new DirectoryInfo(this.registro.path);
					// As in PrepareEncryptedPackage, workfolder must end with a separator for this
					// concatenation to give a child path.
					string text = this.registro.workfolder + directoryInfo2.Name;
					DirectoryInfo directoryInfo3 = new DirectoryInfo(this.registro.workfolder);
					if (!directoryInfo3.Exists)
					{
						Directory.CreateDirectory(this.registro.workfolder);
					}
					Directory.CreateDirectory(text);
					FileInfo[] files2 = directoryInfo2.GetFiles();
					if (files2.Length > 0)
					{
						FileInfo[] array = files2;
						foreach (FileInfo fileInfo2 in array)
						{
							MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(436389060 ^ 436392740) + fileInfo2.Name);
							MemoryStream memoryStream = new MemoryStream();
							memoryStream = new mwJamSecurityV04.JamSecurityV04(fileInfo2.FullName, memoryStream).cipher();
							FileStream fileStream = new FileStream(text + StringTable.rMtW4gV3YF(-1608970286 ^ -1608970928) + fileInfo2.Name + StringTable.rMtW4gV3YF(1002608387 ^ 1002603095), FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
							byte[] array2 = memoryStream.ToArray();
							fileStream.Write(array2, 0, array2.Length);
							fileStream.Close();
						}
					}
					packagePath = text + StringTable.rMtW4gV3YF(-967489567 ^ -967486719);
					Utility.Zip.ZipFolder(text, "", packagePath, "");
					MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(-1244552014 << 1 ^ 1805868700) + text);
					if (Directory.Exists(text))
					{
						// Read-only entries are reset first because they would make the recursive
						// delete below fail.
						string[] fileSystemEntries = Directory.GetFileSystemEntries(text);
						foreach (string text2 in fileSystemEntries)
						{
							if ((File.GetAttributes(text2) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(text2, FileAttributes.Normal);
							}
						}
						Directory.Delete(text, true);
					}
					// Same prefix check as in PrepareEncryptedPackage: a match turns the path into
					// an exception for the caller.
					if (packagePath.Substring(0, 6).Equals(StringTable.rMtW4gV3YF(-274348587 ^ 2117775580 ^ -1851821385)))
					{
						throw new Exception(packagePath);
					}
				}
				result.filename = packagePath;
				MailDispatcher.log.Debug(StringTable.rMtW4gV3YF(~-878400667 ^ 878400740));
				return result;
			}
			catch (Exception ex)
			{
				MailDispatcher.log.Fatal(StringTable.rMtW4gV3YF((1537871366 - 1525633185) ^ 12235717) + ex.Message);
				throw ex;
			}
		}
	}
}
