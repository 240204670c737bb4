/*
 * Wraps a signature-settings object that lives in the native Pdf2PdfAPI library and exposes most
 * of its settings as .NET properties; each getter or setter calls the native library once, using
 * the stored handle. A static constructor initializes the native library once, before any instance
 * exists. If that first attempt throws, it adds a folder for the process's architecture, next to
 * the assembly, to the DLL search path and tries again. An instance either creates its own native
 * object or adopts a handle supplied by other code in the assembly, and it releases that object
 * through Dispose or the finalizer. Strings, rectangles and byte buffers are converted between
 * managed and native memory inside the property bodies.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Talvodor.Pdf2Pdf {

    /// <summary>
    /// Signature defines all Signature properties and fields.
    /// </summary>
    public class Signature: IDisposable {
        /// <summary>
        /// Native object pointer used by every property and method; IntPtr.Zero marks a released
        /// object. It is internal so other types in the assembly can read it. Through the internal
        /// constructor they can also hand in a pointer that this instance then destroys on release.
        /// </summary>
        internal IntPtr handle;
        /// <summary>
        /// Flag for SetDefaultDllDirectories that selects the default search set. That set includes
        /// folders registered later with AddDllDirectory, which is what lets the added folder
        /// affect ordinary loads of Pdf2PdfAPI.
        /// </summary>
        private const uint LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000;


        /// <summary>
        /// Both kernel32 imports serve only AddUnmanagedDllDir. SetLastError lets
        /// Marshal.GetLastWin32Error read the Win32 error code after a call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern Int32 AddDllDirectory(string newDir);
        /// <summary>
        /// Changes the DLL search order for the whole process, so every later DLL load sees the
        /// same search set, not just this library's.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern Boolean SetDefaultDllDirectories(UInt32 dirFlags);

        // Signature
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfInitialize();
        /// <summary>
        /// Create and destroy form a pair: each handle from CreateObject should reach DestroyObject
        /// once, and internalDispose enforces that by zeroing the field after the call.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureCreateObject();
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureDestroyObject(IntPtr handle);

        /// <summary>
        /// Int32 and Single values pass straight through as native 32-bit integers and floats; the
        /// wrapper neither checks nor converts them.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Int32 Pdf2PdfSignatureGetPageNo(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetPageNo(IntPtr handle, Int32 pageNo);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Int32 Pdf2PdfSignatureGetFillColor(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFillColor(IntPtr handle, Int32 fillColor);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Int32 Pdf2PdfSignatureGetStrokeColor(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetStrokeColor(IntPtr handle, Int32 strokeColor);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Single Pdf2PdfSignatureGetFontSize1(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFontSize1(IntPtr handle, Single fontSize1);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Single Pdf2PdfSignatureGetFontSize2(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFontSize2(IntPtr handle, Single fontSize2);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Single Pdf2PdfSignatureGetLineWidth(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetLineWidth(IntPtr handle, Single lineWidth);
        /// <summary>
        /// The rectangle crosses the boundary as a pointer to a PDFRect layout. A null pointer, in
        /// either direction, stands for no rectangle.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetRect(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetRect(IntPtr handle, IntPtr rect);
        /// <summary>
        /// String getters return a pointer to null-terminated UTF-16 text, which is read with
        /// Marshal.PtrToStringUni. String setters are marshalled as UTF-16 because of
        /// CharSet.Unicode, and a null string arrives as a null pointer.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetImageFileNameW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetImageFileNameW(IntPtr handle, string imageFileName);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetNameW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetNameW(IntPtr handle, string name);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetIssuerW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetIssuerW(IntPtr handle, string issuer);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetSerialNumberW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetSerialNumberW(IntPtr handle, string serialNumber);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Boolean Pdf2PdfSignatureGetEmbedRevocationInfo(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetEmbedRevocationInfo(IntPtr handle, Boolean embedRevocationInfo);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetProviderW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetProviderW(IntPtr handle, string provider);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetStoreW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetStoreW(IntPtr handle, string store);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern Int32 Pdf2PdfSignatureGetStoreLocation(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetStoreLocation(IntPtr handle, Int32 storeLocation);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetTimeStampURLW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetTimeStampURLW(IntPtr handle, string timeStampURL);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetTimeStampCredentialsW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetTimeStampCredentialsW(IntPtr handle, string timeStampCredentials);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetReasonW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetReasonW(IntPtr handle, string reason);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetContactInfoW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetContactInfoW(IntPtr handle, string contactInfo);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetLocationW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetLocationW(IntPtr handle, string location);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetFontName1W(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFontName1W(IntPtr handle, string fontName1);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetFontName2W(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFontName2W(IntPtr handle, string fontName2);
        /// <summary>
        /// Font data is passed as a raw address plus a byte count. SetFont1Mem and SetFont2Mem keep
        /// the managed array pinned only for the length of the call.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFont1Mem(IntPtr handle, IntPtr ptr, UIntPtr length);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetFont2Mem(IntPtr handle, IntPtr ptr, UIntPtr length);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetText1W(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetText1W(IntPtr handle, string text1);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetText2W(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetText2W(IntPtr handle, string text2);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetSubFilterW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetSubFilterW(IntPtr handle, string subFilter);
        /// <summary>
        /// The getter returns a pointer to a PDFByteArray record holding a data pointer and a size,
        /// not the bytes themselves. The setter takes a buffer address and a length and returns a
        /// UInt32 that the wrapper does not use.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetSignerFingerprint(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern UInt32 Pdf2PdfSignatureSetSignerFingerprint(IntPtr handle, IntPtr signerFingerprint, UIntPtr size);
        /// <summary>
        /// Handled like the other UTF-16 string settings, not through a byte record.
        /// </summary>
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern IntPtr Pdf2PdfSignatureGetSignerFingerprintStrW(IntPtr handle);
        [DllImport("Pdf2PdfAPI", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern void Pdf2PdfSignatureSetSignerFingerprintStrW(IntPtr handle, string signerFingerprintStr);


        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// native library is initialized before any handle exists.
        /// </summary>
        static Signature() {
            // The first attempt relies on the normal DLL search order; if Pdf2PdfAPI cannot be
            // found, the P/Invoke throws here.
            try {
                Pdf2PdfInitialize();
            } catch (Exception){
                // The search path is extended only after a failure, and then the same call is
                // retried once. If the retry throws, the exception leaves the static constructor,
                // the runtime wraps it in a TypeInitializationException, and every later use of
                // Signature in the process fails the same way.
                AddUnmanagedDllDir();
                Pdf2PdfInitialize();
            }
        }
        /// <summary>
        /// Builds the path of Pdf2PdfAPI.dll in a win-x64 or win-x86 subfolder next to this managed
        /// assembly. Only if that file exists does it switch the process to the default search set
        /// and register the subfolder.
        /// </summary>
        private static void AddUnmanagedDllDir() {
            // We assume if the Dll is not found, that it is because we are running inside a Nuget package
            // and we should load it from the "win-x64" or "win-x86" folder beside the assembly
            string assemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Holds a full file path, not just a folder; Path.GetDirectoryName strips the file
            // name again before the folder is registered.
            string unmanagedDllDir = "";
            // Test whether we are on a 32 or 64 bit platform
            if (IntPtr.Size == 8) {
                // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the choice
                // follows the bitness of the running process, not of Windows. A 32-bit process on
                // 64-bit Windows therefore picks win-x86.
                unmanagedDllDir = Path.Combine(assemblyDir, Path.Combine("win-x64", "Pdf2PdfAPI.dll"));
            } else {
                unmanagedDllDir = Path.Combine(assemblyDir, Path.Combine("win-x86", "Pdf2PdfAPI.dll"));
            }
            // If the file is absent the search path is left unchanged, so the retry in the static
            // constructor fails just as the first call did.
            if (File.Exists(unmanagedDllDir)) {
                // Must come before AddDllDirectory: only after this switch do registered folders
                // join the search set that ordinary loads use.
                SetDefaultDllDirectories(LOAD_LIBRARY_SEARCH_DEFAULT_DIRS);
                // Registers the folder that holds the DLL, taken from the path built above.
                // AddDllDirectory expects an absolute folder, and the assembly location supplies
                // one.
                AddDllDirectory(Path.GetDirectoryName(unmanagedDllDir));
            }
        }

        /// <summary>
        /// Create a Signature object with all signature properties and fields.
        /// </summary>
        public Signature() {
            // Each call allocates a new native object, which this instance owns and destroys on
            // Dispose or finalization.
            handle = Pdf2PdfSignatureCreateObject();
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="paramHandle">Handle previously returned by the library.</param>
        internal Signature(IntPtr paramHandle) {
            // The handle is adopted as is, with no null check. Disposing this wrapper destroys
            // that native object, so the same handle must not be destroyed elsewhere or wrapped by
            // a second Signature.
            handle = paramHandle;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~Signature() {
            // Fallback for when Dispose was never called; it runs on the finalizer thread at a
            // time the garbage collector chooses.
            internalDispose();
        }

        /// <summary>
        /// Release the Signature object.
        /// </summary>
        public void Dispose() {
            // Destroys the native object immediately instead of waiting for finalization.
            internalDispose();
            // The handle is already zero at this point, so skipping the finalizer only saves work;
            // a finalizer run would find nothing left to destroy.
            GC.SuppressFinalize(this);
        }
        private void internalDispose() {
            // A second Dispose, or finalization after Dispose, finds IntPtr.Zero and skips
            // DestroyObject, so the native object is not destroyed twice.
            if (handle != IntPtr.Zero) {
                Pdf2PdfSignatureDestroyObject(handle);
            }
            // From here on, property calls pass IntPtr.Zero to the native library; the wrapper has
            // no disposed-state check of its own.
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// Pdf2PdfSignature.PageNo property
        /// </summary>
        public Int32 PageNo {
            // Each get or set is a live call into the native object. Nothing is cached, so a read
            // returns whatever the library currently holds.
            get { return Pdf2PdfSignatureGetPageNo(handle); }
            set { Pdf2PdfSignatureSetPageNo(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.FillColor property
        /// </summary>
        public Int32 FillColor {
            // The color travels as a plain 32-bit integer; how its channels are packed is decided
            // by the native library, not by this wrapper.
            get { return Pdf2PdfSignatureGetFillColor(handle); }
            set { Pdf2PdfSignatureSetFillColor(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.StrokeColor property
        /// </summary>
        public Int32 StrokeColor {
            get { return Pdf2PdfSignatureGetStrokeColor(handle); }
            set { Pdf2PdfSignatureSetStrokeColor(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.FontSize1 property
        /// </summary>
        public Single FontSize1 {
            // Like the other Single properties, the font size passes straight through as a 32-bit
            // float, with no range check in the wrapper.
            get { return Pdf2PdfSignatureGetFontSize1(handle); }
            set { Pdf2PdfSignatureSetFontSize1(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.FontSize2 property
        /// </summary>
        public Single FontSize2 {
            get { return Pdf2PdfSignatureGetFontSize2(handle); }
            set { Pdf2PdfSignatureSetFontSize2(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.LineWidth property
        /// </summary>
        public Single LineWidth {
            get { return Pdf2PdfSignatureGetLineWidth(handle); }
            set { Pdf2PdfSignatureSetLineWidth(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Rect property
        /// </summary>
        public Talvodor.Pdf.PDFRect Rect {
            get {
                // The getter copies the native rectangle into a new managed PDFRect. Changing the
                // returned value does not change the signature; assign Rect again to apply a
                // change.
                IntPtr ptr = Pdf2PdfSignatureGetRect(handle);
                if (ptr != IntPtr.Zero) {
                    return (Talvodor.Pdf.PDFRect)Marshal.PtrToStructure(ptr, typeof(Talvodor.Pdf.PDFRect));

                }
                // A null pointer from the library is reported as the PDFRect.None sentinel, not as
                // a zeroed rectangle.
                return Talvodor.Pdf.PDFRect.None;
            }
            set {
                // Assigning PDFRect.None clears the rectangle by sending a null pointer; the
                // comparison relies on PDFRect's equality operator.
                if (value == Talvodor.Pdf.PDFRect.None) {
                    Pdf2PdfSignatureSetRect(handle, IntPtr.Zero);
                } else {
                    // The unmanaged block is sized from PDFRect's marshalled layout, so it matches
                    // what StructureToPtr writes into it on the next step.
                    IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(value));
                    // Copies the managed fields into the newly allocated block in native layout
                    // before the pointer is handed to the library.
                    Marshal.StructureToPtr(value, ptr, true);
                    Pdf2PdfSignatureSetRect(handle, ptr);
                }
            }
        }

        /// <summary>
        /// Pdf2PdfSignature.ImageFileName property
        /// </summary>
        public String ImageFileName {
            get {
                // A null pointer maps to null, so a null from the library remains distinguishable
                // from an empty string. Otherwise the UTF-16 text up to its terminator is copied
                // into a new managed string. The other string properties follow the same pattern.
                IntPtr ptr = Pdf2PdfSignatureGetImageFileNameW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            // Assigning null sends a null pointer. A non-null string is marshalled to UTF-16 only
            // for the length of the call.
            set { Pdf2PdfSignatureSetImageFileNameW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Name property
        /// </summary>
        public String Name {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetNameW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetNameW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Issuer property
        /// </summary>
        public String Issuer {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetIssuerW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetIssuerW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.SerialNumber property
        /// </summary>
        public String SerialNumber {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetSerialNumberW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetSerialNumberW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.EmbedRevocationInfo property
        /// </summary>
        public Boolean EmbedRevocationInfo {
            // Reads and writes go through BOOL marshalling, so whatever nonzero value the library
            // returns comes back as plain true.
            get { return Pdf2PdfSignatureGetEmbedRevocationInfo(handle); }
            set { Pdf2PdfSignatureSetEmbedRevocationInfo(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Provider property
        /// </summary>
        public String Provider {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetProviderW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetProviderW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Store property
        /// </summary>
        public String Store {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetStoreW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetStoreW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.StoreLocation property
        /// </summary>
        public System.Int16 StoreLocation {
            // The native value is an Int32 but the property is Int16. In the default unchecked
            // context the getter keeps only the low 16 bits, so 65537 (0x10001) reads back as 1
            // and 40000 reads as -25536. The setter widens implicitly, so any Int16, including -1,
            // is passed unchanged.
            get { return (Int16)Pdf2PdfSignatureGetStoreLocation(handle); }
            set { Pdf2PdfSignatureSetStoreLocation(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.TimeStampURL property
        /// </summary>
        public String TimeStampURL {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetTimeStampURLW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetTimeStampURLW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.TimeStampCredentials property
        /// </summary>
        public String TimeStampCredentials {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetTimeStampCredentialsW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetTimeStampCredentialsW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Reason property
        /// </summary>
        public String Reason {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetReasonW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetReasonW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.ContactInfo property
        /// </summary>
        public String ContactInfo {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetContactInfoW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetContactInfoW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Location property
        /// </summary>
        public String Location {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetLocationW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetLocationW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.FontName1 property
        /// </summary>
        public String FontName1 {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetFontName1W(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetFontName1W(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.FontName2 property
        /// </summary>
        public String FontName2 {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetFontName2W(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetFontName2W(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.SetFont1Mem method
        /// </summary>
        /// <param name="font">Byte buffer with the font data</param>
        public void SetFont1Mem(Byte[] font) {
            // A null array throws NullReferenceException here, before anything is pinned. An empty
            // array gives a length of 0.
            UIntPtr length = new UIntPtr((UInt32)font.Length);
            // Pinning stops the garbage collector from moving the array while the native code
            // reads from its address.
            GCHandle fontHandle = GCHandle.Alloc(font, GCHandleType.Pinned);
            Pdf2PdfSignatureSetFont1Mem(handle, fontHandle.AddrOfPinnedObject(), length);
            // Released right after the call; from then on the array may move or be collected, so
            // the managed side guarantees the address only during the call.
            fontHandle.Free();
        }

        /// <summary>
        /// Pdf2PdfSignature.SetFont2Mem method
        /// </summary>
        /// <param name="font">Byte buffer with the font data</param>
        public void SetFont2Mem(Byte[] font) {
            // Same steps as SetFont1Mem, but the bytes go to the second font through
            // Pdf2PdfSignatureSetFont2Mem.
            UIntPtr length = new UIntPtr((UInt32)font.Length);
            GCHandle fontHandle = GCHandle.Alloc(font, GCHandleType.Pinned);
            Pdf2PdfSignatureSetFont2Mem(handle, fontHandle.AddrOfPinnedObject(), length);
            fontHandle.Free();
        }

        /// <summary>
        /// Pdf2PdfSignature.Text1 property
        /// </summary>
        public String Text1 {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetText1W(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetText1W(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.Text2 property
        /// </summary>
        public String Text2 {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetText2W(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetText2W(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.SubFilter property
        /// </summary>
        public String SubFilter {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetSubFilterW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            set { Pdf2PdfSignatureSetSubFilterW(handle, value); }
        }

        /// <summary>
        /// Pdf2PdfSignature.SignerFingerprint property
        /// </summary>
        public Byte[] SignerFingerprint {
            get {
                // There are two levels of indirection: the call returns a pointer to a
                // PDFByteArray record, and that record in turn points to the bytes.
                IntPtr ptr = Pdf2PdfSignatureGetSignerFingerprint(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                // PtrToStructure reads the record using the PDFByteArray type's layout; only its
                // data and size fields are used below.
                Talvodor.Pdf.PDFByteArray pdfByteArray = (Talvodor.Pdf.PDFByteArray)Marshal.PtrToStructure(ptr, typeof(Talvodor.Pdf.PDFByteArray));
                // A null data pointer and a zero size both give null, not an empty array, so
                // callers see the same value in either case.
                if (pdfByteArray.data == IntPtr.Zero || pdfByteArray.size == 0) {
                    return null;
                }
                byte[] buffer = new byte[pdfByteArray.size];
                // Copies size bytes into managed memory; a record with size 20 yields a new
                // 20-byte array that is independent of the native buffer.
                Marshal.Copy(pdfByteArray.data, buffer, 0, (int)pdfByteArray.size);
                return buffer;

            }
            set {
                // Pins the caller's array so its address stays fixed while the native setter reads
                // from it.
                GCHandle signerFingerprintBufferHandle = GCHandle.Alloc(value, GCHandleType.Pinned);
                // The byte count is widened to UInt64 and then to the pointer-sized UIntPtr; a
                // 32-byte fingerprint passes a size of 32.
                UIntPtr signerFingerprintSize = new UIntPtr((UInt64)value.Length);
                Pdf2PdfSignatureSetSignerFingerprint(handle, signerFingerprintBufferHandle.AddrOfPinnedObject(), signerFingerprintSize);
                // Unpinned as soon as the call returns, in the same way as the font methods.
                signerFingerprintBufferHandle.Free();
            }
        }

        /// <summary>
        /// Pdf2PdfSignature.SignerFingerprintStr property
        /// </summary>
        public String SignerFingerprintStr {
            get {
                IntPtr ptr = Pdf2PdfSignatureGetSignerFingerprintStrW(handle);
                if (ptr == IntPtr.Zero) {
                    return null;
                }
                return Marshal.PtrToStringUni(ptr);
            }
            // Assigning null passes a null pointer, as with the other string setters.
            set { Pdf2PdfSignatureSetSignerFingerprintStrW(handle, value); }
        }

    }
}
