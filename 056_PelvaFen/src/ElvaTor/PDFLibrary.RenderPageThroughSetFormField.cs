/*
 * Thin managed wrappers over a native function table: each public method first checks that
 * functionTable is loaded, then hands its arguments, preceded by the instance's handle, to the
 * entry of the same name. When functionTable is null, int-returning methods give 0 and byte-array
 * methods give an empty array, so callers get the same value as a native call that reported 0 and
 * cannot tell the two apart. The byte-array methods follow a two-step sequence: the producing call
 * returns a pointer, then GetBytesLength on the same handle supplies the count used to copy that
 * buffer into a new managed array. SetContentStreamFromString runs the reverse path, pinning a
 * managed array, filling a native bytes stream from it and freeing both after the call. The handle
 * and functionTable fields belong to the wider partial class and are only read here, never
 * assigned.
 */
namespace ElvaTor
{
    using System.Runtime.InteropServices;
    using System;

    public partial class PDFLibrary
    {
        /// <summary>
        /// Renders Page at DPI with Options through the native library. The returned array is a
        /// managed copy filled by Marshal.Copy, not a view of the memory nBytesPtr points to.
        /// </summary>
        public byte[] RenderPageToString(double DPI, int Page, int Options)
        {
            // Every wrapper in this file uses this guard. With no function table loaded there is
            // nothing to call, and the empty array lets callers check Length or iterate without a
            // null test.
            if (functionTable == null)
            {
                return new byte[0];
            }

            // The native call returns only a pointer. The length of the data behind it is not part
            // of this return value and is fetched separately on the next line.
            IntPtr nBytesPtr = functionTable.RenderPageToString(handle, DPI, Page, Options);
            // Queried right after the producing call, so the count belongs to the buffer just
            // returned for this handle. Keeping the two calls adjacent keeps pointer and count
            // paired.
            int numBytes = (int)functionTable.GetBytesLength(handle);
            // Example: a reported length of 4 gives byte[4], and the copy fills indexes 0 to 3. A
            // length of 0 gives an empty array, and the copy moves nothing.
            byte[] bytes = new byte[numBytes];
            // Copies exactly numBytes from nBytesPtr into bytes starting at index 0. The array was
            // sized from the same count, so the copy always fits.
            Marshal.Copy(nBytesPtr, bytes, 0, numBytes);
            return bytes;
        }

        /// <summary>
        /// Takes nothing beyond the handle, so it acts on whatever the native side holds for this
        /// instance. The native result is returned cast to int.
        /// </summary>
        public int ReplaceFonts()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.ReplaceFonts(handle);
        }

        /// <summary>
        /// Both image IDs are passed in the order given. Because both are int, swapping
        /// OriginalImageID and NewImageID still compiles but swaps their roles in the native call.
        /// </summary>
        public int ReplaceImage(int OriginalImageID, int NewImageID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.ReplaceImage(handle, OriginalImageID, NewImageID);
        }

        /// <summary>
        /// Tag and NewValue go through as managed strings. How they are turned into native text is
        /// set by the functionTable delegate declarations, not by this method.
        /// </summary>
        public int ReplaceTag(string Tag, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.ReplaceTag(handle, Tag, NewValue);
        }

