/*
 * Converts documents to PDF in the temp directory, using LibreOffice when it can be found and
 * otherwise Microsoft Word through NetOffice. The constructor decides once which converter is
 * available: it searches the Program Files folders for soffice.exe and checks the registry for
 * Word and for Word's version. ConvertToPdf and DecriptAndConvertToPdf first put their input into
 * a temp file, run Convert on it, then delete that input and return the path of the PDF.
 * Conversion failures are logged and produce null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using log4net;

namespace GestioneAllegatiLib
{
    using Training;

    public class OfficeConversionClass
    {
        private ILog logger = LogManager.GetLogger(typeof(OfficeConversionClass));

        /// <summary>
        /// Full path of soffice.exe, or null when none was found; any non-blank value makes Convert
        /// choose LibreOffice.
        /// </summary>
        private string libreOfficePath;
        /// <summary>
        /// True when Word is registered and passes the version check; it is read only when no
        /// LibreOffice path exists.
        /// </summary>
        private bool officeInstalled;

        public OfficeConversionClass()
        {
            libreOfficePath = FindLibreOffice();
            officeInstalled = IsOfficeInstalled();
            if (officeInstalled)
            {
                // The flag stays true only when unsupportedOfficeVersion returns true, which
                // happens when the CurVer value is missing, blank, contains "16" or could not be
                // read.
                officeInstalled = unsupportedOfficeVersion();
            }
        }

        /// <summary>
        /// Tries the 64-bit Program Files directory named in the registry first, then the
        /// ProgramFiles(x86) variable; the first search that finds a LibreOffice folder with
        /// program\soffice.exe wins. Any exception is logged and gives null, which also skips the
        /// second search.
        /// </summary>
        private string FindLibreOffice()
        {
            try
            {
                Microsoft.Win32.RegistryKey Hklm = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                Microsoft.Win32.RegistryKey rkChild = Hklm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion");
                string path = rkChild?.GetValue("ProgramFilesDir").ToString();
                string ret = FindExecutablePath(path, "LibreOffice", "\\program\\soffice.exe");
                if (ret != null)
                {
                    logger.Debug(ret);
                    return ret;
                }
                // When the variable is unset, DirectoryInfo throws inside FindExecutablePath,
                // which logs the error and returns null.
                ret = FindExecutablePath(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), "LibreOffice", "\\program\\soffice.exe");
                if (!string.IsNullOrWhiteSpace(ret))
                {
                    logger.Debug(ret);
                }
                return ret;
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }

            return null;
        }

        /// <summary>
        /// Looks at the direct subfolders of basePath whose names start with dirPrefix, ignoring
        /// case, and keeps those that contain innerPath. Because innerPath is appended as plain
        /// text, it must start with a backslash. A single match is returned as is, several are
        /// decided by file version, and no match or any exception gives null.
        /// </summary>
        private string FindExecutablePath(string basePath, string dirPrefix, string innerPath)
        {
            try
            {
                var di = new DirectoryInfo(basePath);
                if (di != null)
                {
                    var dirs = di.GetDirectories();
                    if (dirs != null && dirs.Length > 0)
                    {
                        List<string> candidates = new List<string>();
                        foreach (var dir in dirs)
                        {
                            if (dir.Name.StartsWith(dirPrefix, StringComparison.InvariantCultureIgnoreCase))
                            {
                                string fullPath = dir.FullName + innerPath;
                                if (File.Exists(fullPath))
                                {
                                    candidates.Add(fullPath);
                                }
                            }
                        }
                        if (candidates.Count == 1)
                        {
                            return candidates[0];
                        }
                        else if (candidates.Count > 1)
                        {
                            var path = candidates[0];
                            var version = System.Diagnostics.FileVersionInfo.GetVersionInfo(path);
                            foreach (var candidate in candidates)
                            {
                                var thisVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(candidate);
                                if (this.isHigher(thisVersion, version))
                                {
                                    path = candidate;
                                    version = thisVersion;
                                }
                            }
                            return path;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return null;
        }

        /// <summary>
        /// Compares the FileVersion strings as System.Version values, so 10.0 ranks above 9.9
        /// instead of being sorted as text.
        /// </summary>
        private bool isHigher(System.Diagnostics.FileVersionInfo current, System.Diagnostics.FileVersionInfo high)
        {
            var a = new Version(current.FileVersion);
            var b = new Version(high.FileVersion);
            return a.CompareTo(b) > 0;
        }

        /// <summary>
        /// Word counts as installed when the App Paths key for Winword.exe exists under HKLM; the
        /// key is only probed and then closed at once.
        /// </summary>
        private bool IsOfficeInstalled()
        {
            try
            {
                Microsoft.Win32.RegistryKey appKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
                if (appKey != null)
                {
                    appKey.Close();
                }
                return appKey != null;
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return false;
        }

        /// <summary>
        /// Starts as true. Only a readable, non-blank CurVer value for Word.Application that does
        /// not contain "16" makes it false, and reading errors are logged and leave it true.
        /// </summary>
        private bool unsupportedOfficeVersion()
        {
            bool unsupported = true;
            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer");
                if (rk != null)
                {
                    string s = rk.GetValue("").ToString();
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (!s.Contains("16"))
                        {
                            unsupported = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return unsupported;
        }

        /// <summary>
        /// LibreOffice takes precedence over Word; when neither is available the result is null and
        /// no conversion is attempted.
        /// </summary>
        public string Convert(string fileName)
        {
            string newFileName = null;
            if (!string.IsNullOrWhiteSpace(libreOfficePath))
            {
                logger.Debug("Convert using libreoffice");
                newFileName = libreOfficeConvert(fileName);
            }
            else if (officeInstalled)
            {
                logger.Debug("Convert using word");
                newFileName = netofficeConvert(fileName);
            }
            return newFileName;
        }

        /// <summary>
        /// The bytes are written to a new temp file and converted. The temp input is removed in a
        /// separate try so that it is deleted even when conversion throws, while the returned PDF
        /// is not deleted here.
        /// </summary>
        public string ConvertToPdf(byte[] fileUncripted)
        {
            string tmpFileName = null;
            string newFileName = null;
            try
            {
                tmpFileName = Path.GetTempFileName();
                File.WriteAllBytes(tmpFileName, fileUncripted);
                newFileName = this.Convert(tmpFileName);
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            try
            {
                if (!string.IsNullOrEmpty(tmpFileName) && File.Exists(tmpFileName))
                {
                    File.Delete(tmpFileName);
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return newFileName;
        }

        public string DecriptAndConvertToPdf(string fileCripted, LogicEncryption criptLogica)
        {
            string tmpFileName = null;
            if (string.IsNullOrWhiteSpace(fileCripted) || criptLogica == null)
            {
                return null;
            }
            string newFileName = null;
            try
            {
                tmpFileName = Path.GetTempFileName();
                criptLogica.DecryptFile(fileCripted, tmpFileName);
                // GetTempFileName returns a name ending in .tmp, and dropping four characters
                // swaps that for .odt: tmp12AB.tmp becomes tmp12AB.odt, so the converter receives
                // a file with an OpenDocument extension.
                string finalFile = tmpFileName.Substring(0, tmpFileName.Length - 4) + ".odt";
                File.Move(tmpFileName, finalFile);
                // Keeping the renamed path lets the cleanup below delete the decrypted copy; if
                // decryption or the move fails, the original temp name is deleted instead.
                tmpFileName = finalFile;
                newFileName = this.Convert(tmpFileName);
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            try
            {
                if (!string.IsNullOrEmpty(tmpFileName) && File.Exists(tmpFileName))
                {
                    File.Delete(tmpFileName);
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return newFileName;
        }

        /// <summary>
        /// Opens the file in a Word instance with alerts off, read-only, without a conversion
        /// prompt and without adding it to recent files. It saves a PDF named by a new GUID in the
        /// temp directory, then closes the document and quits Word; any exception gives null.
        /// </summary>
        private string netofficeConvert(string fileName)
        {
            NetOffice.WordApi.Application app = null;
            string newFileName = null;
            try
            {
                // Open an application instance
                using (app = new NetOffice.WordApi.Application())
                {
                    // dont prompt user with any message boxes
                    app.DisplayAlerts = NetOffice.WordApi.Enums.WdAlertLevel.wdAlertsNone;

                    // Open the document
                    using (NetOffice.WordApi.Document document = app.Documents.Open(
                        fileName, false, true, false))
                    {
                        newFileName = Guid.NewGuid().ToString() + ".pdf";
                        newFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), newFileName);
                        document.SaveAs(newFileName, NetOffice.WordApi.Enums.WdSaveFormat.wdFormatPDF);

                        document.Close();
                    }

                    app.Quit();
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                newFileName = null;
            }
            return newFileName;
        }

        /// <summary>
        /// Runs soffice headless with the writer_pdf_Export filter, writing into the temp
        /// directory. LibreOffice names the output after the input, so tmp12AB.odt yields
        /// tmp12AB.pdf there, and that path is what comes back.
        /// </summary>
        private string libreOfficeConvert(string inputFileFullPath)
        {
            string outputFileFullPath = null;
            try
            {
                string tmpFileDir = Path.GetTempPath();
                // The trailing backslash is removed because, inside the quoted --outdir argument,
                // a backslash just before the closing quote would escape that quote under Windows
                // argument parsing.
                if (tmpFileDir.EndsWith("\\"))
                {
                    tmpFileDir = tmpFileDir.Substring(0, tmpFileDir.Length - 1);
                }

                string fileNameWithoutPath = Path.GetFileNameWithoutExtension(inputFileFullPath);
                string commandFormat = "--headless --convert-to ";
                commandFormat += "pdf";
                commandFormat += ":writer_pdf_Export";
                commandFormat += " --outdir \"" + tmpFileDir + "\" \"" + inputFileFullPath + "\"";
                logger.Info("\"" + libreOfficePath + "\" " + commandFormat);
                int ret = ExecuteCommand(libreOfficePath, commandFormat);
                outputFileFullPath = fileNameWithoutPath + ".pdf";
                outputFileFullPath = System.IO.Path.Combine(tmpFileDir, outputFileFullPath);
                // A non-zero exit code or a missing output file means the conversion failed.
                if (ret != 0 || !File.Exists(outputFileFullPath))
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                outputFileFullPath = null;
            }
            return outputFileFullPath;
        }

        /// <summary>
        /// Starts the executable with redirected output and no window and returns its exit code;
        /// stderr and stdout are logged at debug level only when stderr is non-empty.
        /// </summary>
        private int ExecuteCommand(String executable, String arguments)
        {

            var processInfo = new System.Diagnostics.ProcessStartInfo(executable, arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };

            var process = System.Diagnostics.Process.Start(processInfo);

            // Output is read while waiting, so a process that fills its output buffer does not
            // block. Waits at most 9 seconds; a process still running is stopped and -1 returned.
            var outputTask = process.StandardOutput.ReadToEndAsync();
            var errorTask = process.StandardError.ReadToEndAsync();
            if (!process.WaitForExit(9000))
            {
                process.Kill();
                process.Close();
                return -1;
            }

            int exitCode;
            var output = outputTask.Result;
            var error = errorTask.Result;
            exitCode = process.ExitCode;
            if (error != null && error.Length > 0)
            {
                logger.Debug("\n\terror:" + error + " ");
                if (output != null && output.Length > 0)
                {
                    logger.Debug("\n\toutput:" + output + " ");
                }
            }

            process.Close();

            return exitCode;
        }
    }
}
