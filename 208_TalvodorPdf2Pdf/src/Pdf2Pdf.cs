using Talvodor.Pdf;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Talvodor.Pdf2Pdf {

  /// <summary>
  /// Interface for pdf2pdf.
  /// </summary>
  public class Pdf2Pdf : IDisposable {

  internal IntPtr handle;

  const uint LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000;

  [DllImport("kernel32.dll", CharSet=CharSet.Unicode, SetLastError = true)] 
  static extern int AddDllDirectory (string newDir);

  [DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError = true)] 
  static extern bool SetDefaultDllDirectories (uint dirFlags);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfInitialize();

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfCreateObject();

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfDestroyObject(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfTerminate();

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetLicenseKeyW(string licenseKey);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetLicenseIsValid();

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfGetProductVersionW();

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddSignature(IntPtr handle, IntPtr signature);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfConvertW(IntPtr handle, string inFileName, string password, string outFileName, string logFileName);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfConvertStreamW(IntPtr handle, ref TPDFStreamDescriptor sdInStream, string password, ref TPDFStreamDescriptor sdOutStream, ref TPDFStreamDescriptor sdLogStream);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfFreeMem(IntPtr pData);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern PDFErrorCode Pdf2PdfGetErrorCode(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfGetErrorMessageW(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetEmbedAllFonts(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetEmbedAllFonts(IntPtr handle, bool embedAllFonts);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetSubsetFonts(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetSubsetFonts(IntPtr handle, bool subsetFonts);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetEmbedT1asCFF(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetEmbedT1asCFF(IntPtr handle, bool embedT1asCFF);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetRemoveSignatures(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetRemoveSignatures(IntPtr handle, bool removeSignatures);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern int Pdf2PdfGetImageQuality(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetImageQuality(IntPtr handle, int imageQuality);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfConvertMemW(IntPtr handle, IntPtr ptr, UIntPtr length, string password, out IntPtr ptroutFile, out UIntPtr outFilesize, out IntPtr ptrlogFile, out UIntPtr logFilesize);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetMetadataW(IntPtr handle, String srcFileName);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetMetadataStream(IntPtr handle, ref TPDFStreamDescriptor sdStream);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetAnalyzeOnly(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetAnalyzeOnly(IntPtr handle, bool analyzeOnly);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetConvertAlways(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetConvertAlways(IntPtr handle, bool convertAlways);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetPostAnalyze(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetPostAnalyze(IntPtr handle, bool postAnalyze);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetReportDetails(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetReportDetails(IntPtr handle, bool reportDetails);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetReportSummary(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetReportSummary(IntPtr handle, bool reportSummary);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfGetColorSpaceProfileW(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetColorSpaceProfileW(IntPtr handle, string colorSpaceProfile);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfGetOutputIntentProfileW(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOutputIntentProfileW(IntPtr handle, string outputIntentProfile);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddFontDirectoryW(string directory);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetInfoEntryW(IntPtr handle, string key, string value);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfGetInfoEntryW(IntPtr handle, string key);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetFlattenSignatures(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetFlattenSignatures(IntPtr handle, bool flattenSignatures);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetOCREngineW(IntPtr handle, string engine);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetOCRLanguagesW(IntPtr handle, string languages);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetOCRParamsW(IntPtr handle, string parameters);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern int Pdf2PdfGetOCRPluginCount(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern IntPtr Pdf2PdfGetOCRPluginNameW(IntPtr handle, int plugin);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfBeginSessionW(IntPtr handle, string provider);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfEndSession(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetSessionPropertyStringW(IntPtr handle, string name, string value);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfSetSessionPropertyBytesW(IntPtr handle, string name, IntPtr ptr, UIntPtr length);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfTestSession(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetNoCache(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetNoCache(IntPtr handle, bool noCache);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetNoDSS(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetNoDSS(IntPtr handle, bool noDSS);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern PDFCompliance Pdf2PdfGetCompliance(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetCompliance(IntPtr handle, PDFCompliance compliance);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetAllowDowngrade(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetAllowDowngrade(IntPtr handle, bool allowDowngrade);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetAllowUpgrade(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetAllowUpgrade(IntPtr handle, bool allowUpgrade);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern int Pdf2PdfGetConversionErrors(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern int Pdf2PdfGetConversionErrorMask(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetConversionErrorMask(IntPtr handle, int conversionErrorMask);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetOCRReembedImages(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRReembedImages(IntPtr handle, bool oCRReembedImages);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetOCRDeskewImage(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRDeskewImage(IntPtr handle, bool oCRDeskewImage);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern float Pdf2PdfGetOCRResolutionDPI(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRResolutionDPI(IntPtr handle, float oCRResolutionDPI);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern float Pdf2PdfGetOCRThresholdDPI(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRThresholdDPI(IntPtr handle, float oCRThresholdDPI);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetOCRBitonalRecognition(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRBitonalRecognition(IntPtr handle, bool oCRBitonalRecognition);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern int Pdf2PdfGetOCRMode(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRMode(IntPtr handle, int oCRMode);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfExportTextW(IntPtr handle, string fileName);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetOCREmbedBarcodes(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCREmbedBarcodes(IntPtr handle, bool oCREmbedBarcodes);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetOCRRotatePage(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetOCRRotatePage(IntPtr handle, bool oCRRotatePage);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetLinearize(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetLinearize(IntPtr handle, bool linearize);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetTryConvertEmbPDF(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetTryConvertEmbPDF(IntPtr handle, bool tryConvertEmbPDF);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetToUnicodeFileW(IntPtr handle, string srcFileName);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddEmbeddedFileW(IntPtr handle, string fileName, string name);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddAssociatedFileW(IntPtr handle, string fileName, string name, int associate, string aFRelationship, string mimeType, string description, IntPtr modDate);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddAssociatedFileMemW(IntPtr handle, IntPtr ptr, UIntPtr length, string name, int associate, string aFRelationship, string mimeType, string description, IntPtr modDate);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddZUGFeRDXmlW(IntPtr handle, string fileName);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddZUGFeRDXmlMem(IntPtr handle, IntPtr ptr, UIntPtr length);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddInvoiceXmlW(IntPtr handle, PDFInvoiceType type, string fileName, string afRelationship);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfAddInvoiceXmlMemW(IntPtr handle, PDFInvoiceType type, IntPtr ptr, UIntPtr length, string afRelationship);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern bool Pdf2PdfGetForceEmbeddingOfCMaps(IntPtr handle);

  [DllImport("Pdf2PdfAPI", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
  static extern void Pdf2PdfSetForceEmbeddingOfCMaps(IntPtr handle, bool forceEmbeddingOfCMaps);

  /// <summary>
  /// Runs once, before the first use of any member of this class. It readies the native engine for
  /// the whole process.
  /// </summary>
  static Pdf2Pdf() {

    // The first call relies on the normal DLL search. If Pdf2PdfAPI cannot be found or loaded
    // there, the call throws.
    try
    {
      Pdf2PdfInitialize();
    }
    catch (Exception)
    {
      // The loader search path is widened to the architecture subfolder next to this assembly, and
      // the call is tried again. A second failure is not caught. It leaves the type unusable,
      // because an exception from a static constructor surfaces as TypeInitializationException on
      // every later access.
      AddUnmanagedDllDir();
      Pdf2PdfInitialize();
    }
  }

  /// <summary>
  /// Adds "win-x64" or "win-x86" below this assembly's own directory to the process DLL search
  /// path. The folder is picked by the pointer size of the running process, so the native DLL must
  /// match that process's bitness. If the DLL file is not present, nothing is changed and the
  /// retried load fails as before.
  /// </summary>
  static private void AddUnmanagedDllDir() {
    // Uses the location of the executing assembly rather than the current working directory. This
    // way the lookup works no matter where the process was started from.
    string libpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    string dllfile = "";
    // An 8-byte IntPtr means the process runs as 64-bit. A 32-bit process on a 64-bit OS still
    // takes the x86 branch.
    if (IntPtr.Size == 8)   // 64-bit pointer
    {
      dllfile = Path.Combine(libpath, Path.Combine("win-x64", "Pdf2PdfAPI.dll"));
    }
    else {
      dllfile = Path.Combine(libpath, Path.Combine("win-x86", "Pdf2PdfAPI.dll"));
    }
    // The search path is only touched when the DLL actually exists. Otherwise the process-wide
    // loader settings would change for no gain.
    if (File.Exists(dllfile))
    {
      // This must come before AddDllDirectory. Directories added that way are only searched once
      // the default search uses LOAD_LIBRARY_SEARCH_DEFAULT_DIRS. The setting applies to the whole
      // process and to every later native load, not just this one.
      SetDefaultDllDirectories(LOAD_LIBRARY_SEARCH_DEFAULT_DIRS);
      // Both kernel32 results are ignored here. A failure shows up only as the second
      // Pdf2PdfInitialize throwing.
      AddDllDirectory(Path.GetDirectoryName(dllfile));
    }
  }
        

    /// <summary>
    /// Constructor.
    /// </summary>
    public Pdf2Pdf() {
    // Each instance owns one native converter object. All settings below are stored on that
    // object, not in this wrapper.
    this.handle = Pdf2PdfCreateObject();
  }

  /// <summary>
  /// Wraps a native object that was created elsewhere. From here on this wrapper owns it and
  /// destroys it on Dispose or finalization.
  /// </summary>
  internal Pdf2Pdf(IntPtr paramHandle) {
    this.handle = paramHandle;
  }

  // Managed C# object own the memory pointed by 'handle' so when is going to be freed 
  // release memory acquired

  /// <summary>
  /// Destructor.
  /// </summary>
  ~Pdf2Pdf() {
    // Safety net for callers that never call Dispose. It runs on the finalizer thread at a time
    // the GC chooses.
    internalDispose();
  }


  /// <summary>
  /// Frees the internal created object.
  /// Closes all open files and frees all resources.
  /// </summary>
  public void Dispose() {
    // Releases the native object at once instead of waiting for the GC.
    internalDispose();
    // The handle is already released, so the finalizer is no longer needed. Skipping it avoids a
    // second pass through the finalizer queue.
    System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Can be called more than once, from Dispose and from the finalizer. The zero check plus the
  /// reset below ensure Pdf2PdfDestroyObject runs at most once per handle.
  /// </summary>
  private void internalDispose() {
    if (this.handle != IntPtr.Zero) {
      // A handle that is already zero, for example one passed to the internal constructor, is
      // never handed to the native destroy call.
      Pdf2PdfDestroyObject(this.handle);
    }
    // After this line, any member that uses the handle passes IntPtr.Zero to the native side.
    this.handle = IntPtr.Zero;
  }

  /// <summary>
  /// Cleanup function for the API
  /// </summary>
  public static void Terminate() {
    // A process-wide cleanup, not tied to one instance. Instances still alive afterwards keep
    // handles to an engine that has been shut down. The static constructor does not run again, so
    // Pdf2PdfInitialize is not called a second time.
    Pdf2PdfTerminate();
  }

  /// <summary>
  /// Unlocks the full version of the product.
  /// </summary>
  /// <param name="licenseKey">License key.</param>
  /// <returns> <c>true</c> if the license key is valid.</returns>
  public static bool SetLicenseKey(string licenseKey) {
    // The license is global to the process. Every instance, existing or future, is affected.
    return Pdf2PdfSetLicenseKeyW(licenseKey);
  }

  /// <summary>
  /// Check whether a valid license key has been supplied.
  /// </summary>
  /// <returns> <c>true</c> if the license key is valid.</returns>
  public static bool LicenseIsValid
  {
    get { return Pdf2PdfGetLicenseIsValid(); } 
  }

  /// <summary>
  /// Check whether a valid license key has been supplied.
  /// </summary>
  /// <returns> <c>true</c> if the license key is valid.</returns>
  [Obsolete("Use property LicenseIsValid.")]
  public static bool GetLicenseIsValid() {
		  return Pdf2PdfGetLicenseIsValid();
  }

  /// <summary>
  /// Product version string.
  /// </summary>
  public static string ProductVersion
  {
    get { 
		// The string is read from memory owned by the native side. PtrToStringUni copies it into a
		// managed string, so the result stays valid after later native calls.
		IntPtr ptr = Pdf2PdfGetProductVersionW();
		if(ptr == IntPtr.Zero)
			return null;
		return Marshal.PtrToStringUni(ptr);
	}
  }

  /// <summary>
  /// Add a cryptographic signature.
  /// see pdf2pdf manual, signing documents
  /// </summary>
  /// <param name="signature">Signature object.</param>
  /// <returns> <c>true</c> on success.</returns>
  public bool AddSignature(Signature signature) {
    // Passes the handle of the Signature wrapper, so that object must not be disposed before the
    // conversion that uses it. A null signature throws NullReferenceException before any native
    // call is made.
    return Pdf2PdfAddSignature(this.handle, signature.handle);
  }

  /// <summary>
  /// Convert PDF document.
  /// </summary>
  /// <param name="inFileName">PDF input file.</param>
  /// <param name="password"><para>Password for encrypted documents.</para> <para>Owner password also required to convert document.</para></param>
  /// <param name="outFileName">PDF output file.</param>
  /// <param name="logFileName">Plain text log file, required.</param>
  /// <returns> <c>true</c> on success.</returns>
  public bool Convert(string inFileName, string password, string outFileName, string logFileName) {
    // All four strings are marshalled as UTF-16. When the call returns false, ErrorCode and
    // ErrorMessage hold the details.
    return Pdf2PdfConvertW(this.handle, inFileName, password, outFileName, logFileName);
  }

  /// <summary>
  /// Convert PDF document from and to memory.
  /// see pdf2pdf manual, pdf2pdf in memory
  /// </summary>
  /// <param name="inStream">PDF input stream.</param>
  /// <param name="password"><para>Password for encrypted documents.</para> <para>Owner password required to convert document.</para></param>
  /// <param name="outStream">PDF output stream.</param>
  /// <param name="logStream">Plain text log stream.</param>
  /// <returns>true value if success; the log file will contain error description otherwise.</returns>
  public bool ConvertStream(Stream inStream, string password, Stream outStream, Stream logStream) {
        // Each stream is wrapped in a descriptor that the native side calls back into during the
        // conversion. The streams must stay open and usable until this method returns. The input
        // stream must be readable and the output and log streams writable.
        TPDFStreamDescriptor sd1 = new TPDFStreamDescriptor(inStream);
        TPDFStreamDescriptor sd2 = new TPDFStreamDescriptor(outStream);
        TPDFStreamDescriptor sd3 = new TPDFStreamDescriptor(logStream);
        // The descriptors are passed by reference and live on this stack frame. They only need to
        // stay valid for the length of this synchronous call.
        return Pdf2PdfConvertStreamW(this.handle, ref sd1, password, ref sd2, ref sd3);
  }

  /// <summary>
  /// Error code for the last error that happened in the current thread
  /// </summary>
  public PDFErrorCode ErrorCode
  {
    // Reports the last error recorded on this instance's native object. Read it right after the
    // failing call, before another call on the same instance overwrites it.
    get { return Pdf2PdfGetErrorCode(this.handle); }
  }

  /// <summary>
  /// Error message for the last error that happened in the current thread
  /// </summary>
  public string ErrorMessage
  {
    get { 
		// A null pointer means there is no message, and it maps to null rather than to an empty
		// string.
		IntPtr ptr = Pdf2PdfGetErrorMessageW(this.handle);
		if(ptr == IntPtr.Zero)
			return null;
		return Marshal.PtrToStringUni(ptr);
	}
  }

  /// <summary>
  /// Whether to embed all fonts or only those used before. Default value: psfalse.
  /// </summary>
  public bool EmbedAllFonts 
  {
    get { return Pdf2PdfGetEmbedAllFonts(this.handle); } 
    set {  Pdf2PdfSetEmbedAllFonts(this.handle, value); }
  }

  /// <summary>
  /// Whether to create font subsets as specified in the embedding parameter. Default value: psfalse.
  /// </summary>
  public bool SubsetFonts 
  {
    get { return Pdf2PdfGetSubsetFonts(this.handle); } 
    set {  Pdf2PdfSetSubsetFonts(this.handle, value); }
  }

  /// <summary>
  /// Convert embedded Type 1 font to CFF font. Default value: psfalse.
  /// </summary>
  public bool EmbedT1asCFF 
  {
    get { return Pdf2PdfGetEmbedT1asCFF(this.handle); } 
    set {  Pdf2PdfSetEmbedT1asCFF(this.handle, value); }
  }

  /// <summary>
  /// Remove all signature features to convert signed documents. Default value: psfalse.
  /// Deprecated in Version 4.7, use ConversionErrorMask.
  /// </summary>
  [Obsolete("Deprecated in Version 4.7, use ConversionErrorMask.")]
  public bool RemoveSignatures 
  {
    get { return Pdf2PdfGetRemoveSignatures(this.handle); } 
    set {  Pdf2PdfSetRemoveSignatures(this.handle, value); }
  }

  /// <summary>
  /// The image quality for lossy images. Default value:75.
  /// </summary>
  public short ImageQuality 
  {
    // The native value is an int and is narrowed to short. A value outside -32768..32767 would
    // wrap instead of being clamped.
    get { return (short)Pdf2PdfGetImageQuality(this.handle); } 
    // The short widens to int without loss. The range the engine accepts is enforced only on the
    // native side.
    set {  Pdf2PdfSetImageQuality(this.handle, value); }
  }

  /// <summary>
  /// Convert a PDF document from and to memory.
  /// see pdf2pdf manual, pdf2pdf in memory
  /// </summary>
  /// <param name="pIn">In array of bytes.</param>
  /// <param name="password"><para>Password for encrypted documents.</para> <para>Owner password also required to convert document.</para></param>
  /// <param name="outFile">Out array of bytes.</param>
  /// <param name="logFile">Log array of bytes.</param>
  /// <returns> <c>true</c> on success.</returns>
  public bool ConvertMem(byte[] pIn, string password, out byte[] outFile, out byte[] logFile) {
    IntPtr ptrout;
    IntPtr ptrlog;
    UIntPtr lenout;
    UIntPtr lenlog;

    // The native length is pointer-sized, but it is built from a 32-bit uint. A null pIn throws
    // here, before anything is pinned.
    UIntPtr lenIn = new UIntPtr((uint)pIn.Length);

    // Pinning stops the GC from moving the array while native code reads it through the raw
    // pointer.
    GCHandle filegc = GCHandle.Alloc(pIn, GCHandleType.Pinned);
    // This address is valid only while filegc stays allocated.
    IntPtr ptrIn = filegc.AddrOfPinnedObject();

    bool result = Pdf2PdfConvertMemW(this.handle, ptrIn, lenIn, password, out ptrout, out lenout, out ptrlog, out lenlog);
    // Unpinned right after the call. The native side must not keep ptrIn. If the native call
    // throws, this line is skipped and the array stays pinned.
    filegc.Free();

    // Output is copied only when a buffer came back and it is not empty. In every other case
    // outFile is null, even when result is true.
    if(ptrout != IntPtr.Zero && lenout.ToUInt64() > 0) {
      outFile = new byte[lenout.ToUInt64()];
      // The copy count is narrowed to int. For example, a 5 000 000-byte result copies 5 000 000
      // bytes. Sizes above int.MaxValue would not fit in the cast.
      Marshal.Copy(ptrout, outFile, 0, (int)lenout.ToUInt64());
      // The native buffer is released with the library's own free routine and only after the copy.
      // Freeing it first would make Marshal.Copy read released memory.
      Pdf2PdfFreeMem(ptrout);
    } else {
      outFile = null;
    }

    // The log follows the same rules as the output. logFile is null when no log bytes were
    // produced.
    if(ptrlog != IntPtr.Zero && lenlog.ToUInt64() > 0) {
      logFile = new byte[lenlog.ToUInt64()];
      Marshal.Copy(ptrlog, logFile, 0, (int)lenlog.ToUInt64());
      Pdf2PdfFreeMem(ptrlog);
      // The return value is the native result. It does not depend on whether output or log bytes
      // were returned.
      return result;
    } else {
      logFile = null;
      return result;
    }
  }

  /// <summary>
  /// Set the metadata for the (to be) created PDF document.
  /// </summary>
  /// <param name="srcFileName">Metadata source file.</param>
  /// <returns> <c>true</c> on success.</returns>
  public bool SetMetadata(string srcFileName) {
    return Pdf2PdfSetMetadataW(this.handle, srcFileName);
  }

  /// <summary>
  /// Set the metadata for the (to be) created PDF document via stream.
  /// </summary>
  /// <param name="stream">Metadata source stream.</param>
  /// <returns> <c>true</c> on success.</returns>
  public bool SetMetadataStream(Stream stream) {
        // The stream is used through the descriptor only during the native call. The stream stays
        // owned by the caller.
        TPDFStreamDescriptor sd = new TPDFStreamDescriptor(stream);
        return Pdf2PdfSetMetadataStream(this.handle, ref sd);
  }

  /// <summary>
  /// Analyze only, no conversion. Default value: psfalse.
  /// </summary>
  public bool AnalyzeOnly 
  {
    get { return Pdf2PdfGetAnalyzeOnly(this.handle); } 
    set {  Pdf2PdfSetAnalyzeOnly(this.handle, value); }
  }

  /// <summary>
  /// Always convert, never transmit existing PDF. Default value: psfalse.
  /// </summary>
  public bool ConvertAlways 
  {
    get { return Pdf2PdfGetConvertAlways(this.handle); } 
    set {  Pdf2PdfSetConvertAlways(this.handle, value); }
  }

  /// <summary>
  /// Analyze the document after conversion to spot problems. Default value: psfalse.
  /// </summary>
  public bool PostAnalyze 
  {
    get { return Pdf2PdfGetPostAnalyze(this.handle); } 
    set {  Pdf2PdfSetPostAnalyze(this.handle, value); }
  }

  /// <summary>
  /// Include detailed information in the log file. Default value: psfalse.
  /// </summary>
  public bool ReportDetails 
  {
    get { return Pdf2PdfGetReportDetails(this.handle); } 
    set {  Pdf2PdfSetReportDetails(this.handle, value); }
  }

  /// <summary>
  /// Include summary information in the log file. Default value: psfalse.
  /// </summary>
  public bool ReportSummary 
  {
    get { return Pdf2PdfGetReportSummary(this.handle); } 
    set {  Pdf2PdfSetReportSummary(this.handle, value); }
  }

  /// <summary>
  /// Name of the ICC profile that describes the output device or intermediate color space. No default value. Overrides the default ICC profile implied by Setting, or Intent profile name if specified.
  /// </summary>
  public string ColorSpaceProfile 
  {
    get { 
		// A null pointer from the native side means no profile is set, and it maps to null.
		IntPtr ptr = Pdf2PdfGetColorSpaceProfileW(this.handle);
		if(ptr == IntPtr.Zero)
			return null;
		return Marshal.PtrToStringUni(ptr);
	}
    // A null value is marshalled as a null pointer.
    set {  Pdf2PdfSetColorSpaceProfileW(this.handle, value); }
  }

  /// <summary>
  /// Set the name of the ICC profile that describes the (well-defined) output intent color space for CompliancePDF/X modes. Default value: CGATS001Compat-v2-micro.icc, unless a PDF/X-4 output intent level is specified in which case it is sRGB IEC61966-2.1.
  /// </summary>
  public string OutputIntentProfile 
  {
    get { 
		IntPtr ptr = Pdf2PdfGetOutputIntentProfileW(this.handle);
		if(ptr == IntPtr.Zero)
			return null;
		return Marshal.PtrToStringUni(ptr);
	}
    set {  Pdf2PdfSetOutputIntentProfileW(this.handle, value); }
  }

  /// <summary>
  /// Set a font directory that will be searched for
  /// </summary>
  /// <param name="directory">A font directory.</param>
  /// <returns> <c>true</c> on success.</returns>
  public static bool AddFontDirectory(string directory) {
    // Static and process-wide: the directory is added for all instances, not just one.
    return Pdf2PdfAddFontDirectoryW(directory);
  }

  /// <summary>
  /// Set an entry in the output document's Info dictionary.
  /// </summary>
  /// <param name="key">The key.</param>
  /// <param name="value">The value to set, or NULL to remove the key.</param>
  public void SetInfoEntry(string key, string value) {
    // Per the parameter docs, a null value removes the key. Null is marshalled as a null pointer.
    Pdf2PdfSetInfoEntryW(this.handle, key, value);
  }

  /// <summary>
  /// Get the value of an entry in the output document's Info dictionary.
  /// </summary>
  /// <param name="key">The key.</param>
  /// <returns>The value.</returns>
  public string GetInfoEntry(string key) {
    // Null is returned both when the key is absent and when the native side returns no value. An
    // empty string is returned only if the native side produced one.
    IntPtr ptr = Pdf2PdfGetInfoEntryW(this.handle, key);
    if(ptr == IntPtr.Zero)
        return null;
    return Marshal.PtrToStringUni(ptr);
  }

  /// <summary>
  /// Analyze and flatten signatures. Default value: psfalse.
  /// </summary>
  public bool FlattenSignatures 
  {
    get { return Pdf2PdfGetFlattenSignatures(this.handle); } 
    set {  Pdf2PdfSetFlattenSignatures(this.handle, value); }
  }

  /// <summary>
  /// Enable OCR and selects the OCR engine.
  /// </summary>
  /// <param name="engine"> OCR engine.</param>
  /// <returns></returns>
  public bool SetOCREngine(string engine) {
    return Pdf2PdfSetOCREngineW(this.handle, engine);
  }

  /// <summary>
  /// Set the recognition language(s) for the OCR engine.
  /// Multiple languages are specified as a +-separated list.
  /// </summary>
  /// <param name="languages"> languages.</param>
  /// <returns></returns>
  public bool SetOCRLanguages(string languages) {
    return Pdf2PdfSetOCRLanguagesW(this.handle, languages);
  }

  /// <summary>
  /// Set parameters for the OCR engine.
  /// The OCR parameter string is a +-separated list of name=value pairs.
  /// The supported parameters depend on the OCR engine chosen.
  /// </summary>
  /// <param name="parameters"> Parameters.</param>
  /// <returns></returns>
  public bool SetOCRParams(string parameters) {
    return Pdf2PdfSetOCRParamsW(this.handle, parameters);
  }

  /// <summary>
  /// Number of OCR plugins available.
  /// </summary>
  /// <returns>Number of plugins.</returns>
  public int GetOCRPluginCount() {
    return Pdf2PdfGetOCRPluginCount(this.handle);
  }

  /// <summary>
  /// Get the name of an OCR plugin. Plugins are identified by an index.
  /// </summary>
  /// <param name="plugin">Index of the plugin.</param>
  /// <returns>The name of the plugin.</returns>
  public string GetOCRPluginName(int plugin) {
    // The index is passed through unchecked. Valid values are expected to be 0 up to
    // GetOCRPluginCount() - 1, and an index the native side rejects comes back as null.
    IntPtr ptr = Pdf2PdfGetOCRPluginNameW(this.handle, plugin);
    if(ptr == IntPtr.Zero)
        return null;
    return Marshal.PtrToStringUni(ptr);
  }

  /// <summary>
  /// Start a client/server session.
  /// Must be called before conversion is started.
  /// </summary>
  /// <param name="provider">Name of the provider (in ASCII characters only).</param>
  /// <returns></returns>
  public bool BeginSession(string provider) {
    // Per the summary, this must be called before the conversion and paired with EndSession after
    // it.
    return Pdf2PdfBeginSessionW(this.handle, provider);
  }

  /// <summary>
  /// End a client/server session started with BeginSession.
  /// Must be called after conversion is completed.
  /// </summary>
  /// <returns></returns>
  public bool EndSession() {
    return Pdf2PdfEndSession(this.handle);
  }

  /// <summary>
  /// Set a string property in the client/server connection.
  /// </summary>
  /// <param name="name">Name of the property.</param>
  /// <param name="value">Value of the property.</param>
  /// <returns></returns>
  public bool SetSessionPropertyString(string name, string value) {
    return Pdf2PdfSetSessionPropertyStringW(this.handle, name, value);
  }

  /// <summary>
  /// Set a binary property in the client/server connection.
  /// </summary>
  /// <param name="name">Name of the property.</param>
  /// <param name="value">Value of the property.</param>
  /// <returns></returns>
  public bool SetSessionPropertyBytes(string name, byte[] value) {
    // The length is taken from the managed array before pinning. A null value throws here, before
    // anything is allocated.
    UIntPtr length = new UIntPtr((uint)value.Length);
    // The array is pinned so its address stays fixed during the native call. It is released right
    // after, so the native side must copy the bytes if it needs them later.
    GCHandle data_gc = GCHandle.Alloc(value, GCHandleType.Pinned);
    IntPtr ptr = data_gc.AddrOfPinnedObject();
    bool result = Pdf2PdfSetSessionPropertyBytesW(this.handle, name, ptr, length);
    // If the native call throws, this line is skipped and the array stays pinned.
    data_gc.Free();
    return result;
  }

  /// <summary>
  /// Test whether the client/server connection works.
  /// </summary>
  /// <returns></returns>
  public bool TestSession() {
    return Pdf2PdfTestSession(this.handle);
  }

  /// <summary>
  /// Disable caching. Default value: psfalse.
  /// </summary>
  public bool NoCache 
  {
    get { return Pdf2PdfGetNoCache(this.handle); } 
    set {  Pdf2PdfSetNoCache(this.handle, value); }
  }

  /// <summary>
  /// Disable LTV validation data embedding. Default value: psfalse.
  /// </summary>
  public bool NoDSS 
  {
    get { return Pdf2PdfGetNoDSS(this.handle); } 
    set {  Pdf2PdfSetNoDSS(this.handle, value); }
  }

  /// <summary>
  /// The PDF/X, PDF/A, or PDF/UA version to which the output document is converted.
  /// </summary>
  public PDFCompliance Compliance 
  {
    get { return Pdf2PdfGetCompliance(this.handle); } 
    set {  Pdf2PdfSetCompliance(this.handle, value); }
  }

  /// <summary>
  /// Allow converting the PDF version to a previous version. Default value: psfalse.
  /// </summary>
  public bool AllowDowngrade 
  {
    get { return Pdf2PdfGetAllowDowngrade(this.handle); } 
    set {  Pdf2PdfSetAllowDowngrade(this.handle, value); }
  }

  /// <summary>
  /// Allow converting the PDF version to a later version. Default value: psfalse.
  /// </summary>
  public bool AllowUpgrade 
  {
    get { return Pdf2PdfGetAllowUpgrade(this.handle); } 
    set {  Pdf2PdfSetAllowUpgrade(this.handle, value); }
  }

  /// <summary>
  /// Number of occurred conversion errors (summary of all occurrences of all error types of an document).
  /// </summary>
  public int ConversionErrors
  {
    // Read-only. It is filled in by the native side after a conversion and reflects the last run
    // on this instance.
    get {return Pdf2PdfGetConversionErrors(this.handle); }
  }

  /// <summary>
  /// Mask to set conversion errors that cause failure or error handling, e.g. repairs.
  /// </summary>
  public int ConversionErrorMask 
  {
    get { return Pdf2PdfGetConversionErrorMask(this.handle); } 
    // A bit mask that is passed through unchanged. The meaning of each bit is defined on the
    // native side.
    set {  Pdf2PdfSetConversionErrorMask(this.handle, value); }
  }

  /// <summary>
  /// Reembed all images in unrecognized text and all vector text. Default value: psfalse.
  /// </summary>
  public bool OCRReembedImages 
  {
    get { return Pdf2PdfGetOCRReembedImages(this.handle); } 
    set {  Pdf2PdfSetOCRReembedImages(this.handle, value); }
  }

  /// <summary>
  /// Optionally deskew large images before OCR. Default value: psfalse.
  /// </summary>
  public bool OCRDeskewImage 
  {
    get { return Pdf2PdfGetOCRDeskewImage(this.handle); } 
    set {  Pdf2PdfSetOCRDeskewImage(this.handle, value); }
  }

  /// <summary>
  /// Resolution in dpi that should be used for all images subjected to OCR.
  /// </summary>
  public float OCRResolutionDPI 
  {
    get { return Pdf2PdfGetOCRResolutionDPI(this.handle); } 
    set {  Pdf2PdfSetOCRResolutionDPI(this.handle, value); }
  }

  /// <summary>
  /// Threshold resolution in dpi for applying OCR to images.
  /// </summary>
  public float OCRThresholdDPI 
  {
    get { return Pdf2PdfGetOCRThresholdDPI(this.handle); } 
    set {  Pdf2PdfSetOCRThresholdDPI(this.handle, value); }
  }

  /// <summary>
  /// Recognize only black-and-white (bitonal) text. Default value: psfalse.
  /// </summary>
  public bool OCRBitonalRecognition 
  {
    get { return Pdf2PdfGetOCRBitonalRecognition(this.handle); } 
    set {  Pdf2PdfSetOCRBitonalRecognition(this.handle, value); }
  }

  /// <summary>
  /// Select OCR mode.
  /// </summary>
  public int OCRMode 
  {
    get { return Pdf2PdfGetOCRMode(this.handle); } 
    // The raw int is passed through with no range check on the managed side.
    set {  Pdf2PdfSetOCRMode(this.handle, value); }
  }

  /// <summary>
  /// Export text content to a text file.
  /// </summary>
  /// <param name="fileName">Text file.</param>
  public bool ExportText(string fileName) {
    return Pdf2PdfExportTextW(this.handle, fileName);
  }

  /// <summary>
  /// Embed barcodes from a recognized image as barcodes instead of rendering as vector graphics. Default value: psfalse.
  /// </summary>
  public bool OCREmbedBarcodes 
  {
    get { return Pdf2PdfGetOCREmbedBarcodes(this.handle); } 
    set {  Pdf2PdfSetOCREmbedBarcodes(this.handle, value); }
  }

  /// <summary>
  /// Optionally rotate pages for OCR. Default value: psfalse.
  /// </summary>
  public bool OCRRotatePage 
  {
    get { return Pdf2PdfGetOCRRotatePage(this.handle); } 
    set {  Pdf2PdfSetOCRRotatePage(this.handle, value); }
  }

  /// <summary>
  /// Apply page-at-a-time download in the output PDF. Default value: psfalse.
  /// </summary>
  public bool Linearize 
  {
    get { return Pdf2PdfGetLinearize(this.handle); } 
    set {  Pdf2PdfSetLinearize(this.handle, value); }
  }

  /// <summary>
  /// Try to convert embedded PDF documents. Default value: psfalse.
  /// </summary>
  public bool TryConvertEmbPDF 
  {
    get { return Pdf2PdfGetTryConvertEmbPDF(this.handle); } 
    set {  Pdf2PdfSetTryConvertEmbPDF(this.handle, value); }
  }

  /// <summary>
  /// Set the configuration file with glyph-to-Unicode mappings used to rebuild broken character encoding in documents.
  /// </summary>
  /// <param name="srcFileName"></param>
  public void SetToUnicodeFile(string srcFileName) {
    Pdf2PdfSetToUnicodeFileW(this.handle, srcFileName);
  }

  /// <summary>
  /// Add a file to this document's EmbeddedFiles name tree.
  /// </summary>
  /// <param name="fileName">File to embed.</param>
  /// <param name="name">Filename to display in Acrobat.</param>
  /// <returns></returns>
  public bool AddEmbeddedFile(string fileName, string name) {
    return Pdf2PdfAddEmbeddedFileW(this.handle, fileName, name);
  }

  /// <summary>
  /// Add a file to this document's EmbeddedFiles name tree and to the AF Array of the Document catalog.
  /// </summary>
  /// <param name="fileName">File to embed.</param>
  /// <param name="name">Filename to display in Acrobat.</param>
  /// <param name="associate"> Value defined by PDF/A-3 to create AdditionalFile. Default value:0.</param>
  /// <param name="aFRelationship">Name for the AFRelationship to define the relationship ot the content of embedded file to Document.</param>
  /// <param name="mimeType">Mime type for the embedded file.</param>
  /// <param name="description">Description for the embedded file.</param>
  /// <param name="modDate">Value for the ModDate of the embedded file.</param>
  /// <returns></returns>
  public bool AddAssociatedFile(string fileName, string name, int associate, string aFRelationship, string mimeType, string description, PDFDate modDate) {
    // PDFDate is copied into unmanaged memory because the native call expects a pointer to the
    // structure rather than the value itself.
    IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(modDate));    
    // fDeleteOld is false because the block was just allocated and holds no earlier structure
    // whose contents would need releasing.
    Marshal.StructureToPtr((object)modDate, ptr, false);
    bool result = Pdf2PdfAddAssociatedFileW(this.handle, fileName, name, associate, aFRelationship, mimeType, description, ptr);
    // The native side may use this memory only during the call, because it is freed right after.
    // If the call throws, this line is skipped.
    Marshal.FreeHGlobal(ptr);
    return result;
  }

  /// <summary>
  /// Add a file in memory to this document's EmbeddedFiles name tree and to the AF Array of the Document catalog.
  /// </summary>
  /// <param name="file">File to embed.</param>
  /// <param name="name">Filename to display in Acrobat.</param>
  /// <param name="associate"> Value defined by PDF/A-3 to create AdditionalFile. Default: 0.</param>
  /// <param name="aFRelationship">Name for the AFRelationship to define the relationship ot the content of embedded file to Document.</param>
  /// <param name="mimeType">Mime type for the embedded file.</param>
  /// <param name="description">Description for the embedded file.</param>
  /// <param name="modDate">Value for the ModDate of the embedded file.</param>
  /// <returns></returns>
  public bool AddAssociatedFileMem(byte[] file, string name, int associate, string aFRelationship, string mimeType, string description, PDFDate modDate) {
    // The length comes from the managed array and is passed as a pointer-sized value. A null file
    // throws here.
    UIntPtr length = new UIntPtr((uint)file.Length);
    // Two resources are held across the call: the pinned file array and the unmanaged date block.
    // Both are released after it.
    GCHandle file_gc = GCHandle.Alloc(file, GCHandleType.Pinned);
    IntPtr modDateGC = Marshal.AllocHGlobal(Marshal.SizeOf(modDate));    
    Marshal.StructureToPtr((object)modDate, modDateGC, false);
    bool result = Pdf2PdfAddAssociatedFileMemW(this.handle, file_gc.AddrOfPinnedObject(), length, name, associate, aFRelationship, mimeType, description, modDateGC);
    // Both releases happen only on normal return. An exception in the native call would leave the
    // array pinned and the date block allocated.
    file_gc.Free();
    Marshal.FreeHGlobal(modDateGC);
    return result;
  }

  /// <summary>
  /// Add a ZUGFeRD XML invoice to the PDF document and to the AF Array of the Document catalog.
  /// Deprecated in version 5.6, use AddInvoiceXml instead.
  /// </summary>
  /// <param name="fileName">ZUGFeRD XML file path.</param>
  /// <returns></returns>
  [Obsolete("Deprecated in version 5.6, use AddInvoiceXml instead.")]
  public bool AddZUGFeRDXml(string fileName) {
    return Pdf2PdfAddZUGFeRDXmlW(this.handle, fileName);
  }

  /// <summary>
  /// Add a ZUGFeRD XML invoice included in the memory to the PDF document and to the AF Array of the Document catalog.
  /// Deprecated in version 5.6, use AddInvoiceXmlMem instead.
  /// </summary>
  /// <param name="file"> ZUGFeRD XML file.</param>
  /// <returns></returns>
  [Obsolete("Deprecated in version 5.6, use AddInvoiceXmlMem instead.")]
  public bool AddZUGFeRDXmlMem(byte[] file) {
    // Same pin, call, unpin pattern as the other in-memory overloads. The bytes are borrowed only
    // for the length of the call.
    UIntPtr length = new UIntPtr((uint)file.Length);
    GCHandle file_gc = GCHandle.Alloc(file, GCHandleType.Pinned);
    bool result = Pdf2PdfAddZUGFeRDXmlMem(this.handle, file_gc.AddrOfPinnedObject(), length);
    file_gc.Free();
    return result;
  }

  /// <summary>
  /// Add an invoice XML to the PDF document and to the AF Array of the Document catalog.
  /// </summary>
  /// <param name="type">Invoice type.</param>
  /// <param name="fileName">Invoice XML file path.</param>
  /// <param name="afRelationship">Name for the AFRelationship to define the relationship ot the content of embedded file to Document.</param>
  /// <returns></returns>
  public bool AddInvoiceXml(PDFInvoiceType type, string fileName, string afRelationship) {
    return Pdf2PdfAddInvoiceXmlW(this.handle, type, fileName, afRelationship);
  }

  /// <summary>
  /// Add an invoice XML included in the memory to the PDF document and to the AF Array of the Document catalog.
  /// </summary>
  /// <param name="type">Invoice type.</param>
  /// <param name="file">Invoice XML file.</param>
  /// <param name="afRelationship">Name for the AFRelationship to define the relationship ot the content of embedded file to Document.</param>
  /// <returns></returns>
  public bool AddInvoiceXmlMem(PDFInvoiceType type, byte[] file, string afRelationship) {
    // A null file throws here before pinning. An empty array is pinned and passed with length 0.
    UIntPtr length = new UIntPtr((uint)file.Length);
    GCHandle file_gc = GCHandle.Alloc(file, GCHandleType.Pinned);
    bool result = Pdf2PdfAddInvoiceXmlMemW(this.handle, type, file_gc.AddrOfPinnedObject(), length, afRelationship);
    // Unpinned right after the native call returns. The XML bytes must have been consumed or
    // copied by then.
    file_gc.Free();
    return result;
  }

  /// <summary>
  /// Embed unembedded CMaps. Default value: psfalse.
  /// </summary>
  public bool ForceEmbeddingOfCMaps 
  {
    get { return Pdf2PdfGetForceEmbeddingOfCMaps(this.handle); } 
    set {  Pdf2PdfSetForceEmbeddingOfCMaps(this.handle, value); }
  }

}

}