        public int RequestPrinterStatus(int StatusCommand)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.RequestPrinterStatus(handle, StatusCommand);
        }

        /// <summary>
        /// Takes the same Key and Location arguments as RetrieveCustomDataToString below. This
        /// variant also passes FileName and returns only the int result, with no managed buffer
        /// involved.
        /// </summary>
        public int RetrieveCustomDataToFile(string Key, string FileName, int Location)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.RetrieveCustomDataToFile(handle, Key, FileName, Location);
        }

        /// <summary>
        /// Uses the same pointer-then-length sequence as RenderPageToString: the native call yields
        /// the pointer, and GetBytesLength yields the byte count for it.
        /// </summary>
        public byte[] RetrieveCustomDataToString(string Key, int Location)
        {
            if (functionTable == null)
            {
                return new byte[0];
            }

            IntPtr nBytesPtr = functionTable.RetrieveCustomDataToString(handle, Key, Location);
            int numBytes = (int)functionTable.GetBytesLength(handle);
            byte[] bytes = new byte[numBytes];
            Marshal.Copy(nBytesPtr, bytes, 0, numBytes);
            return bytes;
        }

        /// <summary>
        /// Reset is an int and is passed on exactly as given; no bool mapping happens here.
        /// </summary>
        public int ReverseImage(int Reset)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.ReverseImage(handle, Reset);
        }

        /// <summary>
        /// PageRotation is passed on unchanged. No check is made on the angle here, so any
        /// validation is left to the native call.
        /// </summary>
        public int RotatePage(int PageRotation)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.RotatePage(handle, PageRotation);
        }

        public int SaveFontToFile(string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SaveFontToFile(handle, FileName);
        }

        public int SaveImageListItemDataToFile(int ImageListID, int ImageIndex, int Options, string ImageFileName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SaveImageListItemDataToFile(handle, ImageListID, ImageIndex, Options, ImageFileName);
        }

        /// <summary>
        /// Like SaveImageToString below, but the native side receives FileName and only the int
        /// result comes back.
        /// </summary>
        public int SaveImageToFile(string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SaveImageToFile(handle, FileName);
        }

        /// <summary>
        /// Returns the native image data as a managed copy, using the same pointer-then-length
        /// sequence as RenderPageToString.
        /// </summary>
        public byte[] SaveImageToString()
        {
            if (functionTable == null)
            {
                return new byte[0];
            }

            IntPtr nBytesPtr = functionTable.SaveImageToString(handle);
            int numBytes = (int)functionTable.GetBytesLength(handle);
            byte[] bytes = new byte[numBytes];
            Marshal.Copy(nBytesPtr, bytes, 0, numBytes);
            return bytes;
        }

        /// <summary>
        /// Only the handle is passed. Whatever is saved stays on the native side for this instance,
        /// and this class keeps no managed record of it.
        /// </summary>
        public int SaveState()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SaveState(handle);
        }

        public int SaveStyle(string StyleName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SaveStyle(handle, StyleName);
        }

        public int SaveToFile(string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SaveToFile(handle, FileName);
        }

        /// <summary>
        /// The whole result comes back in one array sized from GetBytesLength, so memory use grows
        /// with the output. This wrapper has no incremental path.
        /// </summary>
        public byte[] SaveToString()
        {
            if (functionTable == null)
            {
                return new byte[0];
            }

            IntPtr nBytesPtr = functionTable.SaveToString(handle);
            int numBytes = (int)functionTable.GetBytesLength(handle);
            byte[] bytes = new byte[numBytes];
            Marshal.Copy(nBytesPtr, bytes, 0, numBytes);
            return bytes;
        }

        /// <summary>
        /// SecurityItem is passed on unchanged, and the native result comes back cast to int. A
        /// result of 0 can also mean the function table is missing.
        /// </summary>
        public int SecurityInfo(int SecurityItem)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SecurityInfo(handle, SecurityItem);
        }

        /// <summary>
        /// Each Select wrapper here passes a single ID or number straight through. None stores the
        /// choice in a managed field, so the Selected wrappers below read it back from the native
        /// side.
        /// </summary>
        public int SelectContentStream(int NewIndex)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectContentStream(handle, NewIndex);
        }

        public int SelectDocument(int DocumentID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectDocument(handle, DocumentID);
        }

        public int SelectFont(int FontID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectFont(handle, FontID);
        }

        public int SelectImage(int ImageID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectImage(handle, ImageID);
        }

        public int SelectPage(int PageNumber)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectPage(handle, PageNumber);
        }

        public int SelectRenderer(int RendererID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectRenderer(handle, RendererID);
        }

        /// <summary>
        /// Reads the current value through the native table. A null functionTable also yields 0,
        /// which cannot be told apart from a native answer of 0.
        /// </summary>
        public int SelectedDocument()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectedDocument(handle);
        }

        public int SelectedFont()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectedFont(handle);
        }

        public int SelectedImage()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectedImage(handle);
        }

        public int SelectedPage()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SelectedPage(handle);
        }

        public int SetActionURL(int ActionID, string NewURL)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetActionURL(handle, ActionID, NewURL);
        }

        /// <summary>
        /// Red, Green and Blue are passed as doubles with no clamping here. The same
        /// three-component order is used by SetFillColor and the SetFormField RGB colour wrappers
        /// below.
        /// </summary>
        public int SetAnnotBorderColor(int Index, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotBorderColor(handle, Index, Red, Green, Blue);
        }

        /// <summary>
        /// Width, Style, DashOn and DashOff are passed in the same order as in
        /// SetFormFieldBorderStyle, with Index in front.
        /// </summary>
        public int SetAnnotBorderStyle(int Index, double Width, int Style, double DashOn, double DashOff)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotBorderStyle(handle, Index, Width, Style, DashOn, DashOff);
        }

        public int SetAnnotContents(int Index, string NewContents)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotContents(handle, Index, NewContents);
        }

        /// <summary>
        /// SetAnnotDblProperty, SetAnnotIntProperty and SetAnnotStrProperty share the Index, Tag,
        /// NewValue shape and differ only in NewValue's type. Nothing here relates Tag to the type
        /// chosen.
        /// </summary>
        public int SetAnnotDblProperty(int Index, int Tag, double NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotDblProperty(handle, Index, Tag, NewValue);
        }

        public int SetAnnotIntProperty(int Index, int Tag, int NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotIntProperty(handle, Index, Tag, NewValue);
        }

        /// <summary>
        /// All eight coordinates are doubles, passed by position as X1, Y1 through X4, Y4 after
        /// Index and QuadNumber. A swapped pair still compiles, so the argument order has to be
        /// kept by hand.
        /// </summary>
        public int SetAnnotQuadPoints(int Index, int QuadNumber, double X1, double Y1, double X2, double Y2, double X3, double Y3, double X4, double Y4)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotQuadPoints(handle, Index, QuadNumber, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
        }

        /// <summary>
        /// Takes Left, Top, Width and Height, while SetDestProperties takes Left, Top, Right and
        /// Bottom. Passing corner coordinates here, or sizes there, is not caught by the types.
        /// </summary>
        public int SetAnnotRect(int Index, double Left, double Top, double Width, double Height)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotRect(handle, Index, Left, Top, Width, Height);
        }

        public int SetAnnotStrProperty(int Index, int Tag, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnnotStrProperty(handle, Index, Tag, NewValue);
        }

        public int SetAnsiMode(int NewAnsiMode)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetAnsiMode(handle, NewAnsiMode);
        }

        public int SetBaseURL(string NewBaseURL)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetBaseURL(handle, NewBaseURL);
        }

        public int SetBlendMode(int BlendMode)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetBlendMode(handle, BlendMode);
        }

        public int SetBreakString(string NewBreakString)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetBreakString(handle, NewBreakString);
        }

        /// <summary>
        /// The three SetCSDict wrappers all key on CSDictID and each pass one new value: an int for
        /// EPSG and for the dictionary type, and a string for WKT.
        /// </summary>
        public int SetCSDictEPSG(int CSDictID, int NewEPSG)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCSDictEPSG(handle, CSDictID, NewEPSG);
        }

        public int SetCSDictType(int CSDictID, int NewDictType)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCSDictType(handle, CSDictID, NewDictType);
        }

        public int SetCSDictWKT(int CSDictID, string NewWKT)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCSDictWKT(handle, CSDictID, NewWKT);
        }

        /// <summary>
        /// FileName goes to the native call unchanged. Nothing on the managed side opens the path
        /// or checks it, and the same holds for SetDPLRFileName.
        /// </summary>
        public int SetCairoFileName(string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCairoFileName(handle, FileName);
        }

        public int SetCapturedPageOptional(int CaptureID, int OptionalContentGroupID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCapturedPageOptional(handle, CaptureID, OptionalContentGroupID);
        }

        /// <summary>
        /// CS, Isolate and Knockout are plain ints passed in that order after CaptureID. No bool
        /// conversion happens, so callers pass the integer values directly.
        /// </summary>
        public int SetCapturedPageTransparencyGroup(int CaptureID, int CS, int Isolate, int Knockout)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCapturedPageTransparencyGroup(handle, CaptureID, CS, Isolate, Knockout);
        }

        public int SetCatalogInformation(string Key, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCatalogInformation(handle, Key, NewValue);
        }

        /// <summary>
        /// CharCode and NewWidth are both int and are passed positionally, so swapping them
        /// compiles unnoticed.
        /// </summary>
        public int SetCharWidth(int CharCode, int NewWidth)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCharWidth(handle, CharCode, NewWidth);
        }

        /// <summary>
        /// SetClippingPath and SetClippingPathEvenOdd take only the handle and differ solely in
        /// which native entry they reach.
        /// </summary>
        public int SetClippingPath()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetClippingPath(handle);
        }

        public int SetClippingPathEvenOdd()
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetClippingPathEvenOdd(handle);
        }

        public int SetCompatibility(int CompatibilityItem, int CompatibilityMode)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCompatibility(handle, CompatibilityItem, CompatibilityMode);
        }

        /// <summary>
        /// Sends raw bytes rather than a string, so no text conversion happens. Source must not be
        /// null because its Length is read, and an empty array is sent with length 0.
        /// </summary>
        public int SetContentStreamFromString(byte[] Source)
        {
            if (functionTable == null)
            {
                return 0;
            }

            // Pinning stops the garbage collector from moving Source while native code reads from
            // the address taken below. The pin has to stay in place until SetBytesStreamData has
            // run.
            GCHandle SourceHandle = GCHandle.Alloc(Source, GCHandleType.Pinned);
            // Sizes the native bytes stream to the same count that is copied next. For example, a
            // 5-byte Source gives a 5-byte stream, which SetBytesStreamData then fills from the
            // pinned address.
            IntPtr BytesStreamPtr = functionTable.InitBytesStream(handle, Source.Length);
            functionTable.SetBytesStreamData(handle, BytesStreamPtr, SourceHandle.AddrOfPinnedObject(), Source.Length);

            // The content stream call receives the native stream pointer, not the managed array,
            // which is why the data was copied into the stream first.
            int Result = (int)functionTable.SetContentStreamFromString(handle, BytesStreamPtr);

            // Releases in order: the native stream is freed first, then the pin, after the native
            // call that uses the stream has returned.
            functionTable.FreeBytesStream(handle, BytesStreamPtr);
            SourceHandle.Free();

            return Result;
        }

        public int SetContentStreamOptional(int OptionalContentGroupID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetContentStreamOptional(handle, OptionalContentGroupID);
        }

        /// <summary>
        /// Takes Left, Top, Width and Height, the same order as SetAnnotRect and
        /// SetFormFieldBounds.
        /// </summary>
        public int SetCropBox(double Left, double Top, double Width, double Height)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCropBox(handle, Left, Top, Width, Height);
        }

        public int SetCustomInformation(string Key, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCustomInformation(handle, Key, NewValue);
        }

        /// <summary>
        /// DashPattern travels as a string and DashPhase as a double. Any parsing of the pattern
        /// text is left to the native call.
        /// </summary>
        public int SetCustomLineDash(string DashPattern, double DashPhase)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetCustomLineDash(handle, DashPattern, DashPhase);
        }

        public int SetDPLRFileName(string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetDPLRFileName(handle, FileName);
        }

        /// <summary>
        /// After the handle come Zoom and DestType as ints, then four double coordinates. Here the
        /// coordinates are Left, Top, Right and Bottom, not a width and height.
        /// </summary>
        public int SetDestProperties(int DestID, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetDestProperties(handle, DestID, Zoom, DestType, Left, Top, Right, Bottom);
        }

        public int SetDestValue(int DestID, int ValueKey, double NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetDestValue(handle, DestID, ValueKey, NewValue);
        }

        /// <summary>
        /// XMP is sent as a single string, so the whole metadata text is marshaled in one call.
        /// </summary>
        public int SetDocumentMetadata(string XMP)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetDocumentMetadata(handle, XMP);
        }

        public int SetEmbeddedFileStrProperty(int Index, int Tag, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetEmbeddedFileStrProperty(handle, Index, Tag, NewValue);
        }

        /// <summary>
        /// Three fill setters follow, with different component lists: three doubles for RGB, four
        /// for CMYK, and a colour name plus Tint for Sep. Each passes its values unchanged.
        /// </summary>
        public int SetFillColor(double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFillColor(handle, Red, Green, Blue);
        }

        public int SetFillColorCMYK(double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFillColorCMYK(handle, C, M, Y, K);
        }

        public int SetFillColorSep(string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFillColorSep(handle, ColorName, Tint);
        }

        /// <summary>
        /// The shader, like the tiling pattern in the next wrapper, is referred to by a name string
        /// rather than an ID.
        /// </summary>
        public int SetFillShader(string ShaderName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFillShader(handle, ShaderName);
        }

        public int SetFillTilingPattern(string PatternName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFillTilingPattern(handle, PatternName);
        }

        public int SetFindImagesMode(int NewFindImagesMode)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFindImagesMode(handle, NewFindImagesMode);
        }

        public int SetFontEncoding(int Encoding)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFontEncoding(handle, Encoding);
        }

        /// <summary>
        /// Eight int flags are passed by position, from Fixed to ForceBold. Every one is int, so a
        /// misordered call compiles and sets the wrong flag; keep the declared order exactly.
        /// </summary>
        public int SetFontFlags(int Fixed, int Serif, int Symbolic, int Script, int Italic, int AllCap, int SmallCap, int ForceBold)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFontFlags(handle, Fixed, Serif, Symbolic, Script, Italic, AllCap, SmallCap, ForceBold);
        }

        /// <summary>
        /// From here on, each SetFormField wrapper takes the field Index first and passes it on
        /// unchanged, with no bounds check on the managed side.
        /// </summary>
        public int SetFormFieldAlignment(int Index, int Alignment)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldAlignment(handle, Index, Alignment);
        }

        public int SetFormFieldAnnotFlags(int Index, int NewFlags)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldAnnotFlags(handle, Index, NewFlags);
        }

        /// <summary>
        /// The background and border colour setters each come in RGB, CMYK, Gray and Sep forms,
        /// while the text colour setters below have no Gray form. The forms differ only in the
        /// component list after Index.
        /// </summary>
        public int SetFormFieldBackgroundColor(int Index, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBackgroundColor(handle, Index, Red, Green, Blue);
        }

        public int SetFormFieldBackgroundColorCMYK(int Index, double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBackgroundColorCMYK(handle, Index, C, M, Y, K);
        }

        public int SetFormFieldBackgroundColorGray(int Index, double Gray)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBackgroundColorGray(handle, Index, Gray);
        }

        public int SetFormFieldBackgroundColorSep(int Index, string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBackgroundColorSep(handle, Index, ColorName, Tint);
        }

        public int SetFormFieldBorderColor(int Index, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBorderColor(handle, Index, Red, Green, Blue);
        }

        public int SetFormFieldBorderColorCMYK(int Index, double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBorderColorCMYK(handle, Index, C, M, Y, K);
        }

        public int SetFormFieldBorderColorGray(int Index, double Gray)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBorderColorGray(handle, Index, Gray);
        }

        public int SetFormFieldBorderColorSep(int Index, string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBorderColorSep(handle, Index, ColorName, Tint);
        }

        /// <summary>
        /// Width, Style, DashOn and DashOff are passed in the same order as in SetAnnotBorderStyle,
        /// with the field Index in front.
        /// </summary>
        public int SetFormFieldBorderStyle(int Index, double Width, int Style, double DashOn, double DashOff)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBorderStyle(handle, Index, Width, Style, DashOn, DashOff);
        }

        /// <summary>
        /// Takes Left, Top, Width and Height after Index, matching SetCropBox and SetAnnotRect
        /// rather than the Right and Bottom form of SetDestProperties.
        /// </summary>
        public int SetFormFieldBounds(int Index, double Left, double Top, double Width, double Height)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldBounds(handle, Index, Left, Top, Width, Height);
        }

        public int SetFormFieldCalcOrder(int Index, int Order)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldCalcOrder(handle, Index, Order);
        }

        public int SetFormFieldCaption(int Index, string NewCaption)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldCaption(handle, Index, NewCaption);
        }

        public int SetFormFieldCheckStyle(int Index, int CheckStyle, int Position)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldCheckStyle(handle, Index, CheckStyle, Position);
        }

        public int SetFormFieldChildTitle(int Index, string NewTitle)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldChildTitle(handle, Index, NewTitle);
        }

        /// <summary>
        /// SubIndex is passed alongside Index, then SubName and DisplayName as two separate
        /// strings. Swapping the two strings is not caught here.
        /// </summary>
        public int SetFormFieldChoiceSub(int Index, int SubIndex, string SubName, string DisplayName)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldChoiceSub(handle, Index, SubIndex, SubName, DisplayName);
        }

        public int SetFormFieldChoiceType(int Index, int ChoiceType)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldChoiceType(handle, Index, ChoiceType);
        }

        public int SetFormFieldColor(int Index, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldColor(handle, Index, Red, Green, Blue);
        }

        public int SetFormFieldColorCMYK(int Index, double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldColorCMYK(handle, Index, C, M, Y, K);
        }

        public int SetFormFieldColorSep(int Index, string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldColorSep(handle, Index, ColorName, Tint);
        }

        public int SetFormFieldComb(int Index, int Comb)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldComb(handle, Index, Comb);
        }

        public int SetFormFieldDefaultValue(int Index, string NewDefaultValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldDefaultValue(handle, Index, NewDefaultValue);
        }

        public int SetFormFieldDescription(int Index, string NewDescription)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldDescription(handle, Index, NewDescription);
        }

        public int SetFormFieldFlags(int Index, int NewFlags)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldFlags(handle, Index, NewFlags);
        }

        public int SetFormFieldFont(int Index, int FontIndex)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldFont(handle, Index, FontIndex);
        }

        public int SetFormFieldHighlightMode(int Index, int NewMode)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldHighlightMode(handle, Index, NewMode);
        }

        /// <summary>
        /// CaptureID is passed as given, the same kind of ID taken by SetCapturedPageOptional and
        /// SetCapturedPageTransparencyGroup above.
        /// </summary>
        public int SetFormFieldIcon(int Index, int IconType, int CaptureID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldIcon(handle, Index, IconType, CaptureID);
        }

        /// <summary>
        /// Five int style values follow Index, in the order Placement, Scale, ScaleType,
        /// HorizontalShift, VerticalShift. All are ints, so ordering mistakes compile silently.
        /// </summary>
        public int SetFormFieldIconStyle(int Index, int Placement, int Scale, int ScaleType, int HorizontalShift, int VerticalShift)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldIconStyle(handle, Index, Placement, Scale, ScaleType, HorizontalShift, VerticalShift);
        }

        public int SetFormFieldMaxLen(int Index, int NewMaxLen)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldMaxLen(handle, Index, NewMaxLen);
        }

        public int SetFormFieldNoExport(int Index, int NoExport)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldNoExport(handle, Index, NoExport);
        }

        public int SetFormFieldOptional(int Index, int OptionalContentGroupID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldOptional(handle, Index, OptionalContentGroupID);
        }

        public int SetFormFieldPage(int Index, int NewPage)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldPage(handle, Index, NewPage);
        }

        /// <summary>
        /// Printable, like ReadOnly and Required below, is an int parameter rather than a bool and
        /// reaches the native call exactly as passed.
        /// </summary>
        public int SetFormFieldPrintable(int Index, int Printable)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldPrintable(handle, Index, Printable);
        }

        public int SetFormFieldReadOnly(int Index, int ReadOnly)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldReadOnly(handle, Index, ReadOnly);
        }

        public int SetFormFieldRequired(int Index, int Required)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldRequired(handle, Index, Required);
        }

        public int SetFormFieldResetAction(int Index, string ActionType)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldResetAction(handle, Index, ActionType);
        }

        /// <summary>
        /// Two strings follow Index, Key then NewValue, and both are passed on as given.
        /// </summary>
        public int SetFormFieldRichTextString(int Index, string Key, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldRichTextString(handle, Index, Key, NewValue);
        }

        public int SetFormFieldRotation(int Index, int Angle)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldRotation(handle, Index, Angle);
        }

        public int SetFormFieldSignatureImage(int Index, int ImageID, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldSignatureImage(handle, Index, ImageID, Options);
        }

        public int SetFormFieldStandardFont(int Index, int StandardFontID)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldStandardFont(handle, Index, StandardFontID);
        }

        /// <summary>
        /// SetFormFieldSubmitActionEx below takes the same ActionType and Link plus a trailing
        /// Flags int. This form passes no flags at all.
        /// </summary>
        public int SetFormFieldSubmitAction(int Index, string ActionType, string Link)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldSubmitAction(handle, Index, ActionType, Link);
        }

        public int SetFormFieldSubmitActionEx(int Index, string ActionType, string Link, int Flags)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldSubmitActionEx(handle, Index, ActionType, Link, Flags);
        }

        /// <summary>
        /// Order is passed on unchanged, as in SetFormFieldCalcOrder, and the native result is
        /// returned cast to int.
        /// </summary>
        public int SetFormFieldTabOrder(int Index, int Order)
        {
            if (functionTable == null)
            {
                return 0;
            }

            return (int)functionTable.SetFormFieldTabOrder(handle, Index, Order);
        }
    }
}
