/*
 * Wraps a dynamically loaded native library behind managed methods. The constructor builds a
 * function table from a DLL file name and obtains an integer handle from it. Every public method
 * then forwards its arguments, in the same order and with that handle prepended, to one table
 * entry. The table reference doubles as the loaded flag: when the load check fails or
 * ReleaseLibrary runs it becomes null, and each wrapper returns a default (0, 0.0, an empty string
 * or an empty byte array) without touching native code. Methods that yield text or bytes get a raw
 * pointer, then ask the same handle for the result length before copying memory into a managed
 * array.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ElvaTor
{
public partial class PDFLibrary
{
  /// <summary>
  /// Null means no usable native library. The constructor sets it to null when loading fails and
  /// ReleaseLibrary sets it to null afterwards. Every public method tests it first, so calls made
  /// after release are harmless and only return defaults.
  /// </summary>
  private NativeMethods.DllLoader functionTable;
  /// <summary>
  /// Obtained once in the constructor and passed as the first argument of every native call. It is
  /// only assigned when loading succeeds, so it stays 0 while the table is null, but no method
  /// reads it in that state.
  /// </summary>
  private int handle;
  /// <summary>
  /// Turns a pointer returned by a native call into a managed string by treating the memory as
  /// UTF-16 little-endian. The character count is not passed in; it comes from a separate query on
  /// the handle, so callers must invoke this immediately after the native call that produced the
  /// pointer.
  /// </summary>
  private string ReadUnicodeString(IntPtr pointer)
  {
    int length;
    // The native side reports a length in characters, not bytes, based on the handle's most recent
    // string result.
    length = functionTable.ATlNmBWlVd(handle);
    byte[] buffer;
    // Each UTF-16 code unit takes two bytes. For example, a reported length of 5 gives a 10-byte
    // buffer that decodes back to 5 chars. A length of 0 gives an empty array and an empty string,
    // and no bytes are read from the pointer.
    buffer = new byte[length * 2];
    Marshal.Copy(pointer, buffer, 0, length * 2);
    // Decoding uses exactly the copied byte count, so no terminator is needed in the native
    // memory.
    return Encoding.Unicode.GetString(buffer);
  }
  /// <summary>
  /// The library is considered loaded only if the table's checked pointer field is non-zero. Only
  /// in that case is a handle created and initialised. Otherwise the table is dropped so every
  /// wrapper short-circuits.
  /// </summary>
  public PDFLibrary(string dllFileName)
  {
    functionTable = new NativeMethods.DllLoader(dllFileName);
    // A zero pointer here means the load did not produce the required entry point, and calling
    // through the table would be invalid.
    if (functionTable.d1mtiPpMs != IntPtr.Zero)
    {
      // The returned integer identifies the native instance for all later calls on this object.
      handle = functionTable.tmhvjlNlTI();
      // Called once, right after the handle is obtained and before any public method can run, so
      // it sees the fresh handle.
      functionTable.Ok8WfAjt7(handle);
    }
    else
    {
      // Dropping the table is what LibraryLoaded and every wrapper's null check rely on to report
      // failure.
      functionTable = null;
    }
  }
  /// <summary>
  /// Returns false both when the constructor failed and after ReleaseLibrary has run.
  /// </summary>
  public bool LibraryLoaded()
  {
    return (functionTable != null);
  }
  /// <summary>
  /// Calls the table's release entry once and then clears the table. A second call, or a call on an
  /// object that never loaded, returns immediately because of the null check.
  /// </summary>
  public void ReleaseLibrary()
  {
    if (functionTable == null) return;
    functionTable.WHLrTHU6t();
    // Clearing after the release call stops any later wrapper from reaching the released native
    // code. They return their defaults instead.
    functionTable = null;
  }
  /// <summary>
  /// Like every int-returning wrapper here, this yields 0 when the library is not loaded. Callers
  /// cannot tell that apart from a native result of 0 without checking LibraryLoaded.
  /// </summary>
  public int AddArcToPath(double CenterX, double CenterY, double TotalAngle)
  {
    if (functionTable == null) return (0);
    return functionTable.oTi5HVMTR(handle, CenterX, CenterY, TotalAngle);
  }
  public int AddBoxToPath(double Left, double Top, double Width, double Height)
  {
    if (functionTable == null) return (0);
    return functionTable.INHsFXV8R(handle, Left, Top, Width, Height);
  }
  public int AddCJKFont(int CJKFontID)
  {
    if (functionTable == null) return (0);
    return functionTable.Ww7gWT78d(handle, CJKFontID);
  }
  public int AddCurveToPath(double CtAX, double CtAY, double CtBX, double CtBY, double EndX, double EndY)
  {
    if (functionTable == null) return (0);
    return functionTable.Ka1Ghp3Gp(handle, CtAX, CtAY, CtBX, CtBY, EndX, EndY);
  }
  public int AddEmbeddedFile(string FileName, string MIMEType)
  {
    if (functionTable == null) return (0);
    return functionTable.B2tk5GeWB(handle, FileName, MIMEType);
  }
  public int AddFileAttachment(string Title, int EmbeddedFileID)
  {
    if (functionTable == null) return (0);
    return functionTable.G4v9Hvp4W(handle, Title, EmbeddedFileID);
  }
  public int AddFormFieldChoiceSub(int Index, string SubName, string DisplayName)
  {
    if (functionTable == null) return (0);
    return functionTable.eaXTIkEMa(handle, Index, SubName, DisplayName);
  }
  public int AddFormFieldSub(int Index, string SubName)
  {
    if (functionTable == null) return (0);
    return functionTable.XppC4Y4vZ(handle, Index, SubName);
  }
  public int AddFormFont(int FontID)
  {
    if (functionTable == null) return (0);
    return functionTable.IGVXPUf4s(handle, FontID);
  }
  public int AddFreeTextAnnotation(double Left, double Top, double Width, double Height, string Text, int Angle, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.qB87v6t6S(handle, Left, Top, Width, Height, Text, Angle, Options);
  }
  public int AddGlobalJavaScript(string PackageName, string JavaScript)
  {
    if (functionTable == null) return (0);
    return functionTable.PDlO2WexS(handle, PackageName, JavaScript);
  }
  public int AddImageFromFile(string FileName, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.vKfJLVuK0(handle, FileName, Options);
  }
  public int AddImageFromFileOffset(string FileName, int Offset, int DataLength, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.fAfa6LQqr(handle, FileName, Offset, DataLength, Options);
  }
  /// <summary>
  /// Copies a managed byte array into a buffer obtained from the native side, hands that buffer to
  /// the image call, and then releases it. The steps run in a fixed order: allocate, copy, use,
  /// release native buffer, unpin.
  /// </summary>
  public int AddImageFromString(Byte[] Source, int Options)
  {
    if (functionTable == null) return (0);
    GCHandle pinned;
    // Pinning stops the garbage collector from moving the array while its raw address is used as
    // the copy source.
    pinned = GCHandle.Alloc(Source, GCHandleType.Pinned);
    IntPtr buffer;
    // The native buffer is sized to the whole array. For example, a 1024-byte source requests 1024
    // bytes.
    buffer = functionTable.LUrczqbmFA(handle, Source.Length);
    // Copies Source.Length bytes from the pinned array's address into the native buffer, so the
    // buffer must be at least that large, which the allocation above ensures.
    functionTable.mSDcDRMp4K(handle, buffer, pinned.AddrOfPinnedObject(), Source.Length);
    int result;
    // The image call reads from the native buffer, not from the managed array. Its return value is
    // kept to be returned after cleanup.
    result = functionTable.ykXYJ7VTm(handle, buffer, Options);
    // The native buffer is released before returning, so the result must not depend on the buffer
    // staying alive after this point.
    functionTable.DGR6xa7lwN(handle, buffer);
    // Unpinning lets the collector move or free the array again. It happens only after the last
    // native use of its address.
    pinned.Free();
    return result;
  }
  public int AddLGIDictToPage(string DictContent)
  {
    if (functionTable == null) return (0);
    return functionTable.dnsu1eJmu(handle, DictContent);
  }
  public int AddLineToPath(double EndX, double EndY)
  {
    if (functionTable == null) return (0);
    return functionTable.INpLXl5Fs(handle, EndX, EndY);
  }
  public int AddLinkToDestination(double Left, double Top, double Width, double Height, int DestID, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.dd83swE42(handle, Left, Top, Width, Height, DestID, Options);
  }
  /// <summary>
  /// All ten arguments, including the parameter spelled Transpareny, are forwarded unchanged after
  /// the handle. Renaming parameters here does not affect the native call, but reordering them
  /// would.
  /// </summary>
  public int AddLinkToEmbeddedFile(double Left, double Top, double Width, double Height, int EmbeddedFileID, string Title, string Contents, int IconType, int Transpareny)
  {
    if (functionTable == null) return (0);
    return functionTable.OoWVKi7iR(handle, Left, Top, Width, Height, EmbeddedFileID, Title, Contents, IconType, Transpareny);
  }
  public int AddLinkToFile(double Left, double Top, double Width, double Height, string FileName, int Page, double Position, int NewWindow, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.bSFwZrJcX(handle, Left, Top, Width, Height, FileName, Page, Position, NewWindow, Options);
  }
  public int AddLinkToFileDest(double Left, double Top, double Width, double Height, string FileName, string NamedDest, double Position, int NewWindow, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.Km1zXbPDd(handle, Left, Top, Width, Height, FileName, NamedDest, Position, NewWindow, Options);
  }
  /// <summary>
  /// Fourteen arguments are forwarded positionally. The order of the four trailing destination
  /// coordinates must match the native entry exactly, since mismatched doubles still compile.
  /// </summary>
  public int AddLinkToFileEx(double Left, double Top, double Width, double Height, string FileName, int DestPage, int NewWindow, int Options, int Zoom, int DestType, double DestLeft, double DestTop, double DestRight, double DestBottom)
  {
    if (functionTable == null) return (0);
    return functionTable.sIhcjXqdZC(handle, Left, Top, Width, Height, FileName, DestPage, NewWindow, Options, Zoom, DestType, DestLeft, DestTop, DestRight, DestBottom);
  }
  public int AddLinkToJavaScript(double Left, double Top, double Width, double Height, string JavaScript, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.bKScciAEou(handle, Left, Top, Width, Height, JavaScript, Options);
  }
  public int AddLinkToLocalFile(double Left, double Top, double Width, double Height, string FileName, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.XXFcvWtE5c(handle, Left, Top, Width, Height, FileName, Options);
  }
  public int AddLinkToPage(double Left, double Top, double Width, double Height, int Page, double Position, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.t95c15KZkm(handle, Left, Top, Width, Height, Page, Position, Options);
  }
  public int AddLinkToWeb(double Left, double Top, double Width, double Height, string Link, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.rxAcMsTtlO(handle, Left, Top, Width, Height, Link, Options);
  }
  public int AddNoteAnnotation(double Left, double Top, int AnnotType, double PopupLeft, double PopupTop, double PopupWidth, double PopupHeight, string Title, string Contents, double Red, double Green, double Blue, int Open)
  {
    if (functionTable == null) return (0);
    return functionTable.Yb2cF4Ix9K(handle, Left, Top, AnnotType, PopupLeft, PopupTop, PopupWidth, PopupHeight, Title, Contents, Red, Green, Blue, Open);
  }
  public int AddOpenTypeFontFromFile(string FileName, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.Cq9chPis52(handle, FileName, Options);
  }
  public int AddPageLabels(int Start, int Style, int Offset, string Prefix)
  {
    if (functionTable == null) return (0);
    return functionTable.Glucim9Ede(handle, Start, Style, Offset, Prefix);
  }
  public int AddSVGAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.MgZcQWmMB7(handle, Left, Top, Width, Height, FileName, Options);
  }
  public int AddSWFAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, string Title, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.fPZc6rFY62(handle, Left, Top, Width, Height, FileName, Title, Options);
  }
  public int AddSeparationColor(string ColorName, double C, double M, double Y, double K, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.YlAcet1b5U(handle, ColorName, C, M, Y, K, Options);
  }
  public int AddStampAnnotation(double Left, double Top, double Width, double Height, int StampType, string Title, string Contents, double Red, double Green, double Blue, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.r89cPicjZC(handle, Left, Top, Width, Height, StampType, Title, Contents, Red, Green, Blue, Options);
  }
  public int AddStampAnnotationFromImage(double Left, double Top, double Width, double Height, string FileName, string Title, string Contents, double Red, double Green, double Blue, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.uQQcp0YiaI(handle, Left, Top, Width, Height, FileName, Title, Contents, Red, Green, Blue, Options);
  }
  public int AddStandardFont(int StandardFontID)
  {
    if (functionTable == null) return (0);
    return functionTable.Sk6cbLPbfU(handle, StandardFontID);
  }
  public int AddSubsettedFont(string FontName, int CharsetIndex, string SubsetChars)
  {
    if (functionTable == null) return (0);
    return functionTable.X4acNYDayY(handle, FontName, CharsetIndex, SubsetChars);
  }
  public int AddTextMarkupAnnotation(int MarkupType, double Left, double Top, double Width, double Height)
  {
    if (functionTable == null) return (0);
    return functionTable.HaQcmhXP6G(handle, MarkupType, Left, Top, Width, Height);
  }
  public int AddToFileList(string ListName, string FileName)
  {
    if (functionTable == null) return (0);
    return functionTable.FsNcyLmYmu(handle, ListName, FileName);
  }
  public int AddTrueTypeFont(string FontName, int Embed)
  {
    if (functionTable == null) return (0);
    return functionTable.d4Pc4i4Mmj(handle, FontName, Embed);
  }
  public int AddTrueTypeFontFromFile(string FileName)
  {
    if (functionTable == null) return (0);
    return functionTable.PxfcBQMwm0(handle, FileName);
  }
  public int AddTrueTypeSubsettedFont(string FontName, string SubsetChars, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.QU8cnMQYqM(handle, FontName, SubsetChars, Options);
  }
  public int AddType1Font(string FileName)
  {
    if (functionTable == null) return (0);
    return functionTable.EGUcEeMnCo(handle, FileName);
  }
  public int AddU3DAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.qbKcAjExPr(handle, Left, Top, Width, Height, FileName, Options);
  }
  public int AnalyseFile(string InputFileName, string Password)
  {
    if (functionTable == null) return (0);
    return functionTable.xowclX0mTk(handle, InputFileName, Password);
  }
  public int AnnotationCount()
  {
    if (functionTable == null) return (0);
    return functionTable.bEqcRHnj4I(handle);
  }
  /// <summary>
  /// The same native entry is used by DAGetImageDataToString and DAGetObjectToString to size their
  /// byte copies. Calling this reports the length of the handle's most recent byte result.
  /// </summary>
  public int AnsiStringResultLength()
  {
    if (functionTable == null) return (0);
    return functionTable.BVIcqlt6Kt(handle);
  }
  public int AppendSpace(double RelativeSpace)
  {
    if (functionTable == null) return (0);
    return functionTable.nWEcH7rOjs(handle, RelativeSpace);
  }
  public int AppendTableColumns(int TableID, int NewColumnCount)
  {
    if (functionTable == null) return (0);
    return functionTable.aMecZ0L8JO(handle, TableID, NewColumnCount);
  }
  public int AppendTableRows(int TableID, int NewRowCount)
  {
    if (functionTable == null) return (0);
    return functionTable.ctgcxNpKna(handle, TableID, NewRowCount);
  }
  public int AppendText(string Text)
  {
    if (functionTable == null) return (0);
    return functionTable.nU4cddbWh2(handle, Text);
  }
  public int AppendToFile(string FileName)
  {
    if (functionTable == null) return (0);
    return functionTable.DY1copjon6(handle, FileName);
  }
  public int ApplyStyle(string StyleName)
  {
    if (functionTable == null) return (0);
    return functionTable.IJOc0eNrRR(handle, StyleName);
  }
  public int AttachAnnotToForm(int Index)
  {
    if (functionTable == null) return (0);
    return functionTable.xCjcUTDppx(handle, Index);
  }
  public int BalanceContentStream()
  {
    if (functionTable == null) return (0);
    return functionTable.JmNc2tyv9T(handle);
  }
  public int BalancePageTree(int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.GPNcS0kZLf(handle, Options);
  }
  public int BeginPageUpdate()
  {
    if (functionTable == null) return (0);
    return functionTable.hlEcWfeXSm(handle);
  }
  public int CapturePage(int Page)
  {
    if (functionTable == null) return (0);
    return functionTable.H34crXCo0O(handle, Page);
  }
  public int CapturePageEx(int Page, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.D9TcfcnWxr(handle, Page, Options);
  }
  public int CharWidth(int CharCode)
  {
    if (functionTable == null) return (0);
    return functionTable.UAWcK4yWtn(handle, CharCode);
  }
  public int CheckFileCompliance(string InputFileName, string Password, int ComplianceTest, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.RHccI71YDD(handle, InputFileName, Password, ComplianceTest, Options);
  }
  public int CheckObjects()
  {
    if (functionTable == null) return (0);
    return functionTable.eZQct2vtue(handle);
  }
  public int CheckPageAnnots()
  {
    if (functionTable == null) return (0);
    return functionTable.GdLc8h6CoE(handle);
  }
  public int CheckPassword(string Password)
  {
    if (functionTable == null) return (0);
    return functionTable.LGic5c3k8l(handle, Password);
  }
  public int ClearFileList(string ListName)
  {
    if (functionTable == null) return (0);
    return functionTable.EpGcsPbg6N(handle, ListName);
  }
  public int ClearImage(int ImageID)
  {
    if (functionTable == null) return (0);
    return functionTable.NuJcgx4Rqc(handle, ImageID);
  }
  public int ClearPageLabels()
  {
    if (functionTable == null) return (0);
    return functionTable.rl2cGmimFn(handle);
  }
  public int ClearTextFormatting()
  {
    if (functionTable == null) return (0);
    return functionTable.KREckAZMCW(handle);
  }
  public int CloneOutlineAction(int OutlineID)
  {
    if (functionTable == null) return (0);
    return functionTable.odlc93xqNo(handle, OutlineID);
  }
  public int ClonePages(int StartPage, int EndPage, int RepeatCount)
  {
    if (functionTable == null) return (0);
    return functionTable.d2OcTwQvtU(handle, StartPage, EndPage, RepeatCount);
  }
  public int CloseOutline(int OutlineID)
  {
    if (functionTable == null) return (0);
    return functionTable.Wy2cChHQe7(handle, OutlineID);
  }
  public int ClosePath()
  {
    if (functionTable == null) return (0);
    return functionTable.fhAcXhwBVL(handle);
  }
  public int CombineContentStreams()
  {
    if (functionTable == null) return (0);
    return functionTable.TyDc7lF66n(handle);
  }
  public int CompareOutlines(int FirstOutlineID, int SecondOutlineID)
  {
    if (functionTable == null) return (0);
    return functionTable.OPxcOtqoBi(handle, FirstOutlineID, SecondOutlineID);
  }
  public int CompressContent()
  {
    if (functionTable == null) return (0);
    return functionTable.fgTcJf1HZO(handle);
  }
  public int CompressFonts(int Compress)
  {
    if (functionTable == null) return (0);
    return functionTable.RshcaYe3y2(handle, Compress);
  }
  public int CompressImages(int Compress)
  {
    if (functionTable == null) return (0);
    return functionTable.AyJcYqPNEg(handle, Compress);
  }
  public int CompressPage()
  {
    if (functionTable == null) return (0);
    return functionTable.pYpcuw1D7F(handle);
  }
  public int ContentStreamCount()
  {
    if (functionTable == null) return (0);
    return functionTable.VKocLH4fo4(handle);
  }
  public int ContentStreamSafe()
  {
    if (functionTable == null) return (0);
    return functionTable.VKJc36mMUY(handle);
  }
  public int CopyPageRanges(int DocumentID, string RangeList)
  {
    if (functionTable == null) return (0);
    return functionTable.KgvcVDDpbR(handle, DocumentID, RangeList);
  }
  public int CopyPageRangesEx(int DocumentID, string RangeList, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.igucw3BMJh(handle, DocumentID, RangeList, Options);
  }
  public int CreateNewObject()
  {
    if (functionTable == null) return (0);
    return functionTable.DpFvcFTM09(handle);
  }
  public int CreateTable(int RowCount, int ColumnCount)
  {
    if (functionTable == null) return (0);
    return functionTable.eP5vvvGpJF(handle, RowCount, ColumnCount);
  }
  public int DAAppendFile(int FileHandle)
  {
    if (functionTable == null) return (0);
    return functionTable.qLUv1BS4wX(handle, FileHandle);
  }
  public int DACapturePage(int FileHandle, int PageRef)
  {
    if (functionTable == null) return (0);
    return functionTable.c7fvMFPCHV(handle, FileHandle, PageRef);
  }
  public int DACapturePageEx(int FileHandle, int PageRef, int Options)
  {
    if (functionTable == null) return (0);
    return functionTable.Y32vFetWy7(handle, FileHandle, PageRef, Options);
  }
  public int DACloseFile(int FileHandle)
  {
    if (functionTable == null) return (0);
    return functionTable.vJMvhIAccH(handle, FileHandle);
  }
  public int DADrawCapturedPage(int FileHandle, int DACaptureID, int DestPageRef, double PntLeft, double PntBottom, double PntWidth, double PntHeight)
  {
    if (functionTable == null) return (0);
    return functionTable.NxIvi7bju7(handle, FileHandle, DACaptureID, DestPageRef, PntLeft, PntBottom, PntWidth, PntHeight);
  }
  public int DADrawRotatedCapturedPage(int FileHandle, int DACaptureID, int DestPageRef, double PntLeft, double PntBottom, double PntWidth, double PntHeight, double Angle)
  {
    if (functionTable == null) return (0);
    return functionTable.GkRvQtP5pg(handle, FileHandle, DACaptureID, DestPageRef, PntLeft, PntBottom, PntWidth, PntHeight, Angle);
  }
  public int DAEmbedFileStreams(int FileHandle, string RootPath)
  {
    if (functionTable == null) return (0);
    return functionTable.C7hv60WBd1(handle, FileHandle, RootPath);
  }
  /// <summary>
  /// Text results go through ReadUnicodeString, so the character count is read from the handle
  /// right after the extraction call returns its pointer.
  /// </summary>
  public string DAExtractPageText(int FileHandle, int PageRef, int Options)
  {
    // String-returning wrappers use an empty string, not null, as their not-loaded default.
    if (functionTable == null) return ("");
    return ReadUnicodeString(functionTable.VSjvejDOTa(handle, FileHandle, PageRef, Options));
  }
  public int DAExtractPageTextBlocks(int FileHandle, int PageRef, int ExtractOptions)
  {
    if (functionTable == null) return (0);
    return functionTable.EEivPQom9a(handle, FileHandle, PageRef, ExtractOptions);
  }
  public int DAFindPage(int FileHandle, int Page)
  {
    if (functionTable == null) return (0);
    return functionTable.baFvprrcsY(handle, FileHandle, Page);
  }
  public int DAGetAnnotationCount(int FileHandle, int PageRef)
  {
    if (functionTable == null) return (0);
    return functionTable.X5kvbPFYnC(handle, FileHandle, PageRef);
  }
  public int DAGetFormFieldCount(int FileHandle)
  {
    if (functionTable == null) return (0);
    return functionTable.n4pvNev2n6(handle, FileHandle);
  }
  /// <summary>
  /// Both form field string wrappers follow the same pointer-then-length pattern as
  /// DAExtractPageText, differing only in the native entry and its index arguments.
  /// </summary>
  public string DAGetFormFieldTitle(int FileHandle, int FieldIndex)
  {
    if (functionTable == null) return ("");
    return ReadUnicodeString(functionTable.PHqvmdykM0(handle, FileHandle, FieldIndex));
  }
  public string DAGetFormFieldValue(int FileHandle, int FieldIndex)
  {
    if (functionTable == null) return ("");
    return ReadUnicodeString(functionTable.OHSvDDACTH(handle, FileHandle, FieldIndex));
  }
  /// <summary>
  /// Returns raw bytes rather than text. The pointer comes from the image call, and the byte count
  /// comes from the handle's result-length query, the same one AnsiStringResultLength exposes.
  /// </summary>
  public Byte[] DAGetImageDataToString(int FileHandle, int ImageListID, int ImageIndex)
  {
    // A new empty array, not null, is returned when the library is not loaded, so callers can read
    // Length without a null check.
    if (functionTable == null) return new Byte[0];
    IntPtr pointer;
    pointer = functionTable.YclvyeZk0W(handle, FileHandle, ImageListID, ImageIndex);
    int length;
    // The length is queried after the pointer call because it describes that call's result. No
    // other native call may run on this handle in between.
    length = functionTable.BVIcqlt6Kt(handle);
    byte[] result;
    // The length is a byte count, unlike ReadUnicodeString's character count. A reported 300
    // yields a 300-byte array with nothing doubled.
    result = new byte[length];
    // A length of 0 yields an empty array, and nothing is read from the pointer.
    Marshal.Copy(pointer, result, 0, length);
    return result;
  }
  /// <summary>
  /// Double-valued wrappers use 0.0 as their not-loaded default, which again is indistinguishable
  /// from a real 0.0 result.
  /// </summary>
  public double DAGetImageDblProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID)
  {
    if (functionTable == null) return (0.0);
    return functionTable.rmVv4ZYXGK(handle, FileHandle, ImageListID, ImageIndex, PropertyID);
  }
  public int DAGetImageIntProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID)
  {
    if (functionTable == null) return (0);
    return functionTable.IZKvBkYjjn(handle, FileHandle, ImageListID, ImageIndex, PropertyID);
  }
  public int DAGetImageListCount(int FileHandle, int ImageListID)
  {
    if (functionTable == null) return (0);
    return functionTable.z0dvnVleId(handle, FileHandle, ImageListID);
  }
  /// <summary>
  /// The Key string is forwarded as-is, and the result is decoded as UTF-16 using the handle's
  /// reported character count.
  /// </summary>
  public string DAGetInformation(int FileHandle, string Key)
  {
    if (functionTable == null) return ("");
    return ReadUnicodeString(functionTable.IpivElRrNm(handle, FileHandle, Key));
  }
  public int DAGetObjectCount(int FileHandle)
  {
    if (functionTable == null) return (0);
    return functionTable.JnnvASbcSd(handle, FileHandle);
  }
  /// <summary>
  /// Same copy pattern as DAGetImageDataToString: the pointer is taken first, then the byte length
  /// from the shared result-length query, then the bytes are copied into a managed array of exactly
  /// that size.
  /// </summary>
  public Byte[] DAGetObjectToString(int FileHandle, int ObjectNumber)
  {
    if (functionTable == null) return new Byte[0];
    IntPtr pointer;
    pointer = functionTable.cx3vlI84Ch(handle, FileHandle, ObjectNumber);
    int length;
    // This must come directly after the pointer call, or the length would describe a different
    // result than the one being copied.
    length = functionTable.BVIcqlt6Kt(handle);
    byte[] result;
    result = new byte[length];
    Marshal.Copy(pointer, result, 0, length);
    return result;
  }
  /// <summary>
  /// All four integer selectors are forwarded unchanged. The meaning of BoxIndex and Dimension is
  /// defined entirely by the native entry, and the wrapper applies no range checks.
  /// </summary>
  public double DAGetPageBox(int FileHandle, int PageRef, int BoxIndex, int Dimension)
  {
    if (functionTable == null) return (0.0);
    return functionTable.FAvvRPOMlL(handle, FileHandle, PageRef, BoxIndex, Dimension);
  }
}
}
