/*
 * Prints a queued prescription when needed, updates its status and note in the queue table, and
 * forwards it to its own project and any secondary projects. SendPrescription is the entry point.
 * It takes the Millewin data access object and the back-end connection settings out of the gate
 * parameter dictionary and keeps the Millewin object in a field, which the private helpers and
 * Start also read. UpdateQueueRow sets Status, Note and Printed and returns a fatturato flag that
 * may have changed. That flag decides whether an IUP is published through the
 * PrescriptionStoreIupNre event and whether the main project gets a copy. The finally block writes
 * the row again in every case and adds any print output to DataExt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using gPihxPDGeM6BmgQROuo;
using log4net;
using MilleBridge.Queue;
using Elvetia.Log;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Gate;
using Utility;

namespace PrescriptionGate
{
	/// <summary>
	/// Every public instance member is virtual, so a derived gate can replace one step. The private
	/// helpers and the static forwarding method cannot be overridden.
	/// </summary>
	internal abstract class PrescriptionGateBase : IGate
	{
		/// <summary>
		/// Static and shared by all instances. Each constructor assigns it again, and it stays null
		/// until the first instance is built.
		/// </summary>
		private static ILog log;

		/// <summary>
		/// Start creates this only when it is still null, so a value set beforehand is kept.
		/// SendPrescription gives it the current Millewin object before each print.
		/// </summary>
		internal MwPrint MwPrinter;

		/// <summary>
		/// Replaced on every SendPrescription call. The helpers read this field instead of taking a
		/// parameter, so they depend on SendPrescription having set it.
		/// </summary>
		private IMillewin millewin;

		private PrescriptionStatusChangedEventHandler statusChangedHandler;

		private PrescriptionStoreIupNreEventHandler storeIupNreHandler;

		public virtual event PrescriptionStatusChangedEventHandler PrescriptionStatusChanged
		{
			// Lock-free subscription: it combines against a snapshot and swaps only if the field
			// still holds that snapshot. If another thread changed the field in between, it
			// retries, so no concurrent add or remove is lost.
			add
			{
				PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler = statusChangedHandler;
				PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler2;
				do
				{
					prescriptionStatusChangedEventHandler2 = prescriptionStatusChangedEventHandler;
					PrescriptionStatusChangedEventHandler value2 = (PrescriptionStatusChangedEventHandler)Delegate.Combine(prescriptionStatusChangedEventHandler2, value);
					prescriptionStatusChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref statusChangedHandler, value2, prescriptionStatusChangedEventHandler2);
				}
				while ((object)prescriptionStatusChangedEventHandler != prescriptionStatusChangedEventHandler2);
			}
			// Same compare-and-swap loop as add, using Delegate.Remove instead.
			remove
			{
				PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler = statusChangedHandler;
				PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler2;
				do
				{
					prescriptionStatusChangedEventHandler2 = prescriptionStatusChangedEventHandler;
					PrescriptionStatusChangedEventHandler value2 = (PrescriptionStatusChangedEventHandler)Delegate.Remove(prescriptionStatusChangedEventHandler2, value);
					prescriptionStatusChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref statusChangedHandler, value2, prescriptionStatusChangedEventHandler2);
				}
				while ((object)prescriptionStatusChangedEventHandler != prescriptionStatusChangedEventHandler2);
			}
		}

		/// <summary>
		/// Same lock-free pattern as the status event, applied to the IUP/NRE handler field.
		/// </summary>
		public virtual event PrescriptionStoreIupNreEventHandler PrescriptionStoreIupNre
		{
			add
			{
				PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler = storeIupNreHandler;
				PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler2;
				do
				{
					prescriptionStoreIupNreEventHandler2 = prescriptionStoreIupNreEventHandler;
					PrescriptionStoreIupNreEventHandler value2 = (PrescriptionStoreIupNreEventHandler)Delegate.Combine(prescriptionStoreIupNreEventHandler2, value);
					prescriptionStoreIupNreEventHandler = System.Threading.Interlocked.CompareExchange(ref storeIupNreHandler, value2, prescriptionStoreIupNreEventHandler2);
				}
				while ((object)prescriptionStoreIupNreEventHandler != prescriptionStoreIupNreEventHandler2);
			}
			remove
			{
				PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler = storeIupNreHandler;
				PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler2;
				do
				{
					prescriptionStoreIupNreEventHandler2 = prescriptionStoreIupNreEventHandler;
					PrescriptionStoreIupNreEventHandler value2 = (PrescriptionStoreIupNreEventHandler)Delegate.Remove(prescriptionStoreIupNreEventHandler2, value);
					prescriptionStoreIupNreEventHandler = System.Threading.Interlocked.CompareExchange(ref storeIupNreHandler, value2, prescriptionStoreIupNreEventHandler2);
				}
				while ((object)prescriptionStoreIupNreEventHandler != prescriptionStoreIupNreEventHandler2);
			}
		}

		/// <summary>
		/// Registers a file, found in a subdirectory of the application base directory, with
		/// LoggerManager under a fixed name. It then uses log4net's GetLogger overload, which takes
		/// a repository name and a logger name.
		/// </summary>
		protected PrescriptionGateBase()
		{
			string directoryName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1892809354 ^ -1913691185 ^ 46227795));
			LoggerManager.AddToLogger(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-306877113 ^ 349967949 ^ -110529772), new FileInfo(Path.Combine(directoryName, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-(-1733701927)) ^ 1733703389))));
			log = LogManager.GetLogger(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(270138521 ^ 270136455), LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(2074830851 << 1 ^ -145303500));
		}

		public virtual string SendPrescription(QueueRow queueRow, ref GateParameters gateParameters, bool fatturato, params string[] paramenters)
		{
			log.Debug(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1185265000 >> 5 ^ 37037561));
			string printOutput = string.Empty;
			// A row printed by someone other than the sender and already Loaded returns before the
			// try. Millewin, the database and the finally block are not touched in that case.
			if (queueRow.Printed && !queueRow.PrintedBySender && queueRow.Status == PrescriptionStatus.Loaded)
			{
				return string.Empty;
			}
			// These lookups run outside the try. A missing key throws to the caller, and no error
			// status is written to the row.
			millewin = (IMillewin)((Dictionary<string, object>)(object)gateParameters.Parameter)[LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1379368430 ^ -1379367102)];
			BackEndConnectionsParams backEndConnectionsParams = (BackEndConnectionsParams)((Dictionary<string, object>)(object)gateParameters.Parameter)[LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1630312317 ^ 1630311107)];
			bool remoteAnteprima = false;
			// The remote preview flag is optional and stays false when its key is absent.
			if (((Dictionary<string, object>)(object)gateParameters.Parameter).ContainsKey(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1523625925 ^ -1523623867)))
			{
				remoteAnteprima = (bool)((Dictionary<string, object>)(object)gateParameters.Parameter)[LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-910904548 << 5 ^ 915827710)];
			}
			string originalNote = string.Empty;
			bool printNow = false;
			// Rows for which isTrueDematPrescription returns true are never printed here.
			if (queueRow.isTrueDematPrescription())
			{
				printNow = false;
			}
			else
			{
				// The row is printed only if the sender did not print it and the dataset version
				// differs from one fixed value. For a Paziente user, the global StampaDiretta
				// setting replaces this result entirely.
				printNow = (!queueRow.PrintedBySender && !queueRow.DataSetVersion.Equals(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-568718927 + -1591072303) ^ 2135178040)));
				printNow = ((millewin.User.Tipo != TipoUtente.Paziente) ? printNow : GlobalsNorvatec.StampaDiretta);
			}
			try
			{
				// True for either of two fixed dataset versions. It is passed to the printer and
				// later blocks the IUP event.
				bool specialDataSet = queueRow.DataSetVersion == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(2141046843 + -1085938771) ^ 1055105836) || queueRow.DataSetVersion == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1352630519 ^ 1352632377);
				if (printNow)
				{
					bool concessoSSN = queueRow.ConcessoSSN == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1630312317 ^ 1630314405);
					MwPrinter.SetDataManager = millewin;
					printOutput = MwPrinter.Print(queueRow, concessoSSN, specialDataSet, remoteAnteprima);
					// For certain version prefixes, a successful print forces fatturato to true.
					// UpdateQueueRow then takes its fatturato branches, and both the IUP event and
					// the main-project send are skipped.
					if (queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(1588245464 + 1777977269) ^ -928743889)))
					{
						fatturato = true;
					}
				}
				// If the flattened extra parameters are empty, or the project matches a fixed
				// name, the row's own DataExt is used instead. DataExt is then cleared on the row,
				// so it stays empty unless a later step restores it.
				string dataExtParameters = Utils.Flatten(paramenters, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-(1837051081)) ^ -1837048873));
				if (queueRow.ProjectName == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-1931562445 - -2101797841) ^ 170233940) || string.IsNullOrEmpty(dataExtParameters))
				{
					dataExtParameters = queueRow.DataExt;
					queueRow.DataExt = string.Empty;
				}
				Dictionary<string, QueueParameter> queueParameters = QueueParameterExtensionMethods.DecodeParameters(dataExtParameters);
				// Paziente users keep the parameter string on the row. For them the forwarding
				// blocks below never run.
				if (millewin.User.Tipo == TipoUtente.Paziente)
				{
					queueRow.DataExt = dataExtParameters;
				}
				// ToLower applies only to the stored value, so the fixed value it is compared with
				// must already be lower case. The moved note is later handed to
				// SendPrescriptionToProject.
				if (QueueParameterExtensionMethods.GetParameter(queueParameters, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-(-112843193)) ^ 112841055)).ToLower() == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1312454608 ^ 271073358 ^ 1578250770) && millewin.User.Tipo != TipoUtente.Paziente)
				{
					originalNote = queueRow.Note;
					queueRow.Note = string.Empty;
				}
				// The returned value replaces fatturato. It can turn true when Millewin has no
				// matching record, which then suppresses the IUP event and the main-project send.
				fatturato = UpdateQueueRow(backEndConnectionsParams, queueRow, fatturato, queueParameters, printNow);
				if (queueRow.Iup != string.Empty && !fatturato && !specialDataSet)
				{
					// The IUP is published with an empty NRE.
					storeIupNreHandler(queueRow.PatientId, queueRow.PrescriptionId, queueRow.Iup, "");
				}
				bool secondariaAppSimulata = queueRow.SecondaryProjects != null && queueRow.SecondaryProjects.Count > 0 && queueRow.SecondaryProjects.Contains(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(862292079 ^ 862290071));
				bool iupHasPrefix = !string.IsNullOrEmpty(queueRow.Iup) && queueRow.Iup.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-(-1733701927)) ^ 1733703733));
				// False in two cases: the simulated secondary entry is listed and the project
				// equals one fixed name, or the project equals another fixed name and the IUP
				// lacks the prefix. Example: that second project with an empty IUP gives
				// iupHasPrefix false, so the flag is false and the main project is not sent a
				// copy.
				bool insertInQueueForSecondaryProject = (!secondariaAppSimulata || !(queueRow.ProjectName == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(59558836 ^ 59559476))) && (!(queueRow.ProjectName == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-732836258 - 154905440) ^ -887739418)) || iupHasPrefix);
				if (queueRow.SecondaryProjects != null)
				foreach (string secondaryProject in queueRow.SecondaryProjects)
				{
					if (millewin.User.Tipo != TipoUtente.Paziente && queueRow.ProjectName != LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1652622815 ^ -1652621407))
					{
						bool sendToSecondary = false;
						// Parameters added here go into the shared dictionary and string. They
						// build up across iterations, so later secondary projects also receive
						// entries added for earlier ones.
						AddNreForSecondaryProject(queueRow, secondaryProject, ref dataExtParameters, queueParameters, ref sendToSecondary);
						// For this project, the result of AddNreForSecondaryProject is overridden.
						// It is sent only when the version has the required prefix, and then the
						// print buffer is added as a parameter.
						if (secondaryProject == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-1028523762 + -1804123085) ^ 1462318185))
						{
							sendToSecondary = true;
							if (!queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1613876476 ^ -1613876476)))
							{
								sendToSecondary = false;
							}
							else
							{
								QueueParameter bufferParameter = new QueueParameter(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(846917052 ^ 846914690), queueRow.PrintBuffer);
								// An entry that already came in with the decoded parameters is
								// replaced.
								queueParameters[LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-(430474407)) ^ -430476697)] = bufferParameter;
								dataExtParameters = QueueParameterExtensionMethods.EncodeParameters(queueParameters);
							}
						}
						// This project is dropped unless the dataset version has the given prefix,
						// whatever AddNreForSecondaryProject decided.
						if (secondaryProject == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1312454608 ^ 271073358 ^ 1578254024) && !queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-686015072 + 939930208) ^ 253915136)))
						{
							sendToSecondary = false;
						}
						if (sendToSecondary)
						{
							// Forwards dataExtParameters as it stands after this iteration's
							// additions.
							SendPrescriptionToProject(secondaryProject, queueRow, originalNote, dataExtParameters);
						}
					}
				}
				if (millewin.User.Tipo != TipoUtente.Paziente && queueRow.ProjectName != LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1282965567 ^ 1466452561 ^ 454086638))
				{
					if (insertInQueueForSecondaryProject && !fatturato)
					{
						SendPrescriptionToProject(queueRow.ProjectName, queueRow, originalNote, dataExtParameters);
					}
					// For projects with this prefix, the encoded parameters, including any added
					// in the loop, are kept on the row so that the finally block saves them.
					if (queueRow.ProjectName.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-407598422 ^ -407597830)))
					{
						queueRow.DataExt = dataExtParameters;
					}
				}
			}
			catch (Exception ex)
			{
				// The row is marked RaiseError with the message in Note, and the method returns
				// empty. The finally block still runs and persists that status. It also appends
				// any print output produced before the failure.
				ManagerProxy.getInstance().DebugMessageManager.MsgDbg(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(648872331 ^ 648874209), ex.Message, LogLevel.Errore);
				log.Error(ex);
				log.Debug(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-686015072 + 939930208) ^ 253917612) + queueRow.Id + LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1613078465 ^ -1613075997) + ex.Message);
				queueRow.Status = PrescriptionStatus.RaiseError;
				queueRow.Note = LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1615569072 ^ 741922305 ^ 1282636975) + ex.Message;
				queueRow.TimeLast = DateTime.Now;
				return string.Empty;
			}
			finally
			{
				// A separate DAO connection is opened here. The print output is added to whatever
				// DataExt holds at this point, and the whole row is written.
				using (AdoQueueDao adoQueueDao = new AdoQueueDao(backEndConnectionsParams.CloneToDbConnectionParams()))
				{
					if (!string.IsNullOrEmpty(printOutput))
					{
						Dictionary<string, QueueParameter> outputParameters = QueueParameterExtensionMethods.DecodeParameters(queueRow.DataExt);
						QueueParameterExtensionMethods.AddParameter(outputParameters, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1691037356 << 1 ^ 912894194), printOutput);
						queueRow.DataExt = QueueParameterExtensionMethods.EncodeParameters(outputParameters);
					}
					adoQueueDao.Update(queueRow);
				}
				log.Debug(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-910904548 << 5 ^ 915827192));
			}
			return printOutput;
		}

		/// <summary>
		/// Builds the printer from the current Millewin field only if none exists, and always
		/// reports success.
		/// </summary>
		public virtual bool Start()
		{
			log.Debug(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(93905887 ^ 93907321));
			if (MwPrinter == null)
			{
				MwPrinter = new MwPrint(millewin);
			}
			log.Debug(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(270138521 ^ 270136869));
			return true;
		}

		/// <summary>
		/// Only logs. It releases nothing and always returns true.
		/// </summary>
		public virtual bool Stop()
		{
			log.Debug(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1035896382 ^ 1035898090));
			return true;
		}

		/// <summary>
		/// Ignores both arguments and always returns an empty string.
		/// </summary>
		public virtual string SendData(string xmlTest, ISissBridge ssnb)
		{
			return string.Empty;
		}

		public virtual void OnPrescriptionStoreIupNre(string patientId, string prescriptionId, string iup, string nre)
		{
			storeIupNreHandler(patientId, prescriptionId, iup, nre);
		}

		/// <summary>
		/// Raised only when at least one handler is subscribed.
		/// </summary>
		public virtual void OnPrescriptionStatusChanged(string prescriptionId, string status)
		{
			if (statusChangedHandler != null)
			{
				statusChangedHandler(prescriptionId, status);
			}
		}

		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Opens its own DAO connection, sets status and note, reconciles the Printed flags with
		/// the stored row, stamps TimeLast and writes the row. The returned flag is fatturato,
		/// possibly set to true.
		/// </summary>
		private bool UpdateQueueRow(BackEndConnectionsParams backEndConnectionsParams, QueueRow queueRow, bool fatturato, Dictionary<string, QueueParameter> queueParameters, bool printed)
		{
			using (AdoQueueDao adoQueueDao = new AdoQueueDao(backEndConnectionsParams.CloneToDbConnectionParams()))
			{
				// Paziente users do not set Loaded here. The printed branch below may copy Loaded
				// from the stored row instead.
				if (millewin.User.Tipo != TipoUtente.Paziente)
				{
					queueRow.Status = PrescriptionStatus.Loaded;
				}
				string projectName = queueRow.ProjectName;
				// For one fixed project name, the label shown in the note is a fixed prefix plus a
				// parameter value. A fixed substring is then removed from every label.
				if (projectName == LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(2093958404 ^ 2093957972))
				{
					projectName = LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1596506637 ^ -1596507219) + QueueParameterExtensionMethods.GetParameter(queueParameters, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1352630519 ^ 1352631765));
				}
				projectName = projectName.Replace(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-612611146 ^ -612613802), "");
				if (!queueRow.PrintedBySender && millewin.User.Tipo != TipoUtente.Paziente)
				{
					// The first matching branch sets the note. Example: fatturato false, version
					// with the third prefix, and no Millewin record gives a note naming the
					// project, fatturato true and status ToReload.
					if (fatturato && queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1496067428 << 2 ^ 1689301118)))
					{
						queueRow.Note = LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(682417992 ^ 682415544);
					}
					else if (fatturato && !queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(59558836 ^ 59558836)))
					{
						queueRow.Note = LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1312454608 ^ 271073358 ^ 1578253514);
					}
					else if (queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1710666445 ^ -1710668407)))
					{
						// The patient id is converted to hex with width 22 if needed, and the
						// prescription id is always converted to hex.
						if (millewin != null && millewin.EsisteImpegnativa(Tools.ConvertToHexIfNeeded(queueRow.PatientId, 22), GenericExtensionMethods.StringToHex(queueRow.PrescriptionId)))
						{
							queueRow.Note = LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(475853622 ^ 475855018) + projectName;
						}
						else
						{
							queueRow.Note = LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-2092157776 ^ -2092155050) + projectName + LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(59558836 ^ 59557818);
							fatturato = true;
							queueRow.Status = PrescriptionStatus.ToReload;
						}
					}
					else if (queueRow.DataSetVersion.Equals(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-686517090 ^ -686515996)))
					{
						queueRow.Note = (printed ? LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-1084066728 ^ -1084065572) : string.Empty) + LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(438362925 << 3 ^ -788064778);
					}
					else
					{
						queueRow.Note = (printed ? LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-322610564 ^ -322611464) : string.Empty) + LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1387492969 >> 6 ^ 21679031) + projectName;
					}
				}
				if (printed)
				{
					// For Paziente users, a stored status of Loaded is copied back, so a print by
					// the patient does not overwrite a Loaded status already stored.
					if (millewin.User.Tipo == TipoUtente.Paziente)
					{
						queueRow.PrintedBySender = true;
						QueueRow storedRow = adoQueueDao.FindById(queueRow.Id);
						if (storedRow.Status == PrescriptionStatus.Loaded)
						{
							queueRow.Status = storedRow.Status;
						}
					}
					queueRow.Printed = true;
				}
				else if (millewin.User.Tipo != TipoUtente.Paziente && queueRow.DataSetVersion.StartsWith(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1862033165 ^ -1364799218 ^ -1067807573)) && !queueRow.Printed)
				{
					// When this call did not print, the stored row is checked, so a print recorded
					// earlier is not cleared by this save.
					QueueRow storedRow2 = adoQueueDao.FindById(queueRow.Id);
					if (storedRow2.Printed || storedRow2.PrintedBySender)
					{
						queueRow.Printed = true;
					}
				}
				queueRow.TimeLast = DateTime.Now;
				adoQueueDao.Update(queueRow);
			}
			return fatturato;
		}

		/// <summary>
		/// Tries three sources in order and uses the first found: the row's NRE, the extended
		/// impegnativa from Millewin, then the IUP. It adds that value to the shared dictionary and
		/// re-encodes the string. For an empty project name, the flag keeps the value the caller
		/// gave it.
		/// </summary>
		private void AddNreForSecondaryProject(QueueRow prescription, string secondaryProject, ref string par, Dictionary<string, QueueParameter> parametri, ref bool insertInQueueForSecondaryProject)
		{
			if (string.IsNullOrEmpty(secondaryProject))
			{
				return;
			}
			insertInQueueForSecondaryProject = true;
			if (!string.IsNullOrEmpty(prescription.Nre))
			{
				QueueParameterExtensionMethods.AddParameter(parametri, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-1454124912 - -856243223) ^ -597884845), prescription.Nre);
				par = QueueParameterExtensionMethods.EncodeParameters(parametri);
				return;
			}
			string extendedImpegnativa;
			if (!string.IsNullOrEmpty(extendedImpegnativa = millewin.GetExtendedImpegnativa(prescription.PatientId, prescription.PrescriptionId, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-2092157776 ^ -2092156850))))
			{
				QueueParameterExtensionMethods.AddParameter(parametri, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(-(-112843193)) ^ 112842061), extendedImpegnativa);
				QueueParameterExtensionMethods.AddParameter(parametri, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1981703767 >> 4 ^ 123857783), LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(756477677 ^ -1297230029 ^ -1615119278));
				par = QueueParameterExtensionMethods.EncodeParameters(parametri);
			}
			else if (!string.IsNullOrEmpty(prescription.Iup))
			{
				QueueParameterExtensionMethods.AddParameter(parametri, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1185265000 >> 5 ^ 37036191), prescription.Iup);
				par = QueueParameterExtensionMethods.EncodeParameters(parametri);
			}
			else
			{
				// With none of the three available, it reports an error to the debug manager and
				// stops the send.
				ManagerProxy.getInstance().DebugMessageManager.MsgDbg(LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(unchecked(1588245464 + 1777977269) ^ -928745765), LogLevel.Errore, LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(-25189183 ^ -25187973), LZPGSiDrOkrDh6hrkFT.bNc7PZbpCq(1352630519 ^ 1352633607), 399);
				insertInQueueForSecondaryProject = false;
			}
		}

		/// <summary>
		/// The receiver id is mapped to an IdMwUser, and the ids are converted to hex with widths
		/// 22 and 7 if needed.
		/// </summary>
		public static void SendPrescriptionToProject(string projectName, QueueRow prescrizione, string note, string DataExt)
		{
			IdMwUser idMw = IdMwUser.GetIdMw(prescrizione.ReceiverId);
			string patientId = Tools.ConvertToHexIfNeeded(prescrizione.PatientId, 22);
			string prescriptionId = Tools.ConvertToHexIfNeeded(prescrizione.PrescriptionId, 7);
			// A non-empty note overwrites DataExt on the caller's row object. SendPrescription's
			// finally block saves that value unless a later step replaces it.
			if (!string.IsNullOrEmpty(note))
			{
				prescrizione.DataExt = note;
			}
			Utils.pWSDjsuJMO(prescrizione.DataExt, null, idMw, projectName, patientId, prescriptionId, DataExt);
		}
	}
}
