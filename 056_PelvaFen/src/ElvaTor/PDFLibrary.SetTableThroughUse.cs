/*
 * Exposes a long run of PDF drawing, text, table, form, file and licensing operations as instance
 * methods. Each method forwards its arguments to a matching delegate on functionTable, passing the
 * instance's handle first so the call acts on that instance's state. Every method first checks
 * functionTable and returns 0 without doing anything else when it is null, so 0 can come from that
 * guard or from a call that itself yields 0. The two methods that take byte arrays pin the array,
 * copy it into a buffer created through functionTable, make the call, then release the buffer and
 * unpin the array. Results are passed back to the caller unchanged.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Spire.Doc;

namespace ElvaTor
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// First and last row and column indexes target a block of cells in one call, and
        /// BorderIndex picks which border setting applies; the four CMYK components are forwarded
        /// with no range check here.
        /// </summary>
        public int SetTableCellBorderColorCMYK(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double C, double M, double Y, double K)
        {
            // A null functionTable means there is no delegate to invoke, so 0 is the only answer
            // this method can give.
            if (functionTable == null)
            {
                return 0;
            }
            // handle goes first and the remaining arguments keep their declared order, which the
            // delegate's signature must match.
            return functionTable.SetTableCellBorderColorCMYK(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, C, M, Y, K);
        }

        /// <summary>
        /// NewWidth is forwarded unchanged, and any unit or limit for it is left to the delegate.
        /// </summary>
        public int SetTableCellBorderWidth(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double NewWidth)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableCellBorderWidth(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, NewWidth);
        }

        /// <summary>
        /// Unlike the block-based setters, only one cell is addressed here, by RowNumber and
        /// ColumnNumber, and HTMLText is passed whole with no parsing or escaping in this wrapper.
        /// </summary>
        public int SetTableCellContent(int TableID, int RowNumber, int ColumnNumber, string HTMLText)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableCellContent(handle, TableID, RowNumber, ColumnNumber, HTMLText);
        }

        /// <summary>
        /// Takes the same block-plus-BorderIndex arguments as the border setters, with NewPadding
        /// as the value.
        /// </summary>
        public int SetTableCellPadding(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double NewPadding)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableCellPadding(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, NewPadding);
        }

        /// <summary>
        /// The RGB and CMYK forms take the same block arguments and differ only in their colour
        /// components; this wrapper does no conversion between the two.
        /// </summary>
        public int SetTableCellTextColor(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableCellTextColor(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, Red, Green, Blue);
        }

        public int SetTableCellTextColorCMYK(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableCellTextColorCMYK(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, C, M, Y, K);
        }

        public int SetTableCellTextSize(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double NewTextSize)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableCellTextSize(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, NewTextSize);
        }

        /// <summary>
        /// Column and row sizing take a first and last index on one axis only, without the second
        /// pair that the cell setters need.
        /// </summary>
        public int SetTableColumnWidth(int TableID, int FirstColumn, int LastColumn, double NewWidth)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableColumnWidth(handle, TableID, FirstColumn, LastColumn, NewWidth);
        }

        public int SetTableRowHeight(int TableID, int FirstRow, int LastRow, double NewHeight)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableRowHeight(handle, TableID, FirstRow, LastRow, NewHeight);
        }

        /// <summary>
        /// ThinBorders is an int passed through as is, ahead of the three colour components.
        /// </summary>
        public int SetTableThinBorders(int TableID, int ThinBorders, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableThinBorders(handle, TableID, ThinBorders, Red, Green, Blue);
        }

        public int SetTableThinBordersCMYK(int TableID, int ThinBorders, double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTableThinBordersCMYK(handle, TableID, ThinBorders, C, M, Y, K);
        }

        /// <summary>
        /// SetTempFile and SetTempPath forward their strings directly, with no check here that the
        /// file or folder exists. TestTempPath, further down, is a separate call that takes only
        /// the handle.
        /// </summary>
        public int SetTempFile(string FileName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTempFile(handle, FileName);
        }

        public int SetTempPath(string NewPath)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTempPath(handle, NewPath);
        }

        /// <summary>
        /// TextAlign, like the other int mode arguments in this file, is forwarded without
        /// validation or mapping.
        /// </summary>
        public int SetTextAlign(int TextAlign)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextAlign(handle, TextAlign);
        }

        /// <summary>
        /// From here on, the text setters pass only the handle and their value or values, with no
        /// table or position arguments.
        /// </summary>
        public int SetTextCharSpacing(double CharSpacing)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextCharSpacing(handle, CharSpacing);
        }

        public int SetTextColor(double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextColor(handle, Red, Green, Blue);
        }

        public int SetTextColorCMYK(double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextColorCMYK(handle, C, M, Y, K);
        }

        /// <summary>
        /// The separation variants take a colour name and a Tint instead of numeric components, and
        /// the name string is forwarded as is.
        /// </summary>
        public int SetTextColorSep(string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextColorSep(handle, ColorName, Tint);
        }

        /// <summary>
        /// Left, Top, Width and Height are four independent doubles, and this wrapper does not
        /// check that Width or Height are positive.
        /// </summary>
        public int SetTextExtractionArea(double Left, double Top, double Width, double Height)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextExtractionArea(handle, Left, Top, Width, Height);
        }

        /// <summary>
        /// OptionID and NewValue are both plain ints, forwarded untouched in that order.
        /// </summary>
        public int SetTextExtractionOptions(int OptionID, int NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextExtractionOptions(handle, OptionID, NewValue);
        }

        /// <summary>
        /// Options comes before the two scale factors, and all three reach the delegate in that
        /// order.
        /// </summary>
        public int SetTextExtractionScaling(int Options, double Horizontal, double Vertical)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextExtractionScaling(handle, Options, Horizontal, Vertical);
        }

        public int SetTextExtractionWordGap(double NewWordGap)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextExtractionWordGap(handle, NewWordGap);
        }

        /// <summary>
        /// Highlight and the similar int switches below are forwarded as ints, with no mapping to
        /// or from bool.
        /// </summary>
        public int SetTextHighlight(int Highlight)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextHighlight(handle, Highlight);
        }

        public int SetTextHighlightColor(double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextHighlightColor(handle, Red, Green, Blue);
        }

        public int SetTextHighlightColorCMYK(double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextHighlightColorCMYK(handle, C, M, Y, K);
        }

        public int SetTextHighlightColorSep(string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextHighlightColorSep(handle, ColorName, Tint);
        }

        public int SetTextMode(int TextMode)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextMode(handle, TextMode);
        }

        public int SetTextRise(double Rise)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextRise(handle, Rise);
        }

        /// <summary>
        /// ScalePercentage is forwarded as a raw double with no conversion to a fraction, so a
        /// value of 100 arrives as 100.
        /// </summary>
        public int SetTextScaling(double ScalePercentage)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextScaling(handle, ScalePercentage);
        }

        public int SetTextShader(string ShaderName)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextShader(handle, ShaderName);
        }

        public int SetTextSize(double TextSize)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextSize(handle, TextSize);
        }

        public int SetTextSpacing(double Spacing)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextSpacing(handle, Spacing);
        }

        public int SetTextUnderline(int Underline)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderline(handle, Underline);
        }

        public int SetTextUnderlineColor(double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineColor(handle, Red, Green, Blue);
        }

        public int SetTextUnderlineColorCMYK(double C, double M, double Y, double K)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineColorCMYK(handle, C, M, Y, K);
        }

        public int SetTextUnderlineColorSep(string ColorName, double Tint)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineColorSep(handle, ColorName, Tint);
        }

        /// <summary>
        /// The pattern text is not split or parsed in this wrapper, unlike the two-number form in
        /// SetTextUnderlineDash just below.
        /// </summary>
        public int SetTextUnderlineCustomDash(string DashPattern, double DashPhase)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineCustomDash(handle, DashPattern, DashPhase);
        }

        /// <summary>
        /// DashOn and DashOff give a single on/off pair, the fixed-shape counterpart of the custom
        /// pattern above.
        /// </summary>
        public int SetTextUnderlineDash(double DashOn, double DashOff)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineDash(handle, DashOn, DashOff);
        }

        public int SetTextUnderlineDistance(double UnderlineDistance)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineDistance(handle, UnderlineDistance);
        }

        public int SetTextUnderlineWidth(double UnderlineWidth)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextUnderlineWidth(handle, UnderlineWidth);
        }

        public int SetTextWordSpacing(double WordSpacing)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTextWordSpacing(handle, WordSpacing);
        }

        /// <summary>
        /// Transparency reaches the delegate unchanged, and no range is enforced here.
        /// </summary>
        public int SetTransparency(int Transparency)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetTransparency(handle, Transparency);
        }

        public int SetViewerPreferences(int Option, int NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetViewerPreferences(handle, Option, NewValue);
        }

        /// <summary>
        /// The XFA field setters identify a field by name rather than by index, passing
        /// XFAFieldName right after the handle.
        /// </summary>
        public int SetXFAFormFieldAccess(string XFAFieldName, int NewAccess)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetXFAFormFieldAccess(handle, XFAFieldName, NewAccess);
        }

        public int SetXFAFormFieldBorderColor(string XFAFieldName, double Red, double Green, double Blue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetXFAFormFieldBorderColor(handle, XFAFieldName, Red, Green, Blue);
        }

        public int SetXFAFormFieldBorderPresence(string XFAFieldName, int NewPresence)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetXFAFormFieldBorderPresence(handle, XFAFieldName, NewPresence);
        }

        public int SetXFAFormFieldBorderWidth(string XFAFieldName, double BorderWidth)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetXFAFormFieldBorderWidth(handle, XFAFieldName, BorderWidth);
        }

        /// <summary>
        /// Both the field name and NewValue are strings, and the value is not converted to any
        /// other type before the call.
        /// </summary>
        public int SetXFAFormFieldValue(string XFAFieldName, string NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetXFAFormFieldValue(handle, XFAFieldName, NewValue);
        }

        /// <summary>
        /// The bytes go through a buffer built with functionTable and are copied by length, rather
        /// than marshalled as text.
        /// </summary>
        public int SetXFAFromString(byte[] Source, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            // Pinning keeps the array from moving while its address is handed to AddToBuffer, so
            // the pin must stay in place until that copy finishes.
            GCHandle gCHandle = GCHandle.Alloc(Source, GCHandleType.Pinned);
            // The buffer is created with Source.Length, so a 2048-element Source gives
            // CreateBuffer a length of 2048 and AddToBuffer then copies that same count.
            IntPtr source = functionTable.CreateBuffer(handle, Source.Length);
            functionTable.AddToBuffer(handle, source, gCHandle.AddrOfPinnedObject(), Source.Length);
            // The call receives the buffer pointer, not the managed array, so the copy has to be
            // complete before this line.
            int result = functionTable.SetXFAFromString(handle, source, Options);
            // The result is held in a local so the buffer can be released after the call and
            // before the method returns.
            functionTable.ReleaseBuffer(handle, source);
            // Freeing the pin last lets the garbage collector move or collect the array again.
            gCHandle.Free();
            return result;
        }

        public int SetupCustomPrinter(string CustomPrinterName, int Setting, int NewValue)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SetupCustomPrinter(handle, CustomPrinterName, Setting, NewValue);
        }

        /// <summary>
        /// All nine strings are forwarded in declaration order, and this wrapper itself reads and
        /// writes no files.
        /// </summary>
        public int SignFile(string InputFileName, string OpenPassword, string SignatureFieldName, string OutputFileName, string PFXFileName, string PFXPassword, string Reason, string Location, string ContactInfo)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SignFile(handle, InputFileName, OpenPassword, SignatureFieldName, OutputFileName, PFXFileName, PFXPassword, Reason, Location, ContactInfo);
        }

        public int SplitPageText(int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.SplitPageText(handle, Options);
        }

        public int StartPath(double StartX, double StartY)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.StartPath(handle, StartX, StartY);
        }

        /// <summary>
        /// This form passes a file name, while StoreCustomDataFromString below passes raw bytes
        /// through a buffer.
        /// </summary>
        public int StoreCustomDataFromFile(string Key, string FileName, int Location, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.StoreCustomDataFromFile(handle, Key, FileName, Location, Options);
        }

        /// <summary>
        /// Key stays a string, while NewValue goes through the same pin, buffer, call, release and
        /// unpin sequence as SetXFAFromString.
        /// </summary>
        public int StoreCustomDataFromString(string Key, byte[] NewValue, int Location, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            // NewValue.Length sets both the buffer size and the copy count, so an empty array
            // gives a zero-length buffer and a zero-byte copy.
            GCHandle gCHandle = GCHandle.Alloc(NewValue, GCHandleType.Pinned);
            IntPtr newValue = functionTable.CreateBuffer(handle, NewValue.Length);
            functionTable.AddToBuffer(handle, newValue, gCHandle.AddrOfPinnedObject(), NewValue.Length);
            int result = functionTable.StoreCustomDataFromString(handle, Key, newValue, Location, Options);
            functionTable.ReleaseBuffer(handle, newValue);
            gCHandle.Free();
            return result;
        }

        /// <summary>
        /// Takes only the handle, so its value depends on the state that earlier calls left on that
        /// handle.
        /// </summary>
        public int StringResultLength()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.StringResultLength(handle);
        }

        public int TestTempPath()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.TestTempPath(handle);
        }

        public int TransformFile(string InputFileName, string Password, string OutputFileName, int TransformType, int Options)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.TransformFile(handle, InputFileName, Password, OutputFileName, TransformType, Options);
        }

        /// <summary>
        /// LicenseKey is forwarded as is, and the returned int comes back unchanged for the caller
        /// to inspect.
        /// </summary>
        public int UnlockKey(string LicenseKey)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UnlockKey(handle, LicenseKey);
        }

        /// <summary>
        /// Also returns 0 when functionTable is null, so the guard's result cannot be told apart
        /// from a 0 returned by the delegate.
        /// </summary>
        public int Unlocked()
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.Unlocked(handle);
        }

        /// <summary>
        /// This method and UpdateAppearanceStream address a form field by Index, unlike the XFA
        /// setters, which use a name.
        /// </summary>
        public int UpdateAndFlattenFormField(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UpdateAndFlattenFormField(handle, Index);
        }

        public int UpdateAppearanceStream(int Index)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UpdateAppearanceStream(handle, Index);
        }

        /// <summary>
        /// SubsetChars is a single string of characters, forwarded whole.
        /// </summary>
        public int UpdateTrueTypeSubsettedFont(string SubsetChars)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UpdateTrueTypeSubsettedFont(handle, SubsetChars);
        }

        public int UseKerning(int Kern)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UseKerning(handle, Kern);
        }

        /// <summary>
        /// SafetyLevel is forwarded untouched after the same functionTable guard used by every
        /// method here.
        /// </summary>
        public int UseUnsafeContentStreams(int SafetyLevel)
        {
            if (functionTable == null)
            {
                return 0;
            }
            return functionTable.UseUnsafeContentStreams(handle, SafetyLevel);
        }
    }
}
