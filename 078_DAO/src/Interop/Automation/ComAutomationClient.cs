/*
 * Wraps a late-bound COM automation object. Connect creates it from a ProgID and Login opens a
 * session. Most data methods then call EnsureConnected, build an argument array, dispatch one
 * member through Type.InvokeMember and, where a reply is expected, cast it to String.
 * EnsureConnected pings the object and, if the ping fails, replays Connect and Login with the
 * details stored by the last calls. The table builders turn a table name into a record-set handle
 * through ReadValue, then walk it with CallCommand, GetRowCount, SelectRow and per-field reads
 * before CloseRecordSet. Calls are traced to a file only when a machine registry value enables it,
 * and Disconnect shuts the object down and resets the shared flags.
 */
using Beans;
using Beans.Interface;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Interop.Automation {
    internal class ComAutomationClient {
        /// <summary>
        /// Set by Connect from the ProgID. Every InvokeMember call dispatches through it, so a
        /// Connect must have reached this assignment before any other member is used.
        /// </summary>
        private Type comType;
        /// <summary>
        /// The live COM instance. Connect replaces it on each run, and Disconnect sets it back to
        /// null through ReleaseComObject and its finally block.
        /// </summary>
        private Object comObject;
        /// <summary>
        /// Set to true by a successful Login or by an attaching Connect. Disconnect combines it
        /// with shouldLogOff to choose its shutdown path, then clears it.
        /// </summary>
        private Boolean sessionOpen;
        /// <summary>
        /// When this and sessionOpen are both true, Disconnect runs its three-call shutdown instead
        /// of the two-call one. Callers can change it through SetShouldLogOff.
        /// </summary>
        private Boolean shouldLogOff;

        /// <summary>
        /// Filled by Login from a ReadValue call, and only after the session has opened.
        /// </summary>
        private String loggedUser;
        /// <summary>
        /// Read once in the constructor. WriteLog does nothing while it is false.
        /// </summary>
        private Boolean loggingEnabled;
        private String logFilePath;
        /// <summary>
        /// userName and password keep the credentials from the last Login so that Reconnect can log
        /// in again. Reconnect gives up when either one equals String.Empty.
        /// </summary>
        private String userName;
        private String password;
        /// <summary>
        /// connectionName and connectionOptions are stored by Connect so that Reconnect can repeat
        /// the call with the same values.
        /// </summary>
        private String connectionName;
        private String connectionOptions;

        public Boolean GetSessionOpen() {
            return sessionOpen;
        }

        public void SetShouldLogOff(Boolean value) {
            shouldLogOff = value;
        }

        /// <summary>
        /// Appends the text as given; no newline is added here, so line breaks come only from the
        /// text itself. Any I/O error is swallowed, so logging cannot interrupt a COM call.
        /// </summary>
        private void WriteLog(String text) {
            if (loggingEnabled) {
                try {
                    File.AppendAllText(logFilePath, text);
                } catch (Exception) { }
            }
        }

        /// <summary>
        /// Returns true only when a string value under HKEY_LOCAL_MACHINE equals the expected text.
        /// A missing subkey makes OpenSubKey return null, and a missing value makes GetValue return
        /// null. Either case raises NullReferenceException, which the catch turns into false. A
        /// value stored as a number boxes to a non-string, so Equals also fails for it.
        /// </summary>
        private Boolean IsLoggingEnabled() {
            Microsoft.Win32.RegistryKey machineKey = Microsoft.Win32.Registry.LocalMachine;
            try {
                if (machineKey.OpenSubKey(TextResolver.zdHnfojpgb(-993013860 ^ -993027252)).GetValue(TextResolver.zdHnfojpgb(916158895 ^ 916129209)).Equals(TextResolver.zdHnfojpgb(-17629890 ^ -17630654))) {
                    return true;
                }
            } catch (Exception) { }
            return false;
        }

        public ComAutomationClient() {
            RuntimeWarmup.F7sppb81wn();

            // The path must be set before IsLoggingEnabled and WriteLog run, because WriteLog
            // appends to logFilePath as soon as logging is on.
            logFilePath = TextResolver.zdHnfojpgb(-115303475 ^ -115283991);
            loggingEnabled = IsLoggingEnabled();
            WriteLog(TextResolver.zdHnfojpgb(-1877358727 ^ -1877361879));
        }

        /// <summary>
        /// Creates a fresh COM instance and invokes one parameterless member on it, returning false
        /// instead of throwing on any failure. An unregistered ProgID makes GetTypeFromProgID
        /// return null, so CreateInstance throws ArgumentNullException, and the catch turns that
        /// into false. When attachExisting is true the instance is treated as already logged in, so
        /// no Login is needed and Disconnect will later run its full shutdown.
        /// </summary>
        public Boolean Connect(String name, String options, Boolean attachExisting) {
            // The connection details are saved before anything can fail, so Reconnect always
            // replays the latest arguments.
            connectionOptions = options;
            connectionName = name;

            comType = Type.GetTypeFromProgID(TextResolver.zdHnfojpgb(-1415611618 >> 5 ^ -44267760));
            try {
                // comObject is assigned before the following call. If that call throws, the field
                // still holds the instance, and Disconnect's second branch will try to shut it
                // down.
                comObject = Activator.CreateInstance(comType);

                WriteLog(TextResolver.zdHnfojpgb(1881486116 ^ 1881493454) + comObject.ToString() + TextResolver.zdHnfojpgb(-860793926 ^ -860812242));
                // A failure of this initial call is treated like a failed creation and makes
                // Connect return false.
                comType.InvokeMember(TextResolver.zdHnfojpgb(-1292954117 ^ -1292932891), BindingFlags.InvokeMethod, null, comObject, null);
            } catch (Exception ex) {
                WriteLog(TextResolver.zdHnfojpgb(-2102033567 ^ -2102002103) + ex.Message + TextResolver.zdHnfojpgb(unchecked(-1980398470 + 1689078179) ^ -291335799));
                return false;
            }
            WriteLog(TextResolver.zdHnfojpgb(-1227403872 ^ -1227411220));
            // Reconnect passes false here, so a reconnect leaves shouldLogOff at whatever value it
            // already had.
            if (attachExisting) {
                sessionOpen = true;
                shouldLogOff = true;
            }

            return true;
        }

        /// <summary>
        /// Opens a session by passing the credentials plus a date-dependent value from
        /// ComputeDateCipher. The member replies with an error string. On failure, sessionOpen is
        /// cleared and the text is thrown as a plain Exception, so loggedUser is read only after a
        /// success.
        /// </summary>
        public void Login(String user, String pass) {
            userName = user;
            password = pass;

            // The cipher is recomputed on every Login, so it follows the local date at the moment
            // of the call.
            String cipher = ComputeDateCipher(TextResolver.zdHnfojpgb(-1841376458 ^ -1841385898));
            Object[] args = { user, pass, cipher };
            String error = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(1475730268 ^ 1475716650), BindingFlags.InvokeMethod, null, comObject, args);

            // The password is replaced with a fixed mask so it never reaches the log file.
            WriteLog(String.Format(TextResolver.zdHnfojpgb(68858089 ^ 255462638 ^ 186696077), user, "***", error));

            // IsNullOrEmpty treats a null reply the same as an empty one; both mean the login
            // succeeded.
            if (String.IsNullOrEmpty(error)) {
                sessionOpen = true;
            } else {
                sessionOpen = false;
                throw new Exception(error);
            }

            // ReadValue runs EnsureConnected first, so the new session is pinged before the user
            // value is read.
            loggedUser = ReadValue(TextResolver.zdHnfojpgb(-1029778667 ^ -1029791997), "");
        }

        /// <summary>
        /// Shuts down the COM object and resets state without ever throwing. With an open session
        /// that must be logged off, three members are invoked before release; otherwise, if an
        /// instance exists, two are. An exception skips the remaining calls of that branch and is
        /// swallowed.
        /// </summary>
        public void Disconnect() {
            try {
                if (sessionOpen && shouldLogOff) {
                    WriteLog(String.Format(TextResolver.zdHnfojpgb(unchecked(-1980398470 + 1689078179) ^ -291327065)));
                    comType.InvokeMember(TextResolver.zdHnfojpgb(942352040 ^ -1571099435 ^ -1703823445), BindingFlags.InvokeMethod, null, comObject, null);

                    WriteLog(String.Format(TextResolver.zdHnfojpgb(-332643423 ^ -448743161 ^ 158107478)));
                    comType.InvokeMember(TextResolver.zdHnfojpgb(1475730268 ^ 1475716440), BindingFlags.InvokeMethod, null, comObject, null);

                    WriteLog(String.Format(TextResolver.zdHnfojpgb(1924771020 ^ 1045472522 ^ 1290368976)));
                    comType.InvokeMember(TextResolver.zdHnfojpgb(unchecked(-156697181 - -972543402) ^ 815836521), BindingFlags.InvokeMethod, null, comObject, null);

                    // Passed by ref so that ReleaseComObject nulls the field itself, not just a
                    // copy of the reference.
                    ReleaseComObject(ref comObject);
                } else if (comObject != null) {
                    WriteLog(String.Format(TextResolver.zdHnfojpgb(unchecked(-1939710152 + -1191289451) ^ 1163968829)));
                    comType.InvokeMember(TextResolver.zdHnfojpgb(~46435505 ^ -46461622), BindingFlags.InvokeMethod, null, comObject, null);

                    WriteLog(String.Format(TextResolver.zdHnfojpgb(-1786008972 ^ -1785998238)));
                    comType.InvokeMember(TextResolver.zdHnfojpgb(-1029778667 ^ -1029788367), BindingFlags.InvokeMethod, null, comObject, null);

                    ReleaseComObject(ref comObject);
                }
                return;
            } catch {
                return;
            } finally {
                // Runs after either return, so the reference and both flags are cleared whether
                // the shutdown calls succeeded or threw.
                comObject = null;
                sessionOpen = false;
                shouldLogOff = false;
            }
        }

        /// <summary>
        /// Marshal.ReleaseComObject returns the wrapper's remaining reference count, so looping
        /// until it is no longer above zero drops every reference counted on the wrapper. Release
        /// errors are ignored, and the finally block clears the caller's variable through the ref
        /// parameter.
        /// </summary>
        private void ReleaseComObject(ref Object target) {
            if (target == null) {
                return;
            }
            try {
                while (Marshal.ReleaseComObject(target) > 0) { }
                return;
            } catch {
                return;
            } finally {
                target = null;
            }
        }

        /// <summary>
        /// Treats any exception from one parameterless member call as a lost connection. Only the
        /// success of the call matters; its return value is ignored.
        /// </summary>
        private Boolean Ping() {
            try {
                WriteLog(String.Format(TextResolver.zdHnfojpgb(-1733035816 ^ -1733064984)));
                comType.InvokeMember(TextResolver.zdHnfojpgb(unchecked(-1182362685 + 1409354194) ^ 227009297), BindingFlags.InvokeMethod, null, comObject, null);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Passes its eight strings to the COM member in declared order and returns the reply. All
        /// arguments are logged before the call and the reply after it.
        /// </summary>
        public String carica_nuovo(String smedicotitolare, String scognome, String snome, String ssesso, String snascita, String sconvenzione, String scodicefiscale, String scodicesanitario) {
            EnsureConnected();
            Object[] args = { smedicotitolare, scognome, snome, ssesso, snascita, sconvenzione, scodicefiscale, scodicesanitario };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(321442838 ^ 321432204), smedicotitolare, scognome, snome, ssesso, snascita, sconvenzione, scodicefiscale, scodicesanitario));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(125883057 ^ 125873225), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(1919596692 ^ 1919600512), result));
            return result;
        }

        /// <summary>
        /// Rebuilds the session from the details saved by the last Connect and Login. An empty user
        /// name or password, or a failed Connect, leaves sessionOpen false and returns false. A
        /// rejected Login throws out of this method, so the exception reaches whichever data call
        /// triggered EnsureConnected.
        /// </summary>
        private Boolean Reconnect() {
            if (userName == String.Empty || password == String.Empty) {
                sessionOpen = false;
                return false;
            }

            // attachExisting is false here, so whether the session is open is decided by Login
            // alone.
            if (!Connect(connectionName, connectionOptions, false)) {
                sessionOpen = false;
                return false;
            }

            Login(userName, password);

            return sessionOpen;
        }

        /// <summary>
        /// Returns true when Ping succeeds or the following Reconnect succeeds. Reconnect runs only
        /// after a failed Ping, so a healthy session costs one extra COM call per data call.
        /// </summary>
        private Boolean EnsureConnected() {
            Boolean connected = true;

            if (!Ping()) {
                if (!Reconnect()) {
                    connected = false;
                }
            }

            return connected;
        }

        /// <summary>
        /// One-argument query that logs its key and reply. SyncPatientId uses it to read the
        /// identifier the COM side currently holds.
        /// </summary>
        public String QueryIdentifier(String key) {
            EnsureConnected();
            WriteLog(String.Format(TextResolver.zdHnfojpgb(unchecked(1886899277 + -2055449185) ^ -168534368), key));
            Object[] args = { key };
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(38743338 << 4 ^ 619883992), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-1841376458 ^ -1841386324), result));
            return result;
        }

        public String FetchRecord(String key) {
            EnsureConnected();
            Object[] args = { key };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-642855368 ^ -642862624), key));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-1082716990 ^ -1082684208), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-1368053760 ^ -1368020926), result));
            return result;
        }

        /// <summary>
        /// Two-argument read. Login uses it to fetch the user value, and the table builders use it
        /// to turn a table name into a record-set handle string.
        /// </summary>
        public String ReadValue(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(~1162199001 ^ -1162166104), first, second));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-469712852 ^ -469745514), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(~-1527637271 ^ 1527604676), result));
            return result;
        }

        /// <summary>
        /// Passes one fixed argument and reads no reply.
        /// </summary>
        public void ResetState() {
            EnsureConnected();
            Object[] args = { TextResolver.zdHnfojpgb(1919596692 ^ 1919590070) };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(824497522 ^ 824464502)));
            comType.InvokeMember(TextResolver.zdHnfojpgb(-706200382 ^ -706167344), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String FetchValue(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-1227403872 ^ -1227371330), first, second));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(41828113 ^ 41860687), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-249552259 ^ -249519119), result));
            return result;
        }

        public String FetchText(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-25004155 ^ -24971693), first, second));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-1415611618 >> 5 ^ -44271142), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(750960988 ^ 750928704), result));
            return result;
        }

        public String FetchCode(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(~-1930668890 ^ 1930635531), first, second));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(unchecked(-1600219900 + 42634040) ^ -1557552480), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(1451927779 ^ 1451895351), result));
            return result;
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null reply and throws FormatException for text that is
        /// not an integer: "12" gives 12, but "12a" throws.
        /// </summary>
        public Int32 FetchCount(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(294961803 ^ 294928803), first, second));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-336347822 << 3 ^ 1604151770), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(1144492398 << 2 ^ 283035362), result));
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// RunTemplate and RunCommand both route through CallCommand and differ only in the fixed
        /// method name passed as its middle argument.
        /// </summary>
        public String RunTemplate(String target, String argument, String unused) {
            return CallCommand(target, TextResolver.zdHnfojpgb(553010931 >> 3 ^ 69094292), argument);
        }

        public String RunCommand(String target, String argument) {
            return CallCommand(target, TextResolver.zdHnfojpgb(1376340276 << 5 ^ 1093228664), argument);
        }

        /// <summary>
        /// Sends the identifier without reading a reply. It is reached from SyncPatientId only when
        /// the identifiers differ.
        /// </summary>
        private void SetPatientId(String patientId) {
            EnsureConnected();
            Object[] args = { patientId };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-860769163 ^ -860801037), patientId));
            comType.InvokeMember(TextResolver.zdHnfojpgb(294961803 ^ 294928677), BindingFlags.InvokeMethod, null, comObject, args);
        }

        /// <summary>
        /// Builds an IdMwPatient from the key and pushes its IdEsa to the COM side only when it
        /// differs from the QueryIdentifier reply. Repeated calls for an unchanged patient
        /// therefore cost one query and no write.
        /// </summary>
        public void SyncPatientId(String patientKey) {
            IIdMw patient = new IdMwPatient(patientKey);

            if (!patient.IdEsa.Equals(QueryIdentifier(TextResolver.zdHnfojpgb(~1447719865 ^ -1447700684)))) {
                SetPatientId(patient.IdEsa);
            }
        }

        public String SaveRecord(String first, String second, String third, String fourth) {
            EnsureConnected();
            Object[] args = { first, second, third, fourth };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(1632535600 ^ 1632503804), first, second, third, fourth));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(~1437901824 ^ -1437868093), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(187202381 ^ 187236295), result));
            return result;
        }

        /// <summary>
        /// Three-argument read that returns delimited text. BuildDataTable calls it twice: once for
        /// the header line and once for the data lines.
        /// </summary>
        private String FetchDelimited(String first, String second, String third) {
            EnsureConnected();
            Object[] args = { first, second, third };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(59398498 ^ -897356538 ^ -922111856), first, second, third));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-249552259 ^ -249518289), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-1399500580 ^ -1399466684), result));
            return result;
        }

        /// <summary>
        /// Five-argument dispatch that logs its arguments and the reply.
        /// </summary>
        public String SaveRecordFields(String first, String second, String third, String fourth, String fifth) {
            Object[] args = { first, second, third, fourth, fifth };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(1493066336 ^ 1493100438), first, second, third, fourth, fifth));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(1048320 ^ 1014068), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-1227403872 ^ -1227371526), result));
            return result;
        }

        /// <summary>
        /// Builds an all-string DataTable from two FetchDelimited replies. The first, requested
        /// with a fixed third argument, gives the header line; the second, requested with fields,
        /// gives the data. Every separator handed to Regex.Split is treated as a regular expression
        /// rather than literal text. Regex.Split keeps empty pieces, so adjacent separators produce
        /// empty names or values.
        /// </summary>
        public DataTable BuildDataTable(String tableName, String criteria, String fields) {
            String[] headers = Regex.Split(FetchDelimited(tableName, criteria, TextResolver.zdHnfojpgb(-1149817855 ^ -1149785447)).Replace(TextResolver.zdHnfojpgb(-642855368 ^ -642889580), ""), TextResolver.zdHnfojpgb(-1149817855 ^ -1149785419));
            DataTable table = new DataTable(tableName);
            foreach (String header in headers) {
                // Columns.Add with an empty name gives the column a default name such as Column1.
                // A repeated non-empty name throws DuplicateNameException.
                table.Columns.Add(header.Replace(TextResolver.zdHnfojpgb(unchecked(-544971048 - 157620052) ^ -702607112), ""), typeof(String));
            }
            // Each line piece becomes one row even when it is empty, because Regex.Split keeps
            // empty pieces.
            foreach (String line in Regex.Split(FetchDelimited(tableName, criteria, fields), TextResolver.zdHnfojpgb(1390521811 ^ 1390488447))) {
                String[] values = Regex.Split(line.Replace(TextResolver.zdHnfojpgb(-1082716990 ^ -1082698818), ""), TextResolver.zdHnfojpgb(~-330867337 ^ 330835004));

                // The string array binds to Rows.Add(params object[]) as the value list, so values
                // fill the columns in order. More values than columns throws ArgumentException;
                // fewer values leave the remaining cells at their default.
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Fills a table by walking a COM record set row by row. ReadValue turns the table name
        /// into a handle, CallCommand applies the criteria to it, and GetRowCount gives the number
        /// of rows to visit. Rows are selected by 1-based index, so a count of 3 visits rows 1, 2
        /// and 3, and a count of 0 yields an empty table. Each listed column is then read from the
        /// selected row through CallRecordSet.
        /// </summary>
        public DataTable BuildTableFromColumns(String tableName, String criteria, String[] columns) {
            DataTable table = new DataTable(tableName);
            foreach (String column in columns) {
                table.Columns.Add(column, typeof(String));
            }
            String recordSet = ReadValue(TextResolver.zdHnfojpgb(1881486116 ^ 1881479792), tableName);
            CallCommand(recordSet, TextResolver.zdHnfojpgb(-25004155 ^ -24972081), criteria);

            Int32 rowCount = GetRowCount(recordSet);
            for (Int32 rowIndex = 1; rowIndex <= rowCount; rowIndex++) {
                SelectRow(recordSet, rowIndex.ToString());

                DataRow row = table.NewRow();
                foreach (String column in columns) {
                    String fieldValue = CallRecordSet(recordSet, TextResolver.zdHnfojpgb(-706200382 ^ -706198598), column);
                    // Null or empty field values are skipped, which leaves the cell as DBNull
                    // rather than an empty string.
                    if (!String.IsNullOrEmpty(fieldValue)) {
                        row[column] = fieldValue;
                    }
                }
                table.Rows.Add(row);
            }

            // Closes the handle obtained from ReadValue once all rows have been read.
            CloseRecordSet(recordSet);
            return table;
        }

        /// <summary>
        /// Works like BuildTableFromColumns but keeps only rows whose filter fields match.
        /// filterValues pairs with filterColumns by index and must have the same length. A longer
        /// array makes CopyTo throw ArgumentException, and a shorter one can fail on
        /// filterValues[filterIndex] with IndexOutOfRangeException.
        /// </summary>
        public DataTable BuildFilteredTable(String tableName, String criteria, String[] columns, String[] filterColumns, String[] filterValues) {
            DataTable table = new DataTable(tableName);
            foreach (String column in columns) {
                table.Columns.Add(column, typeof(String));
            }

            String[] resolvedColumns = new String[filterColumns.Length];
            filterColumns.CopyTo(resolvedColumns, 0);

            // Starts as the requested filter values. For option-list filters it is overwritten per
            // row with the value actually found, so output cells show the real field value rather
            // than the option list.
            String[] resolvedValues = new String[filterColumns.Length];
            filterValues.CopyTo(resolvedValues, 0);

            String recordSet = ReadValue(TextResolver.zdHnfojpgb(1475730268 ^ 1475736072), tableName);
            CallCommand(recordSet, TextResolver.zdHnfojpgb(1616436805 ^ -1685329023 ^ -70011250), criteria);

            Int32 rowCount = GetRowCount(recordSet);
            for (Int32 rowIndex = 1; rowIndex <= rowCount; rowIndex++) {
                SelectRow(recordSet, rowIndex.ToString());

                Boolean skipRow = false;
                for (Int32 filterIndex = 0; filterIndex < filterColumns.Length; filterIndex++) {
                    // A filter name that starts with the first prefix has its first character
                    // dropped before the field is read, so only the bare name reaches
                    // CallRecordSet.
                    String fieldName = filterColumns[filterIndex].StartsWith(TextResolver.zdHnfojpgb(-249552259 ^ -249546001)) ? filterColumns[filterIndex].Substring(1) : filterColumns[filterIndex];
                    String fieldValue = CallRecordSet(recordSet, TextResolver.zdHnfojpgb(~1437901824 ^ -1437916025), fieldName);
                    // Without the second prefix, the filter requires exact, case-sensitive
                    // equality with the filter value. With it, filterValues holds a '|'-separated
                    // option list. For options "A||B", the split drops the empty entry and gives
                    // {A, B}, so a field value of "B" keeps the row, while an empty or null field
                    // value never matches.
                    if (!filterColumns[filterIndex].StartsWith(TextResolver.zdHnfojpgb(-1441400258 ^ -1441406292))) {
                        if (filterValues[filterIndex].Equals(fieldValue)) {
                            continue;
                        }
                        // The first failing filter ends the check, so the remaining filter fields
                        // are not read for this row.
                        skipRow = true;
                        break;
                    } else if (Array.IndexOf(filterValues[filterIndex].Split(new Char[] { '|' }, StringSplitOptions.RemoveEmptyEntries), fieldValue) == -1) {
                        skipRow = true;
                        break;
                    } else {
                        resolvedColumns[filterIndex] = filterColumns[filterIndex].Substring(1);
                        resolvedValues[filterIndex] = fieldValue;
                    }
                }

                if (!skipRow) {
                    DataRow row = table.NewRow();
                    foreach (String column in columns) {
                        String cellValue = String.Empty;
                        // Output columns are compared with filterColumns exactly as given, prefix
                        // included. A filter supplies its cell from resolvedValues only when the
                        // column list uses the same spelling; otherwise the field is read again
                        // from the record set.
                        Int32 filterPosition = Array.IndexOf(filterColumns, column);
                        if (filterPosition > -1) {
                            cellValue = resolvedValues[filterPosition];
                        } else {
                            cellValue = CallRecordSet(recordSet, TextResolver.zdHnfojpgb(-1786008972 ^ -1785998068), column);
                        }
                        if (!String.IsNullOrEmpty(cellValue)) {
                            row[column] = cellValue;
                        }
                    }

                    table.Rows.Add(row);
                }
            }

            CloseRecordSet(recordSet);

            return table;
        }

        /// <summary>
        /// Dispatcher for record-set operations: the handle, an operation name and one argument go
        /// to a single COM member. GetRowCount, SelectRow and the field reads differ only in the
        /// operation name they pass.
        /// </summary>
        private String CallRecordSet(String recordSet, String method, String argument) {
            EnsureConnected();
            Object[] args = { recordSet, method, argument };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-760829980 ^ -760864418), recordSet, method, argument));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-860769163 ^ -860802407), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(909208167 ^ 909241697), result));
            return result;
        }

        /// <summary>
        /// Same dispatch with a fourth value argument; StoreRecordValue uses it to write a field.
        /// </summary>
        private String CallRecordSetWithValue(String recordSet, String method, String argument, String value) {
            EnsureConnected();
            Object[] args = { recordSet, method, argument, value };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-787819465 ^ -787852659), recordSet, method, argument, value));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-834181489 << 1 ^ -1668396046), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-2054076551 ^ 1545870353 ^ -642393012), result));
            return result;
        }

        [Obsolete("Utilizzare CallMethod", false)]
        private String CallCommand(String target, String method, String argument) {
            EnsureConnected();
            Object[] args = { target, method, argument };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(824497522 ^ 824463926), target, method, argument));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(1376340276 << 5 ^ 1093247236), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(unchecked(126213165 + 1598260647) ^ 1724507888), result));
            return result;
        }

        public void SetValue(String first, String second, String third) {
            EnsureConnected();
            Object[] args = { first, second, third };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(68858089 ^ 255462638 ^ 186661807), first, second, third));
            comType.InvokeMember(TextResolver.zdHnfojpgb(-1292954117 ^ -1292922331), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String QueryFieldValue(String first, String second, String third, String fourth) {
            EnsureConnected();
            Object[] args = { first, second, third, fourth };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-17629890 ^ -17663290), first, second, third, fourth));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-1292954117 ^ -1292919399), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-1139386572 >> 2 ^ -284880151), result));
            return result;
        }

        public void StoreRecordValue(String recordSet, String field, String value) {
            CallRecordSetWithValue(recordSet, TextResolver.zdHnfojpgb(unchecked(-1952380262 - -2089045861) ^ 136696149), field, value);
        }

        /// <summary>
        /// Passes an empty argument and discards the reply.
        /// </summary>
        public void RunSimpleCommand(String target) {
            CallCommand(target, TextResolver.zdHnfojpgb(590952943 >> 6 ^ 9202729), "");
        }

        public void SendCommand(String first, String second, String third) {
            EnsureConnected();
            Object[] args = { first, second, third };
            comType.InvokeMember(TextResolver.zdHnfojpgb(-25004155 ^ -24969369), BindingFlags.InvokeMethod, null, comObject, args);
        }

        /// <summary>
        /// Always sends an empty string as the third argument.
        /// </summary>
        public String FetchByKey(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second, "" };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-332643423 ^ -448743161 ^ 158102108), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String FetchPair(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-760829980 ^ -760860980), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String FetchTriple(String first, String second, String third) {
            EnsureConnected();
            Object[] args = { first, second, third };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-332643423 ^ -448743161 ^ 158102524), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String GetFieldValueSimple(String recordSet, String field) {
            return CallRecordSet(recordSet, TextResolver.zdHnfojpgb(1632535600 ^ 1632566088), field);
        }

        /// <summary>
        /// Releases the handle on the COM side. The table builders call it after their row loop.
        /// </summary>
        public void CloseRecordSet(String recordSet) {
            EnsureConnected();
            Object[] args = { recordSet };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(~-1527637271 ^ 1527606414), recordSet));
            comType.InvokeMember(TextResolver.zdHnfojpgb(-993013860 ^ -993049006), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public void ReleaseRecord(String recordSet) {
            EnsureConnected();
            Object[] args = { recordSet };
            comType.InvokeMember(TextResolver.zdHnfojpgb(-1877358727 ^ -1877389673), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String ReadPair(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(unchecked(-1394186243 + -1002043075) ^ 1898773248), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String ReadRecord(String first, String second, String third, String fourth) {
            EnsureConnected();
            Object[] args = { first, second, third, fourth };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-787819465 ^ -787849621), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String ReadRow(String first, String second, String third) {
            EnsureConnected();
            Object[] args = { first, second, third };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(769457110 ^ 769421646), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String ReadSimple(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(137065149 ^ 137099369), BindingFlags.InvokeMethod, null, comObject, args);
        }

        /// <summary>
        /// A null reply converts to 0, which makes the table builders skip their row loops.
        /// Non-numeric text throws FormatException.
        /// </summary>
        public Int32 GetRowCount(String recordSet) {
            return Convert.ToInt32(CallRecordSet(recordSet, TextResolver.zdHnfojpgb(1493066336 ^ 1493100680), ""));
        }

        /// <summary>
        /// Row numbers travel as text. The table builders pass 1-based indexes converted with
        /// ToString.
        /// </summary>
        public void SelectRow(String recordSet, String rowNumber) {
            CallRecordSet(recordSet, TextResolver.zdHnfojpgb(-1149817855 ^ -1149786371), rowNumber);
        }

        public void SendPair(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            comType.InvokeMember(TextResolver.zdHnfojpgb(~1958666830 ^ -1958635843), BindingFlags.InvokeMethod, null, comObject, args);
        }

        /// <summary>
        /// PostNotice, PostAlert and PostWarning differ only in the fixed kind string they hand to
        /// PostMessage.
        /// </summary>
        public void PostNotice(String message) {
            PostMessage(TextResolver.zdHnfojpgb(1048320 ^ 1012786), message);
        }

        public void PostAlert(String message) {
            PostMessage(TextResolver.zdHnfojpgb(294961803 ^ 294930909), message);
        }

        public void PostWarning(String message) {
            PostMessage(TextResolver.zdHnfojpgb(1376340276 << 5 ^ 1093250338), message);
        }

        /// <summary>
        /// Opens a handle with one call, then reads from it repeatedly and concatenates the chunks.
        /// The loop ends only when a chunk comes back null or empty: for chunks "ab", "cd" and "",
        /// the result is "abcd", and the final empty chunk adds nothing.
        /// </summary>
        public String ReadAllChunks(String first, String second) {
            String handle = String.Empty;
            String result = String.Empty;
            String chunk = String.Empty;
            Object[] args = { first, second };
            handle = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(unchecked(1148207838 + -339647282) ^ 808528970), BindingFlags.InvokeMethod, null, comObject, args);
            do {
                Object[] chunkArgs = { handle };
                chunk = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-2054076551 ^ 1545870353 ^ -642394256), BindingFlags.InvokeMethod, null, comObject, chunkArgs);
                result += chunk;
            } while (!String.IsNullOrEmpty(chunk));
            return result;
        }

        public void PostMessage(String kind, String message) {
            EnsureConnected();
            // The first argument is fixed, so callers choose only the kind and the text.
            Object[] args = { TextResolver.zdHnfojpgb(1451927779 ^ 1451931981), kind, message };
            comType.InvokeMember(TextResolver.zdHnfojpgb(~333994337 ^ -334026032), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String FetchPayload(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(1575132484 ^ 1575096618), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String FetchPayloadByCode(String code) {
            EnsureConnected();
            // A fixed first argument and an empty second one leave only the code to the caller.
            Object[] args = { TextResolver.zdHnfojpgb(1451927779 ^ 1451893849), String.Empty, code };
            return (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-814194089 ^ -814158205), BindingFlags.InvokeMethod, null, comObject, args);
        }

        public String FetchDetail(String first, String second) {
            EnsureConnected();
            Object[] args = { first, second };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(unchecked(-1600219900 + 42634040) ^ -1557549762), first, second));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(-17629890 ^ -17665944), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(1493066336 ^ 1493102584), result));
            return result;
        }

        public String FetchMatch(String first, String second, String third, String fourth) {
            EnsureConnected();
            Object[] args = { first, second, third, fourth };
            WriteLog(String.Format(TextResolver.zdHnfojpgb(unchecked(1148207838 + -339647282) ^ 808528474), first, second, third, fourth));
            String result = (String)comType.InvokeMember(TextResolver.zdHnfojpgb(41828113 ^ 41857327), BindingFlags.InvokeMethod, null, comObject, args);
            WriteLog(String.Format(TextResolver.zdHnfojpgb(-547230762 ^ -547265102), result));
            return result;
        }

        /// <summary>
        /// Shifts each letter of the upper-cased text by the matching letter of a date-based key,
        /// cycling through the key, so the same text gives different output on different local
        /// dates. Characters below 'A' (code 65), such as digits and spaces, are dropped and do not
        /// advance the key. Anything at or above 'A', including symbols such as '[' or '_', is
        /// encoded.
        /// </summary>
        internal static String ComputeDateCipher(String text) {
            Int32 multiplier = 1;
            Int32 keyIndex = 0;
            Int32 shifted;
            String result = "";
            String key;
            DateTime now = DateTime.Now;
            // The key is two resolved strings interleaved with two letters taken from the current
            // date: 'A' plus (month + day) mod 26, then 'A' plus day mod 26. With Month 11 and Day
            // 20, (11 + 20) % 26 = 5 gives 'F', and 20 % 26 = 20 gives 'U'.
            key = "" + TextResolver.zdHnfojpgb(~1437901824 ^ -1437870759) + Convert.ToChar(65 + (now.Month + now.Day) % 26).ToString() + TextResolver.zdHnfojpgb(321442838 ^ 321411770) + Convert.ToChar(65 + now.Day % 26).ToString();
            text = text.ToUpper();
            key = key.ToUpper();
            foreach (Char ch in text) {
                if (ch >= 65) {
                    // multiplier is 1, so the offset is the text letter's index plus the key
                    // letter's index. 'Y' (24) with key 'C' (2) gives 26, and 26 % 26 = 0 maps to
                    // 'A'.
                    shifted = ch - 65 + multiplier * (key[keyIndex] - 65);
                    // A negative sum arises only from a key character below 'A'. Adding 26 once
                    // brings sums of -26 and above back into range.
                    if (shifted < 0) {
                        shifted += 26;
                    }
                    result += Convert.ToChar(65 + shifted % 26).ToString();
                    // The key index advances only for encoded characters and wraps to 0 when it
                    // reaches the key's length.
                    if ((keyIndex += 1) == key.Length) {
                        keyIndex = 0;
                    }
                }
            }

            return result;
        }
    }
}
