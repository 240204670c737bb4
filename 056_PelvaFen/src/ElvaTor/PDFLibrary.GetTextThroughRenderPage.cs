/*
 * Forwards document, text, image, outline, printing and rendering calls to a native engine through
 * delegates held in functionTable, passing this instance's handle as the first argument of every
 * call. Each method first checks functionTable; when it is null it returns a neutral value (0, 0d,
 * an empty string or an empty byte array) and never reaches the engine. Calls that produce text
 * hand the engine's result to ReadUnicodeString. GetXFAToString instead copies raw bytes using a
 * length it asks for separately. The two methods that take a byte array copy it into an
 * engine-side buffer that exists only for the one engine call.
 */
namespace ElvaTor
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// Takes no text argument, so the height comes only from what the engine holds under
        /// handle; a 0d result can mean that no engine is bound as well as a real zero.
        /// </summary>
        public double GetTextHeight()
        {
            // Returning before Invoke stops a NullReferenceException on an instance whose delegate
            // table was never filled; the same guard opens every method below.
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.GetTextHeight.Invoke(handle);
        }
        public double GetTextSize()
        {
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.GetTextSize.Invoke(handle);
        }
        /// <summary>
        /// Text goes to the engine unchanged; how an empty or null string is treated is left to the
        /// delegate's marshalling and the engine.
        /// </summary>
        public double GetTextWidth(string Text)
        {
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.GetTextWidth.Invoke(handle, Text);
        }
        /// <summary>
        /// Encoding is a plain int passed through. The result is decoded by ReadUnicodeString, the
        /// helper every string-returning method here uses, so a change to that helper changes all
        /// of them at once.
        /// </summary>
        public string GetUnicodeCharactersFromEncoding(int Encoding)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetUnicodeCharactersFromEncoding.Invoke(handle, Encoding));
        }
        /// <summary>
        /// One double comes back per call, chosen by Dimension together with ViewPortID; both are
        /// ints, so swapping them still compiles.
        /// </summary>
        public double GetViewPortBBox(int ViewPortID, int Dimension)
        {
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.GetViewPortBBox.Invoke(handle, ViewPortID, Dimension);
        }
        /// <summary>
        /// Returns the engine's int for the viewport, or 0 when unbound, and 0 is also a value the
        /// engine itself may return.
        /// </summary>
        public int GetViewPortMeasureDict(int ViewPortID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GetViewPortMeasureDict.Invoke(handle, ViewPortID);
        }
        /// <summary>
        /// The name is decoded by ReadUnicodeString; an unbound wrapper yields an empty string, not
        /// null.
        /// </summary>
        public string GetViewPortName(int ViewPortID)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetViewPortName.Invoke(handle, ViewPortID));
        }
        public int GetViewPortPtDataDict(int ViewPortID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GetViewPortPtDataDict.Invoke(handle, ViewPortID);
        }
        /// <summary>
        /// Option is forwarded as an int, and the int result is returned unchanged.
        /// </summary>
        public int GetViewerPreferences(int Option)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GetViewerPreferences.Invoke(handle, Option);
        }
        /// <summary>
        /// GetWrappedText and GetWrappedTextBreakString take the same three arguments in the same
        /// order (Width, Delimiter, Text) and differ only in the engine entry they call, so a
        /// change to one should be mirrored in the other.
        /// </summary>
        public string GetWrappedText(double Width, string Delimiter, string Text)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetWrappedText.Invoke(handle, Width, Delimiter, Text));
        }
        public string GetWrappedTextBreakString(double Width, string Delimiter, string Text)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetWrappedTextBreakString.Invoke(handle, Width, Delimiter, Text));
        }
        /// <summary>
        /// Unlike the two calls above, this one and GetWrappedTextLineCount take no Delimiter, only
        /// Width then Text.
        /// </summary>
        public double GetWrappedTextHeight(double Width, string Text)
        {
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.GetWrappedTextHeight.Invoke(handle, Width, Text);
        }
        public int GetWrappedTextLineCount(double Width, string Text)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GetWrappedTextLineCount.Invoke(handle, Width, Text);
        }
        /// <summary>
        /// The count and the per-Index name lookup below are separate engine calls, so the count
        /// holds only while nothing changes the document between them.
        /// </summary>
        public int GetXFAFormFieldCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GetXFAFormFieldCount.Invoke(handle);
        }
        public string GetXFAFormFieldName(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetXFAFormFieldName.Invoke(handle, Index));
        }
        /// <summary>
        /// All names come back as one string, joined by Delimiter, rather than as a list.
        /// </summary>
        public string GetXFAFormFieldNames(string Delimiter)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetXFAFormFieldNames.Invoke(handle, Delimiter));
        }
        /// <summary>
        /// The field is looked up by name, and the value is decoded like every other string result
        /// here.
        /// </summary>
        public string GetXFAFormFieldValue(string XFAFieldName)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GetXFAFormFieldValue.Invoke(handle, XFAFieldName));
        }
        /// <summary>
        /// Unlike the string methods, this one returns raw bytes without decoding them, and returns
        /// an empty array rather than null when unbound.
        /// </summary>
        public byte[] GetXFAToString(int Options)
        {
            if (functionTable == null)
            {
                return new byte[0];
            }
            // The engine hands back a pointer to its result instead of a managed string, so the
            // bytes must be copied out before they can be returned.
            System.IntPtr pointer = functionTable.GetXFAToString.Invoke(handle, Options);
            // The length comes from a separate entry rather than from the data, so it is asked for
            // right after the call that produced pointer and used as the exact copy size.
            int length = functionTable.AnsiStringResultLength.Invoke(handle);
            // A reported length of 512 gives a 512-byte array filled with the 512 bytes starting
            // at pointer, with no terminator added or stripped; a length of 0 gives an empty
            // array.
            byte[] result = new byte[length];
            System.Runtime.InteropServices.Marshal.Copy(pointer, result, 0, length);
            return result;
        }
        /// <summary>
        /// The count and GlobalJavaScriptPackageName(Index) are separate calls; indexing stays with
        /// the engine's numbering.
        /// </summary>
        public int GlobalJavaScriptCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.GlobalJavaScriptCount.Invoke(handle);
        }
        public string GlobalJavaScriptPackageName(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.GlobalJavaScriptPackageName.Invoke(handle, Index));
        }
        /// <summary>
        /// Yes/no answers such as this one come back as plain ints, not bool, and 0 is also what an
        /// unbound wrapper returns.
        /// </summary>
        public int HasFontResources()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.HasFontResources.Invoke(handle);
        }
        /// <summary>
        /// BoxType is an int code passed straight through; this method does no range check.
        /// </summary>
        public int HasPageBox(int BoxType)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.HasPageBox.Invoke(handle, BoxType);
        }
        /// <summary>
        /// No page number is passed, so the engine decides which page from its state under handle.
        /// </summary>
        public int HidePage()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.HidePage.Invoke(handle);
        }
        /// <summary>
        /// None of the image queries from here to ImageWidth takes an image identifier, so the
        /// engine answers from its own state under handle.
        /// </summary>
        public int ImageCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageCount.Invoke(handle);
        }
        public int ImageFillColor()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageFillColor.Invoke(handle);
        }
        public int ImageHeight()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageHeight.Invoke(handle);
        }
        public int ImageHorizontalResolution()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageHorizontalResolution.Invoke(handle);
        }
        /// <summary>
        /// The resolution unit is returned as an int code and is left for the caller to interpret
        /// alongside the two resolution values.
        /// </summary>
        public int ImageResolutionUnits()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageResolutionUnits.Invoke(handle);
        }
        public int ImageType()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageType.Invoke(handle);
        }
        public int ImageVerticalResolution()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageVerticalResolution.Invoke(handle);
        }
        public int ImageWidth()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImageWidth.Invoke(handle);
        }
        /// <summary>
        /// FontOptions and GeneralOptions are both ints passed in this order, so swapping them at a
        /// call site compiles but sends each value to the wrong parameter.
        /// </summary>
        public int ImportEMFFromFile(string FileName, int FontOptions, int GeneralOptions)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ImportEMFFromFile.Invoke(handle, FileName, FontOptions, GeneralOptions);
        }
        /// <summary>
        /// StartPage and PageCount are both ints, passed in that order.
        /// </summary>
        public int InsertPages(int StartPage, int PageCount)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.InsertPages.Invoke(handle, StartPage, PageCount);
        }
        /// <summary>
        /// TableID, Position and the count are three ints in a fixed order; the same order holds
        /// for InsertTableRows.
        /// </summary>
        public int InsertTableColumns(int TableID, int Position, int NewColumnCount)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.InsertTableColumns.Invoke(handle, TableID, Position, NewColumnCount);
        }
        public int InsertTableRows(int TableID, int Position, int NewRowCount)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.InsertTableRows.Invoke(handle, TableID, Position, NewRowCount);
        }
        /// <summary>
        /// Index selects the annotation; the int answer is returned unchanged.
        /// </summary>
        public int IsAnnotFormField(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.IsAnnotFormField.Invoke(handle, Index);
        }
        public int IsTaggedPDF()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.IsTaggedPDF.Invoke(handle);
        }
        /// <summary>
        /// When unbound this returns 0, and 0 is also what the engine itself may report, so a 0
        /// here does not prove that an engine is bound.
        /// </summary>
        public int LastErrorCode()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.LastErrorCode.Invoke(handle);
        }
        /// <summary>
        /// The error text is decoded from the engine's result; an unbound wrapper returns an empty
        /// string.
        /// </summary>
        public string LastRenderError()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.LastRenderError.Invoke(handle));
        }
        /// <summary>
        /// The version and licence strings come from the engine; without a bound engine both are
        /// empty.
        /// </summary>
        public string LibraryVersion()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.LibraryVersion.Invoke(handle));
        }
        public string LicenseInfo()
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.LicenseInfo.Invoke(handle));
        }
        public int Linearized()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Linearized.Invoke(handle);
        }
        /// <summary>
        /// DPI travels as a double and Options as an int; the engine's int result is returned
        /// unchanged.
        /// </summary>
        public int LoadFromCanvasDC(double DPI, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.LoadFromCanvasDC.Invoke(handle, DPI, Options);
        }
        /// <summary>
        /// FileName and Password are both strings in this order, so swapping them compiles
        /// silently.
        /// </summary>
        public int LoadFromFile(string FileName, string Password)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.LoadFromFile.Invoke(handle, FileName, Password);
        }
        /// <summary>
        /// Loads from a managed byte array by staging it in an engine buffer first; the steps below
        /// run in a fixed order.
        /// </summary>
        public int LoadFromString(byte[] Source, string Password)
        {
            if (functionTable == null)
            {
                return 0;
            }
            // Pinning keeps Source from moving, so the address from AddrOfPinnedObject stays valid
            // while AddToBuffer reads it. Source must not be null, because its Length is read on
            // the next line.
            System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.Alloc(Source, System.Runtime.InteropServices.GCHandleType.Pinned);
            // The engine buffer is sized to the whole array, for example 2048 bytes for a
            // 2048-byte file image.
            System.IntPtr buffer = functionTable.CreateBuffer.Invoke(handle, Source.Length);
            // AddToBuffer copies Source.Length bytes from the pinned address, so the engine then
            // reads its own buffer rather than the managed array.
            functionTable.AddToBuffer.Invoke(handle, buffer, gCHandle.AddrOfPinnedObject(), Source.Length);
            // The result is held in a local so it can be returned after cleanup.
            int result = functionTable.LoadFromString.Invoke(handle, buffer, Password);
            // The buffer is released first and the pin freed after; both happen only after
            // LoadFromString has returned.
            functionTable.ReleaseBuffer.Invoke(handle, buffer);
            gCHandle.Free();
            return result;
        }
        public int LoadState()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.LoadState.Invoke(handle);
        }
        /// <summary>
        /// DocumentID is an int passed straight through; any check on whether it is valid happens
        /// in the engine.
        /// </summary>
        public int MergeDocument(int DocumentID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MergeDocument.Invoke(handle, DocumentID);
        }
        /// <summary>
        /// MergeFileList and MergeFileListFast share one signature and argument order (ListName,
        /// OutputFileName); only the engine entry differs.
        /// </summary>
        public int MergeFileList(string ListName, string OutputFileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MergeFileList.Invoke(handle, ListName, OutputFileName);
        }
        public int MergeFileListFast(string ListName, string OutputFileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MergeFileListFast.Invoke(handle, ListName, OutputFileName);
        }
        /// <summary>
        /// Three strings in order (first input, second input, output), so a swapped argument
        /// compiles silently.
        /// </summary>
        public int MergeFiles(string FirstFileName, string SecondFileName, string OutputFileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MergeFiles.Invoke(handle, FirstFileName, SecondFileName, OutputFileName);
        }
        /// <summary>
        /// The order is TableID, FirstRow, FirstColumn, LastRow, LastColumn, with row and column
        /// alternating; all five are ints, so the compiler cannot catch a misordering.
        /// </summary>
        public int MergeTableCells(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MergeTableCells.Invoke(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn);
        }
        /// <summary>
        /// FromPosition and ToPosition are both ints; the int result is returned as is.
        /// </summary>
        public int MoveContentStream(int FromPosition, int ToPosition)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MoveContentStream.Invoke(handle, FromPosition, ToPosition);
        }
        /// <summary>
        /// MoveOutlineAfter and MoveOutlineBefore take the same pair (OutlineID, SiblingID) and
        /// differ only in the engine entry.
        /// </summary>
        public int MoveOutlineAfter(int OutlineID, int SiblingID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MoveOutlineAfter.Invoke(handle, OutlineID, SiblingID);
        }
        public int MoveOutlineBefore(int OutlineID, int SiblingID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MoveOutlineBefore.Invoke(handle, OutlineID, SiblingID);
        }
        /// <summary>
        /// Only the target position is passed; the engine chooses the page to move from its state
        /// under handle.
        /// </summary>
        public int MovePage(int NewPosition)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MovePage.Invoke(handle, NewPosition);
        }
        /// <summary>
        /// NewX and NewY are doubles, passed in that order.
        /// </summary>
        public int MovePath(double NewX, double NewY)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MovePath.Invoke(handle, NewX, NewY);
        }
        public int MultiplyScale(double MultScaleBy)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.MultiplyScale.Invoke(handle, MultScaleBy);
        }
        /// <summary>
        /// Index, Title and FieldType go in that order; Title is the only string among them.
        /// </summary>
        public int NewChildFormField(int Index, string Title, int FieldType)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewChildFormField.Invoke(handle, Index, Title, FieldType);
        }
        public int NewContentStream()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewContentStream.Invoke(handle);
        }
        /// <summary>
        /// The engine's answer comes back as a string, decoded by ReadUnicodeString, instead of the
        /// int most New methods return.
        /// </summary>
        public string NewCustomPrinter(string OriginalPrinterName)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.NewCustomPrinter.Invoke(handle, OriginalPrinterName));
        }
        /// <summary>
        /// Three ints (DestPage, Zoom, DestType) come first, then four doubles in the order Left,
        /// Top, Right, Bottom.
        /// </summary>
        public int NewDestination(int DestPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewDestination.Invoke(handle, DestPage, Zoom, DestType, Left, Top, Right, Bottom);
        }
        public int NewDocument()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewDocument.Invoke(handle);
        }
        public int NewFormField(string Title, int FieldType)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewFormField.Invoke(handle, Title, FieldType);
        }
        public int NewInternalPrinterObject(int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewInternalPrinterObject.Invoke(handle, Options);
        }
        public int NewNamedDestination(string DestName, int DestID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewNamedDestination.Invoke(handle, DestName, DestID);
        }
        public int NewOptionalContentGroup(string GroupName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewOptionalContentGroup.Invoke(handle, GroupName);
        }
        /// <summary>
        /// Parent and DestPage are both ints, with Title between them and DestPosition as a double
        /// last.
        /// </summary>
        public int NewOutline(int Parent, string Title, int DestPage, double DestPosition)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewOutline.Invoke(handle, Parent, Title, DestPage, DestPosition);
        }
        public int NewPage()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewPage.Invoke(handle);
        }
        public int NewPageFromCanvasDC(double DPI, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewPageFromCanvasDC.Invoke(handle, DPI, Options);
        }
        /// <summary>
        /// PageCount is forwarded as is; this method does no check for zero or negative values.
        /// </summary>
        public int NewPages(int PageCount)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewPages.Invoke(handle, PageCount);
        }
        public int NewPostScriptXObject(string PS)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewPostScriptXObject.Invoke(handle, PS);
        }
        /// <summary>
        /// The arguments are the shader name, then the start point and its red, green and blue,
        /// then the end point and its colour in the same layout, then Extend. The ten doubles are
        /// positional, so a swapped pair compiles silently.
        /// </summary>
        public int NewRGBAxialShader(string ShaderName, double StartX, double StartY, double StartRed, double StartGreen, double StartBlue, double EndX, double EndY, double EndRed, double EndGreen, double EndBlue, int Extend)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewRGBAxialShader.Invoke(handle, ShaderName, StartX, StartY, StartRed, StartGreen, StartBlue, EndX, EndY, EndRed, EndGreen, EndBlue, Extend);
        }
        public int NewSignProcessFromFile(string InputFile, string Password)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewSignProcessFromFile.Invoke(handle, InputFile, Password);
        }
        /// <summary>
        /// Uses the same staging as LoadFromString: pin, create a buffer of Source.Length bytes,
        /// copy, call, release the buffer, free the pin. Source must not be null.
        /// </summary>
        public int NewSignProcessFromString(byte[] Source, string Password)
        {
            if (functionTable == null)
            {
                return 0;
            }
            System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.Alloc(Source, System.Runtime.InteropServices.GCHandleType.Pinned);
            System.IntPtr buffer = functionTable.CreateBuffer.Invoke(handle, Source.Length);
            functionTable.AddToBuffer.Invoke(handle, buffer, gCHandle.AddrOfPinnedObject(), Source.Length);
            // The engine's int result is kept so it can be returned after the buffer and pin are
            // cleaned up.
            int result = functionTable.NewSignProcessFromString.Invoke(handle, buffer, Password);
            functionTable.ReleaseBuffer.Invoke(handle, buffer);
            gCHandle.Free();
            return result;
        }
        /// <summary>
        /// Unlike NewOutline, this takes no destination page or position, only Parent and Title.
        /// </summary>
        public int NewStaticOutline(int Parent, string Title)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewStaticOutline.Invoke(handle, Parent, Title);
        }
        public int NewTilingPatternFromCapturedPage(string PatternName, int CaptureID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NewTilingPatternFromCapturedPage.Invoke(handle, PatternName, CaptureID);
        }
        /// <summary>
        /// The NoEmbedFontList methods from here to NoEmbedFontListRemoveName act on one
        /// engine-side list under handle; entries can be added by name, counted, read by Index and
        /// removed by Index, by name or all at once.
        /// </summary>
        public int NoEmbedFontListAdd(string FontName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NoEmbedFontListAdd.Invoke(handle, FontName);
        }
        public int NoEmbedFontListCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NoEmbedFontListCount.Invoke(handle);
        }
        /// <summary>
        /// Index is the engine's position in the list; the name is decoded like the other string
        /// results.
        /// </summary>
        public string NoEmbedFontListGet(int Index)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.NoEmbedFontListGet.Invoke(handle, Index));
        }
        public int NoEmbedFontListRemoveAll()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NoEmbedFontListRemoveAll.Invoke(handle);
        }
        public int NoEmbedFontListRemoveIndex(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NoEmbedFontListRemoveIndex.Invoke(handle, Index);
        }
        public int NoEmbedFontListRemoveName(string FontName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NoEmbedFontListRemoveName.Invoke(handle, FontName);
        }
        /// <summary>
        /// NormalizeOptions is an int passed straight through, and the result is returned
        /// unchanged.
        /// </summary>
        public int NormalizePage(int NormalizeOptions)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.NormalizePage.Invoke(handle, NormalizeOptions);
        }
        public int OpenOutline(int OutlineID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.OpenOutline.Invoke(handle, OutlineID);
        }
        public int OptionalContentGroupCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.OptionalContentGroupCount.Invoke(handle);
        }
        public int OutlineCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.OutlineCount.Invoke(handle);
        }
        /// <summary>
        /// OutlineID is an engine identifier, not a position in this wrapper; the title is decoded
        /// by ReadUnicodeString.
        /// </summary>
        public string OutlineTitle(int OutlineID)
        {
            if (functionTable == null)
            {
                return "";
            }
            return ReadUnicodeString(functionTable.OutlineTitle.Invoke(handle, OutlineID));
        }
        /// <summary>
        /// When unbound this returns 0, which is the same value a document with no pages would
        /// give.
        /// </summary>
        public int PageCount()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PageCount.Invoke(handle);
        }
        public int PageHasFontResources(int PageNumber)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PageHasFontResources.Invoke(handle, PageNumber);
        }
        /// <summary>
        /// PageHeight and PageWidth return doubles, with 0d when unbound; neither takes a page
        /// number.
        /// </summary>
        public double PageHeight()
        {
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.PageHeight.Invoke(handle);
        }
        /// <summary>
        /// ActionType and JavaScript are both strings in this order, so swapping them compiles
        /// silently.
        /// </summary>
        public int PageJavaScriptAction(string ActionType, string JavaScript)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PageJavaScriptAction.Invoke(handle, ActionType, JavaScript);
        }
        public int PageRotation()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PageRotation.Invoke(handle);
        }
        public double PageWidth()
        {
            if (functionTable == null)
            {
                return 0d;
            }
            return functionTable.PageWidth.Invoke(handle);
        }
        /// <summary>
        /// PrintDocument and PrintDocumentToFile pass the same four arguments in the same order;
        /// the file variant adds FileName as the last argument.
        /// </summary>
        public int PrintDocument(string PrinterName, int StartPage, int EndPage, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PrintDocument.Invoke(handle, PrinterName, StartPage, EndPage, Options);
        }
        public int PrintDocumentToFile(string PrinterName, int StartPage, int EndPage, int Options, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PrintDocumentToFile.Invoke(handle, PrinterName, StartPage, EndPage, Options, FileName);
        }
        public int PrintOptions(int PageScaling, int AutoRotateCenter, string Title)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PrintOptions.Invoke(handle, PageScaling, AutoRotateCenter, Title);
        }
        /// <summary>
        /// Pages are chosen by the PageRanges string rather than by start and end numbers;
        /// PrintPagesToFile adds FileName at the end.
        /// </summary>
        public int PrintPages(string PrinterName, string PageRanges, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PrintPages.Invoke(handle, PrinterName, PageRanges, Options);
        }
        public int PrintPagesToFile(string PrinterName, string PageRanges, int Options, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.PrintPagesToFile.Invoke(handle, PrinterName, PageRanges, Options, FileName);
        }
        /// <summary>
        /// The Release methods from here to ReleaseTextBlocks each pass one engine-side identifier
        /// to be freed; this wrapper keeps no record of which identifiers are live.
        /// </summary>
        public int ReleaseImage(int ImageID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ReleaseImage.Invoke(handle, ImageID);
        }
        public int ReleaseImageList(int ImageListID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ReleaseImageList.Invoke(handle, ImageListID);
        }
        public int ReleaseSignProcess(int SignProcessID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ReleaseSignProcess.Invoke(handle, SignProcessID);
        }
        public int ReleaseStringList(int StringListID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ReleaseStringList.Invoke(handle, StringListID);
        }
        public int ReleaseTextBlocks(int TextBlockListID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.ReleaseTextBlocks.Invoke(handle, TextBlockListID);
        }
        /// <summary>
        /// Index picks the target inside the engine; this method does no range check.
        /// </summary>
        public int RemoveAppearanceStream(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveAppearanceStream.Invoke(handle, Index);
        }
        /// <summary>
        /// Key is forwarded as a string and matched by the engine.
        /// </summary>
        public int RemoveCustomInformation(string Key)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveCustomInformation.Invoke(handle, Key);
        }
        public int RemoveDocument(int DocumentID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveDocument.Invoke(handle, DocumentID);
        }
        public int RemoveEmbeddedFile(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveEmbeddedFile.Invoke(handle, Index);
        }
        public int RemoveFormFieldBackgroundColor(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveFormFieldBackgroundColor.Invoke(handle, Index);
        }
        public int RemoveFormFieldBorderColor(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveFormFieldBorderColor.Invoke(handle, Index);
        }
        public int RemoveFormFieldChoiceSub(int Index, string Subname)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveFormFieldChoiceSub.Invoke(handle, Index, Subname);
        }
        public int RemoveGlobalJavaScript(string PackageName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveGlobalJavaScript.Invoke(handle, PackageName);
        }
        /// <summary>
        /// Takes no argument apart from handle; the int result is returned unchanged.
        /// </summary>
        public int RemoveOpenAction()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveOpenAction.Invoke(handle);
        }
        public int RemoveOutline(int OutlineID)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveOutline.Invoke(handle, OutlineID);
        }
        public int RemovePageBox(int BoxType)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemovePageBox.Invoke(handle, BoxType);
        }
        public int RemoveSharedContentStreams()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveSharedContentStreams.Invoke(handle);
        }
        public int RemoveStyle(string StyleName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveStyle.Invoke(handle, StyleName);
        }
        public int RemoveUsageRights()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveUsageRights.Invoke(handle);
        }
        /// <summary>
        /// Options is an int passed straight through to the engine.
        /// </summary>
        public int RemoveXFAEntries(int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RemoveXFAEntries.Invoke(handle, Options);
        }
        /// <summary>
        /// DPI is a double. ImageOptions and OutputOptions are adjacent ints, so swapping them
        /// compiles. FileName comes last.
        /// </summary>
        public int RenderAsMultipageTIFFToFile(double DPI, string PageRanges, int ImageOptions, int OutputOptions, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RenderAsMultipageTIFFToFile.Invoke(handle, DPI, PageRanges, ImageOptions, OutputOptions, FileName);
        }
        /// <summary>
        /// StartPage and EndPage sit between DPI and Options, and FileName is last, the same tail
        /// as RenderAsMultipageTIFFToFile.
        /// </summary>
        public int RenderDocumentToFile(double DPI, int StartPage, int EndPage, int Options, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RenderDocumentToFile.Invoke(handle, DPI, StartPage, EndPage, Options, FileName);
        }
        /// <summary>
        /// DC is passed on as a raw IntPtr; this wrapper neither creates nor releases it, so its
        /// lifetime stays with the caller.
        /// </summary>
        public int RenderPageToDC(double DPI, int Page, System.IntPtr DC)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RenderPageToDC.Invoke(handle, DPI, Page, DC);
        }
        /// <summary>
        /// Renders one page given by Page at DPI to FileName, with the engine's int result returned
        /// unchanged.
        /// </summary>
        public int RenderPageToFile(double DPI, int Page, int Options, string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.RenderPageToFile.Invoke(handle, DPI, Page, Options, FileName);
        }
    }
}
