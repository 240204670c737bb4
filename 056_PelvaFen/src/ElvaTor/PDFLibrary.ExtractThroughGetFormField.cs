/*
 * Exposes PDF operations on PDFLibrary as thin instance methods over a native function table,
 * covering page extraction, file lists, fonts, text fitting, annotations, actions, destinations,
 * embedded files, document details and form fields. Each method first checks functionTable, and if
 * it is null returns a neutral value (0, 0.0, "", an empty byte array or IntPtr.Zero) without
 * calling anything. Otherwise it passes the shared handle and its own arguments, in order, to one
 * table entry. String results go through ReadUnicodeString. Byte-array results make two calls, the
 * data call and then BVIcqlt6Kt on the same handle, and copy that many bytes into a managed array.
 */
using System;
using System.Runtime.InteropServices;
namespace ElvaTor
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// Returns raw bytes rather than text. The native call hands back an unmanaged pointer and
        /// the byte count is fetched separately, so the result is a new managed array sized by that
        /// count.
        /// </summary>
        public byte[] ExtractFilePageContentToString(string InputFileName, string Password, int Page)
        {
            // Each method in this block begins with this guard. A null function table gives a
            // zero-length array and handle is never touched, so an empty result can mean either no
            // table or no content.
            if (functionTable == null)
            {
                return new byte[0];
            }
            // The pointer comes from the call that does the work. The length is read from the same
            // handle immediately afterwards, so these two calls stay next to each other and in
            // this order.
            nint pointer = functionTable.f0QMF31uvq(handle, InputFileName, Password, Page);
            int length = functionTable.BVIcqlt6Kt(handle);
            // The array is sized exactly from the reported count. For example, a count of 1200
            // gives a 1200-element array and a count of 0 gives an empty one.
            byte[] result = new byte[length];
            // Marshal.Copy copies length bytes starting at pointer into result from index 0. The
            // returned array is managed memory, separate from the unmanaged block it was read
            // from.
            Marshal.Copy(pointer, result, 0, length);
            return result;
        }
        /// <summary>
        /// Takes a file name and password, forwarded as given together with Page and Options,
        /// rather than relying on a document already held by handle.
        /// </summary>
        public string ExtractFilePageText(string InputFileName, string Password, int Page, int Options)
        {
            if (functionTable == null)
            {
                return "";
            }
            // The table entry returns a pointer, and ReadUnicodeString turns it into the string
            // handed to the caller.
            return ReadUnicodeString(functionTable.IvbMhOkcga(handle, InputFileName, Password, Page, Options));
        }
        /// <summary>
        /// Takes the same arguments as ExtractFilePageText but returns the native integer result
        /// instead of text.
        /// </summary>
        public int ExtractFilePageTextBlocks(string InputFileName, string Password, int Page, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.EFBMiCf1oI(handle, InputFileName, Password, Page, Options);
        }
        /// <summary>
        /// Passes the input file, its password, the output file and the range list text straight
        /// through. The integer returned is whatever the native entry reports.
        /// </summary>
        public int ExtractFilePages(string InputFileName, string Password, string OutputFileName, string RangeList)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NorvaTecMQL4YOZ(handle, InputFileName, Password, OutputFileName, RangeList);
        }
        /// <summary>
        /// Extended form of ExtractFilePages: the same arguments plus Options, sent to a different
        /// table entry.
        /// </summary>
        public int ExtractFilePagesEx(string InputFileName, string Password, string OutputFileName, string RangeList, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.mSjM6FBAMR(handle, InputFileName, Password, OutputFileName, RangeList, Options);
        }
        /// <summary>
        /// Unlike the File variants, this method and the next two take no file name, so they act
        /// only through whatever state handle carries.
        /// </summary>
        public int ExtractPageRanges(string RangeList)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.diLMelsaRixCail(handle, RangeList);
        }
        public int ExtractPageTextBlocks(int ExtractOptions)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.TDmMPxPL2Z(handle, ExtractOptions);
        }
        /// <summary>
        /// StartPage and PageCount are forwarded as given. No range check is made at this level.
        /// </summary>
        public int ExtractPages(int StartPage, int PageCount)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ff1Mp3oApB(handle, StartPage, PageCount);
        }
        /// <summary>
        /// Returns the native count for ListName as an int. FileListItem takes the same ListName
        /// plus an Index and returns text through ReadUnicodeString.
        /// </summary>
        public int FileListCount(string ListName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Iv2Mbar0Pk(handle, ListName);
        }
        public string FileListItem(string ListName, int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.onpMNXXLsZ(handle, ListName, Index));
        }
        /// <summary>
        /// FindFonts and FindImages take only the handle and return the native integer. Nothing is
        /// stored in this class as a result.
        /// </summary>
        public int FindFonts()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PqaMmv9rPj(handle);
        }
        /// <summary>
        /// Looks up a form field by its Title text and returns the native integer. A missing
        /// function table gives 0.
        /// </summary>
        public int FindFormFieldByTitle(string Title)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.JunMDGXQIJ(handle, Title);
        }
        public int FindImages()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.dKyMyhcuVO(handle);
        }
        /// <summary>
        /// All seven arguments (box position and size, the two alignments and the rotation) are
        /// forwarded in declaration order. No clamping or unit conversion happens here.
        /// </summary>
        public int FitImage(double Left, double Top, double Width, double Height, int HAlign, int VAlign, int Rotate)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.aR3M4rSYZ7(handle, Left, Top, Width, Height, HAlign, VAlign, Rotate);
        }
        /// <summary>
        /// Same as FitTextBox except for Angle, which is placed between Height and Text in the
        /// forwarded argument list.
        /// </summary>
        public int FitRotatedTextBox(double Left, double Top, double Width, double Height, double Angle, string Text, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.caMMB6BhC0(handle, Left, Top, Width, Height, Angle, Text, Options);
        }
        public int FitTextBox(double Left, double Top, double Width, double Height, string Text, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.KDGMnnm7Bo(handle, Left, Top, Width, Height, Text, Options);
        }
        /// <summary>
        /// FlattenAnnot and FlattenFormField both address their target by Index. Only the
        /// annotation version also forwards an Options value.
        /// </summary>
        public int FlattenAnnot(int Index, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.pvrMEqr5YW(handle, Index, Options);
        }
        public int FlattenFormField(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.iVxMAV8p7n(handle, Index);
        }
        /// <summary>
        /// These font accessors take nothing beyond the handle, so which font they describe depends
        /// on native state, not on an argument here. The string ones go through ReadUnicodeString
        /// and the rest return the raw int.
        /// </summary>
        public int FontCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.g1aMl4QGpT(handle);
        }
        public string FontFamily()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.aaLMRlLg41(handle));
        }
        public int FontHasKerning()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.oEFMqf4ruw(handle);
        }
        public string FontName()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.iLqMHtyaWd(handle));
        }
        public string FontReference()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.rWAMZ7cBJI(handle));
        }
        public int FontSize()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.dpeMxCOLyn(handle);
        }
        public int FontType()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UrvMdwqEpk(handle);
        }
        /// <summary>
        /// Takes only the handle. The form-field methods after it take an Index and differ in which
        /// table entry they call and whether the result becomes a string.
        /// </summary>
        public int FormFieldCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.HJPMobfThB(handle);
        }
        public int FormFieldHasParent(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.W8KM03lwMA(handle, Index);
        }
        /// <summary>
        /// Describes the action with ActionType text plus the script text. Both go to the native
        /// entry unchanged, along with the field Index.
        /// </summary>
        public int FormFieldJavaScriptAction(int Index, string ActionType, string JavaScript)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.pbUMUEYTmg(handle, Index, ActionType, JavaScript);
        }
        /// <summary>
        /// Mirrors FormFieldJavaScriptAction but sends a Link string to its own table entry instead
        /// of script text.
        /// </summary>
        public int FormFieldWebLinkAction(int Index, string ActionType, string Link)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ynUM2qF8He(handle, Index, ActionType, Link);
        }
        /// <summary>
        /// Action lookups take an ActionID instead of an Index, and the ID is forwarded exactly as
        /// the caller supplied it.
        /// </summary>
        public int GetActionDest(int ActionID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.L4RMSyl3jL(handle, ActionID);
        }
        public string GetActionType(int ActionID)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.MwEMW4PqK4(handle, ActionID));
        }
        public string GetActionURL(int ActionID)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.mCZMrIyqYt(handle, ActionID));
        }
        public string GetAnalysisInfo(int AnalysisID, int AnalysisItem)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.VI7Mf8viL7(handle, AnalysisID, AnalysisItem));
        }
        public int GetAnnotActionID(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.i2BMKKNwsQ(handle, Index);
        }
        /// <summary>
        /// Annotation properties come in int, double and string forms for the same (Index, Tag)
        /// pair, each from its own table entry. The caller picks the form by the expected type, and
        /// each guard value matches that type (0.0 here).
        /// </summary>
        public double GetAnnotDblProperty(int Index, int Tag)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.z4kMIHUfAw(handle, Index, Tag);
        }
        public int GetAnnotDest(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Ym6MtKcNuE(handle, Index);
        }
        public string GetAnnotEmbeddedFileName(int Index, int Options)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.IaGM8cocRW(handle, Index, Options));
        }
        public int GetAnnotEmbeddedFileToFile(int Index, int Options, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Ek4M5XcID0(handle, Index, Options, FileName);
        }
        /// <summary>
        /// Uses the same two-step copy as ExtractFilePageContentToString: fetch the pointer for
        /// annotation Index with Options, then read the byte count from the handle.
        /// </summary>
        public byte[] GetAnnotEmbeddedFileToString(int Index, int Options)
        {
            if (functionTable == null)
            {
                return new byte[0];
            }
            nint pointer = functionTable.uucMs1iaTE(handle, Index, Options);
            // Called directly after uucMs1iaTE, so no other table call on this handle runs between
            // fetching the pointer and fetching its count.
            int length = functionTable.BVIcqlt6Kt(handle);
            byte[] result = new byte[length];
            Marshal.Copy(pointer, result, 0, length);
            return result;
        }
        public int GetAnnotIntProperty(int Index, int Tag)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.dVoMgbQBa7(handle, Index, Tag);
        }
        public int GetAnnotQuadCount(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Vg9MGdYvJp(handle, Index);
        }
        /// <summary>
        /// Each result is one double, selected by annotation Index, QuadNumber and PointNumber
        /// together.
        /// </summary>
        public double GetAnnotQuadPoints(int Index, int QuadNumber, int PointNumber)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.qTgMkKDNmp(handle, Index, QuadNumber, PointNumber);
        }
        public int GetAnnotSoundToFile(int Index, int Options, string SoundFileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Gv5M9l7u9k(handle, Index, Options, SoundFileName);
        }
        /// <summary>
        /// Returns the sound data as bytes through the pointer-then-length sequence.
        /// GetAnnotSoundToFile instead passes a file name and returns only the native integer.
        /// </summary>
        public byte[] GetAnnotSoundToString(int Index, int Options)
        {
            if (functionTable == null)
            {
                return new byte[0];
            }
            nint pointer = functionTable.tC0MTojv7x(handle, Index, Options);
            // Same ordering as the other byte-returning methods: the count is taken from the
            // handle immediately after tC0MTojv7x returns its pointer.
            int length = functionTable.BVIcqlt6Kt(handle);
            byte[] result = new byte[length];
            Marshal.Copy(pointer, result, 0, length);
            return result;
        }
        public string GetAnnotStrProperty(int Index, int Tag)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.b5lMCmTmIE(handle, Index, Tag));
        }
        /// <summary>
        /// Forwards NominalWidth, Text and the Barcode selector, and returns the double result
        /// unchanged.
        /// </summary>
        public double GetBarcodeWidth(double NominalWidth, string Text, int Barcode)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.mZvMXEPl8J(handle, NominalWidth, Text, Barcode);
        }
        public string GetBaseURL()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.l4gM7qm5Bk(handle));
        }
        /// <summary>
        /// GetCSDictEPSG, GetCSDictType and GetCSDictWKT share a CSDictID. The first two return
        /// integers and GetCSDictWKT returns text through ReadUnicodeString.
        /// </summary>
        public int GetCSDictEPSG(int CSDictID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.YZ6MOjRRt6(handle, CSDictID);
        }
        public int GetCSDictType(int CSDictID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UpDMJNA6Sn(handle, CSDictID);
        }
        public string GetCSDictWKT(int CSDictID)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.zPHMaD72jb(handle, CSDictID));
        }
        /// <summary>
        /// Returns a pointer-sized value from the native side. With no function table it returns
        /// IntPtr.Zero, which is the same value as nint 0.
        /// </summary>
        public nint GetCanvasDC(int CanvasWidth, int CanvasHeight)
        {
            if (functionTable == null)
            {
                return System.IntPtr.Zero;
            }
            return functionTable.FNCMYGwpIT(handle, CanvasWidth, CanvasHeight);
        }
        public string GetCatalogInformation(string Key)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.SWAMuvbTYi(handle, Key));
        }
        /// <summary>
        /// Takes only the handle, so the stream copied is whichever one the native state currently
        /// gives. The copy follows the same pointer, then length, then Marshal.Copy order.
        /// </summary>
        public byte[] GetContentStreamToString()
        {
            if (functionTable == null)
            {
                return new byte[0];
            }
            nint pointer = functionTable.McpML0Cdeg(handle);
            int length = functionTable.BVIcqlt6Kt(handle);
            byte[] result = new byte[length];
            Marshal.Copy(pointer, result, 0, length);
            return result;
        }
        public string GetCustomInformation(string Key)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.r4VM3AJLOM(handle, Key));
        }
        /// <summary>
        /// Location is an int forwarded as given. The keys come back as one string from
        /// ReadUnicodeString.
        /// </summary>
        public string GetCustomKeys(int Location)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.QvDMVxkgvA(handle, Location));
        }
        public string GetDefaultPrinterName()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.BWvMwNAuqw(handle));
        }
        public string GetDestName(int DestID)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.NYNMznlrQo(handle, DestID));
        }
        /// <summary>
        /// Destination data is queried by DestID. GetDestValue adds a ValueKey and returns a
        /// double, or 0.0 when no table is loaded.
        /// </summary>
        public int GetDestPage(int DestID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ObTFjPng0K(handle, DestID);
        }
        public int GetDestType(int DestID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ndJFcnxYi1(handle, DestID);
        }
        public double GetDestValue(int DestID, int ValueKey)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.jBUFv0dfdI(handle, DestID, ValueKey);
        }
        public string GetDocJavaScript(string ActionType)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.fRHF1OuZDR(handle, ActionType));
        }
        public string GetDocumentFileName()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.nJvFMX2sOa(handle));
        }
        public int GetDocumentFileSize()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.zjSFFLbqKr(handle);
        }
        /// <summary>
        /// Maps an Index to an integer from the native side, unlike the neighbouring accessors,
        /// which take no argument.
        /// </summary>
        public int GetDocumentID(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GVUFhaqSEL(handle, Index);
        }
        public string GetDocumentIdentifier(int Part, int Options)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.cVlFiECQq4(handle, Part, Options));
        }
        public string GetDocumentMetadata()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.OamFQUEIMi(handle));
        }
        public int GetDocumentRepaired()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Yb4F6GYDoO(handle);
        }
        public string GetDocumentResourceList()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.Hj5FeQPV8X(handle));
        }
        /// <summary>
        /// Writes embedded file content to FileName and returns only an integer. The next method
        /// returns the same content as bytes instead.
        /// </summary>
        public int GetEmbeddedFileContentToFile(int Index, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.q0RFPiAfpp(handle, Index, FileName);
        }
        public byte[] GetEmbeddedFileContentToString(int Index)
        {
            if (functionTable == null)
            {
                return new byte[0];
            }
            nint pointer = functionTable.yUwFppw4oC(handle, Index);
            // The count for this pointer is read from the handle straight after yUwFppw4oC,
            // matching the other byte-returning methods.
            int length = functionTable.BVIcqlt6Kt(handle);
            byte[] result = new byte[length];
            Marshal.Copy(pointer, result, 0, length);
            return result;
        }
        public int GetEmbeddedFileID(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.agaFbUArgI(handle, Index);
        }
        public int GetEmbeddedFileIntProperty(int Index, int Tag)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.HNDFN6dpBF(handle, Index, Tag);
        }
        public string GetEmbeddedFileStrProperty(int Index, int Tag)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.k96FmNka62(handle, Index, Tag));
        }
        public string GetEncryptionFingerprint()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.KrYFD0RI3V(handle));
        }
        /// <summary>
        /// Like the ExtractFile methods, names the input file and its password explicitly, and
        /// returns the metadata as a string.
        /// </summary>
        public string GetFileMetadata(string InputFileName, string Password)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.hUkFyAx8vw(handle, InputFileName, Password));
        }
        /// <summary>
        /// For outline navigation, GetFirstOutline takes only the handle and GetFirstChildOutline
        /// takes an OutlineID. Both return the native integer.
        /// </summary>
        public int GetFirstChildOutline(int OutlineID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.fFBF4doCWh(handle, OutlineID);
        }
        public int GetFirstOutline()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PV9FBtdGK0(handle);
        }
        public int GetFontEncoding()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GElFnO49U4(handle);
        }
        public int GetFontFlags(int FontFlagItemID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.KLIFE1Vii2(handle, FontFlagItemID);
        }
        public int GetFontID(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.OStFARQPD9(handle, Index);
        }
        public int GetFontIsEmbedded()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.aowFlOxf2r(handle);
        }
        public int GetFontIsSubsetted()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.hd3FR5dqXm(handle);
        }
        public int GetFontMetrics(int MetricType)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.T85FqYENys(handle, MetricType);
        }
        public int GetFontObjectNumber()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RQdFHPEMP5(handle);
        }
        /// <summary>
        /// The TriggerEvent text selects which action of form field Index is looked up. The integer
        /// result is returned as is.
        /// </summary>
        public int GetFormFieldActionID(int Index, string TriggerEvent)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PIaFZbGfeZ(handle, Index, TriggerEvent);
        }
        public int GetFormFieldAlignment(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.CueFxYg9TV(handle, Index);
        }
        public int GetFormFieldAnnotFlags(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.rR2Fd1oAB6(handle, Index);
        }
        /// <summary>
        /// Color components are fetched one at a time as doubles, chosen by ColorComponent. The
        /// matching ColorType method returns the native type integer for the same field.
        /// </summary>
        public double GetFormFieldBackgroundColor(int Index, int ColorComponent)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.uXvFolVqKU(handle, Index, ColorComponent);
        }
        public int GetFormFieldBackgroundColorType(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SX5F0hKRoo(handle, Index);
        }
        public double GetFormFieldBorderColor(int Index, int ColorComponent)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.ggiFUDqA9p(handle, Index, ColorComponent);
        }
        public int GetFormFieldBorderColorType(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.xiwF2Kr7Lq(handle, Index);
        }
        public double GetFormFieldBorderProperty(int Index, int PropKey)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.l8vFSR2Joy(handle, Index, PropKey);
        }
        public int GetFormFieldBorderStyle(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.iQsFWg44lN(handle, Index);
        }
        /// <summary>
        /// Edge selects one side of the field's bounds, and each call returns a single double.
        /// </summary>
        public double GetFormFieldBound(int Index, int Edge)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.nVuFrMGQ2U(handle, Index, Edge);
        }
        public string GetFormFieldCaption(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.HHvFfmjUdY(handle, Index));
        }
        public int GetFormFieldCheckStyle(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.gItFKE6IGX(handle, Index);
        }
        public string GetFormFieldChildTitle(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.RX2FIQ4xhi(handle, Index));
        }
        public int GetFormFieldChoiceType(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.W1DFtXVgkA(handle, Index);
        }
        public double GetFormFieldColor(int Index, int ColorComponent)
        {
            if (functionTable == null)
            {
                return 0.0;
            }
            return functionTable.Sk3F8Puwbt(handle, Index, ColorComponent);
        }
        public int GetFormFieldComb(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.qWgF5lC8g8(handle, Index);
        }
        public string GetFormFieldDefaultValue(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.kdeFsDba5Z(handle, Index));
        }
        public string GetFormFieldDescription(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.PH2FgoSxWS(handle, Index));
        }
        public int GetFormFieldFlags(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.e4DFGPS0S4(handle, Index);
        }
        public string GetFormFieldFontName(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.votFkAY8ey(handle, Index));
        }
        public string GetFormFieldJavaScript(int Index, string ActionType)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.bdEF9rxZ45(handle, Index, ActionType));
        }
        public int GetFormFieldKidCount(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.X4TFTEjD5k(handle, Index);
        }
        /// <summary>
        /// Takes both Index and SubIndex, like the GetFormFieldSub name methods below, and returns
        /// the native integer.
        /// </summary>
        public int GetFormFieldKidTempIndex(int Index, int SubIndex)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.YiKFCGV1hI(handle, Index, SubIndex);
        }
        public int GetFormFieldMaxLen(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ngKFXJXoAF(handle, Index);
        }
        public int GetFormFieldNoExport(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.k0NF7fQ91v(handle, Index);
        }
        public int GetFormFieldPage(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.VHdFOMBZmK(handle, Index);
        }
        public int GetFormFieldPrintable(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.gdeFJOy4qm(handle, Index);
        }
        public int GetFormFieldReadOnly(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.bWEFasVc6I(handle, Index);
        }
        public int GetFormFieldRequired(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.gYoFYniDsE(handle, Index);
        }
        public string GetFormFieldRichTextString(int Index, string Key)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.NOrFua6OhQ(handle, Index, Key));
        }
        public int GetFormFieldRotation(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.unfFLSXuT9(handle, Index);
        }
        /// <summary>
        /// GetFormFieldSubCount returns an int for Index. GetFormFieldSubDisplayName and
        /// GetFormFieldSubName take the same Index plus a SubIndex and return strings.
        /// </summary>
        public int GetFormFieldSubCount(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.L0bF3grwkQ(handle, Index);
        }
        public string GetFormFieldSubDisplayName(int Index, int SubIndex)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.LwqFVTxdEU(handle, Index, SubIndex));
        }
        public string GetFormFieldSubName(int Index, int SubIndex)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.vDPFw4sm6I(handle, Index, SubIndex));
        }
        public string GetFormFieldSubmitActionString(int Index, string ActionType)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.PSVFzS4eIE(handle, Index, ActionType));
        }
        public int GetFormFieldTabOrder(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.wILhjwml9V(handle, Index);
        }
        /// <summary>
        /// Extended tab-order lookup: the same Index plus Options, sent to a different table entry
        /// than GetFormFieldTabOrder.
        /// </summary>
        public int GetFormFieldTabOrderEx(int Index, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.H5nhc6pI2O(handle, Index, Options);
        }
    }
}
