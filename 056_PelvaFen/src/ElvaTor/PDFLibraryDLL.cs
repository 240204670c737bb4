/*
 * Forwards the settings of a PDFLibrary instance to the native function table held in
 * functionTable, passing the instance's handle as the first argument on every call. Each method
 * first checks functionTable and returns 0 without any table call when it is null; otherwise it
 * returns the table's int result unchanged. The methods that take scalar or string arguments pass
 * them straight through, with no validation or conversion. The four methods that take a byte array
 * stage the bytes through a pinned managed array and a native pointer obtained from the table.
 * They then call the setter with that pointer and release both before returning the setter's
 * result.
 */
using NativeMethods;
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace ElvaTor
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// The five flags are forwarded as ints after Index, in declaration order. Nothing here
        /// limits them to 0 or 1, so any int value reaches the table unchanged.
        /// </summary>
        public int SetFormFieldTextFlags(int Index, int Multiline, int Password, int FileSelect, int DoNotSpellCheck, int DoNotScroll)
        {
            // Every method in this class repeats this guard. A null table yields 0, and 0 is also
            // an int the table itself can return, so a 0 result alone does not show whether the
            // table was reached.
            if (functionTable == null)
                return 0;
            // The handle goes first here, as in every forwarding call, so the setting is tied to
            // what that handle identifies within the table.
            return functionTable.bxyPgNl4Oy(handle, Index, Multiline, Password, FileSelect, DoNotSpellCheck, DoNotScroll);
        }
        /// <summary>
        /// NewTextSize stays a double all the way to the table; this layer does no rounding.
        /// </summary>
        public int SetFormFieldTextSize(int Index, double NewTextSize)
        {
            if (functionTable == null)
                return 0;
            return functionTable.zMhPGPGVhZ(handle, Index, NewTextSize);
        }
        /// <summary>
        /// This method addresses the field by Index, whereas SetFormFieldValueByTitle below locates
        /// a field by its title string.
        /// </summary>
        public int SetFormFieldTitle(int Index, String NewTitle)
        {
            if (functionTable == null)
                return 0;
            return functionTable.q0bPkA9QnS(handle, Index, NewTitle);
        }
        public int SetFormFieldValue(int Index, String NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.mtEP9VZ1VK(handle, Index, NewValue);
        }
        /// <summary>
        /// Title is the lookup key and NewValue the value to store. Both strings go to the table as
        /// given, with no null or empty check here.
        /// </summary>
        public int SetFormFieldValueByTitle(String Title, String NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.CrYPTB6UME(handle, Title, NewValue);
        }
        /// <summary>
        /// Visible is an int flag, forwarded unchanged like the text flags above.
        /// </summary>
        public int SetFormFieldVisible(int Index, int Visible)
        {
            if (functionTable == null)
                return 0;
            return functionTable.o2hPCS10Il(handle, Index, Visible);
        }
        /// <summary>
        /// Only the file name string crosses into the table. This method neither checks that the
        /// file exists nor opens it itself.
        /// </summary>
        public int SetGDIPlusFileName(String DLLFileName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.yxYPXe5KK5(handle, DLLFileName);
        }
        /// <summary>
        /// OptionID selects which setting NewValue applies to, and the table, not this layer,
        /// interprets the pairing. SetRenderOptions has the same ID-and-value shape.
        /// </summary>
        public int SetGDIPlusOptions(int OptionID, int NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.UycP7GLLO5(handle, OptionID, NewValue);
        }
        /// <summary>
        /// The four HTML font setters share one signature, a FontSet string and a FontID int, and
        /// differ only in which table entry they call.
        /// </summary>
        public int SetHTMLBoldFont(String FontSet, int FontID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.vYWPODiijo(handle, FontSet, FontID);
        }
        public int SetHTMLBoldItalicFont(String FontSet, int FontID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.UHmPJbU5sm(handle, FontSet, FontID);
        }
        public int SetHTMLItalicFont(String FontSet, int FontID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.E0DPaj6qKR(handle, FontSet, FontID);
        }
        public int SetHTMLNormalFont(String FontSet, int FontID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.mIbPYsCc74(handle, FontSet, FontID);
        }
        /// <summary>
        /// Source must not be null, because Source.Length is read both to request the native
        /// pointer and for the length of the second step.
        /// </summary>
        public int SetHeaderCommentsFromString(byte[] Source)
        {
            if (functionTable == null)
                return 0;
            // Pinning fixes the array in memory so the address from AddrOfPinnedObject stays valid
            // while it is used. Without the pin, the garbage collector could move the array
            // between taking the address and the call that reads it.
            GCHandle handlePinnedSource = GCHandle.Alloc(Source, GCHandleType.Pinned);
            // Requests a native pointer from the table for Source.Length; with a 5-byte array this
            // call is LUrczqbmFA(handle, 5).
            IntPtr SourcePinned = functionTable.LUrczqbmFA(handle, Source.Length);
            // Passes the native pointer first and the pinned array's address second, with the same
            // length. For the 5-byte example the call is mSDcDRMp4K(handle, SourcePinned,
            // pinnedAddress, 5).
            functionTable.mSDcDRMp4K(handle, SourcePinned, handlePinnedSource.AddrOfPinnedObject(), Source.Length);
            // The setter receives only the native pointer, not the managed array. Its result is
            // kept in nResult so that it survives the two cleanup calls that follow.
            int nResult = functionTable.L8lPumGGP0(handle, SourcePinned);
            // Hands the native pointer back to the table only after the setter has returned.
            // SourcePinned must not be used past this point.
            functionTable.DGR6xa7lwN(handle, SourcePinned);
            // Unpinning comes last, after every table call that involves the pinned address, and
            // lets the garbage collector move or collect the array again.
            handlePinnedSource.Free();
            return nResult;
        }
        public int SetImageAsMask(int MaskType)
        {
            if (functionTable == null)
                return 0;
            return functionTable.ogGPLSlCUK(handle, MaskType);
        }
        /// <summary>
        /// Colour components are passed as all three From values first, then all three To values.
        /// SetImageMaskCMYK below uses the same layout with four components each.
        /// </summary>
        public int SetImageMask(double FromRed, double FromGreen, double FromBlue, double ToRed, double ToGreen, double ToBlue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.MleP354vbx(handle, FromRed, FromGreen, FromBlue, ToRed, ToGreen, ToBlue);
        }
        public int SetImageMaskCMYK(double FromC, double FromM, double FromY, double FromK, double ToC, double ToM, double ToY, double ToK)
        {
            if (functionTable == null)
                return 0;
            return functionTable.wOiPVba3vc(handle, FromC, FromM, FromY, FromK, ToC, ToM, ToY, ToK);
        }
        public int SetImageMaskFromImage(int ImageID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.tkLPwxRBN6(handle, ImageID);
        }
        public int SetImageOptional(int OptionalContentGroupID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.aRrPzKfhir(handle, OptionalContentGroupID);
        }
        /// <summary>
        /// Horizontal and Vertical are ints, and Units is forwarded beside them. No unit conversion
        /// is done in this layer.
        /// </summary>
        public int SetImageResolution(int Horizontal, int Vertical, int Units)
        {
            if (functionTable == null)
                return 0;
            return functionTable.MfDpjeyTgt(handle, Horizontal, Vertical, Units);
        }
        public int SetInformation(int Key, String NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.aYLpcn1sgo(handle, Key, NewValue);
        }
        /// <summary>
        /// Quality is an int forwarded without a range check.
        /// </summary>
        public int SetJPEGQuality(int Quality)
        {
            if (functionTable == null)
                return 0;
            return functionTable.cM8pvw2Gmh(handle, Quality);
        }
        public int SetJavaScriptMode(int JSMode)
        {
            if (functionTable == null)
                return 0;
            return functionTable.gKwp1YCsno(handle, JSMode);
        }
        /// <summary>
        /// CharPair is forwarded as one string together with the Adjustment int; its length is not
        /// checked here.
        /// </summary>
        public int SetKerning(String CharPair, int Adjustment)
        {
            if (functionTable == null)
                return 0;
            return functionTable.EY0pMA1mTa(handle, CharPair, Adjustment);
        }
        public int SetLineCap(int LineCap)
        {
            if (functionTable == null)
                return 0;
            return functionTable.NAcpFmGypU(handle, LineCap);
        }
        /// <summary>
        /// The RGB components are doubles passed without clamping. The CMYK and separation variants
        /// below call separate table entries rather than converting to one colour form here.
        /// </summary>
        public int SetLineColor(double Red, double Green, double Blue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.VgJph1dxeJ(handle, Red, Green, Blue);
        }
        public int SetLineColorCMYK(double C, double M, double Y, double K)
        {
            if (functionTable == null)
                return 0;
            return functionTable.qDKpiRlP6L(handle, C, M, Y, K);
        }
        /// <summary>
        /// This method takes a colour name and a Tint instead of components; both are forwarded as
        /// given.
        /// </summary>
        public int SetLineColorSep(String ColorName, double Tint)
        {
            if (functionTable == null)
                return 0;
            return functionTable.ao9pQnFvZ8(handle, ColorName, Tint);
        }
        /// <summary>
        /// SetLineDash carries a single on/off pair as two doubles, while SetLineDashEx passes its
        /// whole pattern as one string.
        /// </summary>
        public int SetLineDash(double DashOn, double DashOff)
        {
            if (functionTable == null)
                return 0;
            return functionTable.tOFp6Be3Oq(handle, DashOn, DashOff);
        }
        public int SetLineDashEx(String DashValues)
        {
            if (functionTable == null)
                return 0;
            return functionTable.CttpeR0R0r(handle, DashValues);
        }
        public int SetLineJoin(int LineJoin)
        {
            if (functionTable == null)
                return 0;
            return functionTable.DQVpPRB3x5(handle, LineJoin);
        }
        public int SetLineShader(String ShaderName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.yvlppLoUII(handle, ShaderName);
        }
        public int SetLineWidth(double LineWidth)
        {
            if (functionTable == null)
                return 0;
            return functionTable.YQTpbwk07i(handle, LineWidth);
        }
        /// <summary>
        /// Index picks the markup annotation. The three colour components and Transparency follow
        /// as doubles in that order.
        /// </summary>
        public int SetMarkupAnnotStyle(int Index, double Red, double Green, double Blue, double Transparency)
        {
            if (functionTable == null)
                return 0;
            return functionTable.oVBpNcEUFu(handle, Index, Red, Green, Blue, Transparency);
        }
        /// <summary>
        /// The MeasureDict setters come in Count and Item pairs for bounds, GPTS and LPTS. Each
        /// Count method forwards NewCount, and each Item method forwards ItemIndex with one double.
        /// Nothing here checks ItemIndex against a count set earlier.
        /// </summary>
        public int SetMeasureDictBoundsCount(int MeasureDictID, int NewCount)
        {
            if (functionTable == null)
                return 0;
            return functionTable.jZLpmWMIRl(handle, MeasureDictID, NewCount);
        }
        public int SetMeasureDictBoundsItem(int MeasureDictID, int ItemIndex, double NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.MUSpDcSbcv(handle, MeasureDictID, ItemIndex, NewValue);
        }
        public int SetMeasureDictCoordinateSystem(int MeasureDictID, int CoordinateSystemID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.V19pyrLKu7(handle, MeasureDictID, CoordinateSystemID);
        }
        public int SetMeasureDictGPTSCount(int MeasureDictID, int NewCount)
        {
            if (functionTable == null)
                return 0;
            return functionTable.GXPp4wPuor(handle, MeasureDictID, NewCount);
        }
        public int SetMeasureDictGPTSItem(int MeasureDictID, int ItemIndex, double NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.NhhpBxgZJe(handle, MeasureDictID, ItemIndex, NewValue);
        }
        public int SetMeasureDictLPTSCount(int MeasureDictID, int NewCount)
        {
            if (functionTable == null)
                return 0;
            return functionTable.vm0pnOVAZt(handle, MeasureDictID, NewCount);
        }
        public int SetMeasureDictLPTSItem(int MeasureDictID, int ItemIndex, double NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.ghIpEfNfCw(handle, MeasureDictID, ItemIndex, NewValue);
        }
        /// <summary>
        /// The three unit arguments are forwarded as ints after MeasureDictID, in linear, area,
        /// angular order.
        /// </summary>
        public int SetMeasureDictPDU(int MeasureDictID, int LinearUnit, int AreaUnit, int AngularUnit)
        {
            if (functionTable == null)
                return 0;
            return functionTable.V7TpAqJOMh(handle, MeasureDictID, LinearUnit, AreaUnit, AngularUnit);
        }
        public int SetMeasurementUnits(int MeasurementUnits)
        {
            if (functionTable == null)
                return 0;
            return functionTable.HN5pl4W3I0(handle, MeasurementUnits);
        }
        public int SetNeedAppearances(int NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.BZKpRi5qf6(handle, NewValue);
        }
        /// <summary>
        /// This method stages Source through the same pin, pointer, setter and release sequence as
        /// SetHeaderCommentsFromString. ObjectNumber takes no part in the staging and is only
        /// handed to the setter.
        /// </summary>
        public int SetObjectFromString(int ObjectNumber, byte[] Source)
        {
            if (functionTable == null)
                return 0;
            GCHandle handlePinnedSource = GCHandle.Alloc(Source, GCHandleType.Pinned);
            IntPtr SourcePinned = functionTable.LUrczqbmFA(handle, Source.Length);
            functionTable.mSDcDRMp4K(handle, SourcePinned, handlePinnedSource.AddrOfPinnedObject(), Source.Length);
            // ObjectNumber precedes the native pointer in the setter call. The result is again
            // captured before cleanup.
            int nResult = functionTable.IUCpqGm96w(handle, ObjectNumber, SourcePinned);
            functionTable.DGR6xa7lwN(handle, SourcePinned);
            handlePinnedSource.Free();
            return nResult;
        }
        public int SetOpenActionDestination(int OpenPage, int Zoom)
        {
            if (functionTable == null)
                return 0;
            return functionTable.UwhpHYstsA(handle, OpenPage, Zoom);
        }
        /// <summary>
        /// Adds a DestType and a Left, Top, Right, Bottom rectangle to the OpenPage and Zoom that
        /// SetOpenActionDestination takes. All seven values pass through unchanged.
        /// </summary>
        public int SetOpenActionDestinationFull(int OpenPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
        {
            if (functionTable == null)
                return 0;
            return functionTable.hVypZMyhAW(handle, OpenPage, Zoom, DestType, Left, Top, Right, Bottom);
        }
        /// <summary>
        /// The script text is forwarded as one string, with no escaping or length check in this
        /// layer.
        /// </summary>
        public int SetOpenActionJavaScript(String JavaScript)
        {
            if (functionTable == null)
                return 0;
            return functionTable.OFApx79y6x(handle, JavaScript);
        }
        public int SetOpenActionMenu(String MenuItem)
        {
            if (functionTable == null)
                return 0;
            return functionTable.W4jpdMpsgP(handle, MenuItem);
        }
        /// <summary>
        /// The config ID and group ID come first, then NewLocked. SetOptionalContentConfigState has
        /// the same shape with NewState.
        /// </summary>
        public int SetOptionalContentConfigLocked(int OptionalContentConfigID, int OptionalContentGroupID, int NewLocked)
        {
            if (functionTable == null)
                return 0;
            return functionTable.oDEpoRitkG(handle, OptionalContentConfigID, OptionalContentGroupID, NewLocked);
        }
        public int SetOptionalContentConfigState(int OptionalContentConfigID, int OptionalContentGroupID, int NewState)
        {
            if (functionTable == null)
                return 0;
            return functionTable.HD0p0rL03R(handle, OptionalContentConfigID, OptionalContentGroupID, NewState);
        }
        public int SetOptionalContentGroupName(int OptionalContentGroupID, String NewGroupName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.EKHpU26f8E(handle, OptionalContentGroupID, NewGroupName);
        }
        public int SetOptionalContentGroupPrintable(int OptionalContentGroupID, int Printable)
        {
            if (functionTable == null)
                return 0;
            return functionTable.eFap2ht6aU(handle, OptionalContentGroupID, Printable);
        }
        public int SetOptionalContentGroupVisible(int OptionalContentGroupID, int Visible)
        {
            if (functionTable == null)
                return 0;
            return functionTable.sfMpSr6Ud9(handle, OptionalContentGroupID, Visible);
        }
        public int SetOrigin(int Origin)
        {
            if (functionTable == null)
                return 0;
            return functionTable.qEppWlQhf3(handle, Origin);
        }
        /// <summary>
        /// OutlineID selects the outline item, and the colour components are doubles, as in the
        /// line colour setter.
        /// </summary>
        public int SetOutlineColor(int OutlineID, double Red, double Green, double Blue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.qPIprCvljX(handle, OutlineID, Red, Green, Blue);
        }
        /// <summary>
        /// DestPage is an int and DestPosition a double. SetOutlineDestinationZoom takes the same
        /// two values and adds Zoom after them.
        /// </summary>
        public int SetOutlineDestination(int OutlineID, int DestPage, double DestPosition)
        {
            if (functionTable == null)
                return 0;
            return functionTable.g27pfY9l3q(handle, OutlineID, DestPage, DestPosition);
        }
        /// <summary>
        /// The rectangle here is given by its Right and Bottom edges. SetPageBox and
        /// SetSignProcessFieldBounds instead take Width and Height after Left and Top.
        /// </summary>
        public int SetOutlineDestinationFull(int OutlineID, int DestPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
        {
            if (functionTable == null)
                return 0;
            return functionTable.Qu9pKJltMY(handle, OutlineID, DestPage, Zoom, DestType, Left, Top, Right, Bottom);
        }
        public int SetOutlineDestinationZoom(int OutlineID, int DestPage, double DestPosition, int Zoom)
        {
            if (functionTable == null)
                return 0;
            return functionTable.raSpIRTl1v(handle, OutlineID, DestPage, DestPosition, Zoom);
        }
        public int SetOutlineJavaScript(int OutlineID, String JavaScript)
        {
            if (functionTable == null)
                return 0;
            return functionTable.NrQptmLjMK(handle, OutlineID, JavaScript);
        }
        public int SetOutlineNamedDestination(int OutlineID, String DestName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.Naop8XELpH(handle, OutlineID, DestName);
        }
        public int SetOutlineOpenFile(int OutlineID, String FileName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.vi1p5r9SBq(handle, OutlineID, FileName);
        }
        /// <summary>
        /// The table call carries eleven values including the handle. FileName, the destination
        /// rectangle and the NewWindow flag pass in declaration order.
        /// </summary>
        public int SetOutlineRemoteDestination(int OutlineID, String FileName, int OpenPage, int Zoom, int DestType, double PntLeft, double PntTop, double PntRight, double PntBottom, int NewWindow)
        {
            if (functionTable == null)
                return 0;
            return functionTable.cipps564dk(handle, OutlineID, FileName, OpenPage, Zoom, DestType, PntLeft, PntTop, PntRight, PntBottom, NewWindow);
        }
        public int SetOutlineStyle(int OutlineID, int SetItalic, int SetBold)
        {
            if (functionTable == null)
                return 0;
            return functionTable.lkLpgCGhg6(handle, OutlineID, SetItalic, SetBold);
        }
        public int SetOutlineTitle(int OutlineID, String NewTitle)
        {
            if (functionTable == null)
                return 0;
            return functionTable.LyEpG3lWB6(handle, OutlineID, NewTitle);
        }
        public int SetOutlineWebLink(int OutlineID, String Link)
        {
            if (functionTable == null)
                return 0;
            return functionTable.YYwpkvi6WT(handle, OutlineID, Link);
        }
        public int SetOverprint(int StrokingOverprint, int OtherOverprint, int OverprintMode)
        {
            if (functionTable == null)
                return 0;
            return functionTable.Lwap9bI8iG(handle, StrokingOverprint, OtherOverprint, OverprintMode);
        }
        public int SetPDFAMode(int NewMode)
        {
            if (functionTable == null)
                return 0;
            return functionTable.D85pTTm8dK(handle, NewMode);
        }
        /// <summary>
        /// Despite the Byte names the components are ints, and values outside 0 to 255 are not
        /// rejected here.
        /// </summary>
        public int SetPNGTransparencyColor(int RedByte, int GreenByte, int BlueByte)
        {
            if (functionTable == null)
                return 0;
            return functionTable.luBpCntyRx(handle, RedByte, GreenByte, BlueByte);
        }
        public int SetPageActionMenu(String MenuItem)
        {
            if (functionTable == null)
                return 0;
            return functionTable.OX3pX0o04E(handle, MenuItem);
        }
        /// <summary>
        /// BoxType is forwarded together with a Left, Top, Width, Height rectangle, all unchanged.
        /// </summary>
        public int SetPageBox(int BoxType, double Left, double Top, double Width, double Height)
        {
            if (functionTable == null)
                return 0;
            return functionTable.q16p7csN39(handle, BoxType, Left, Top, Width, Height);
        }
        public int SetPageContentFromString(byte[] Source)
        {
            if (functionTable == null)
                return 0;
            GCHandle handlePinnedSource = GCHandle.Alloc(Source, GCHandleType.Pinned);
            IntPtr SourcePinned = functionTable.LUrczqbmFA(handle, Source.Length);
            functionTable.mSDcDRMp4K(handle, SourcePinned, handlePinnedSource.AddrOfPinnedObject(), Source.Length);
            // The page content setter receives the native pointer holding the staged bytes. Its
            // result is stored before the pointer is released and the array unpinned.
            int nResult = functionTable.aqhpOL1fg6(handle, SourcePinned);
            functionTable.DGR6xa7lwN(handle, SourcePinned);
            handlePinnedSource.Free();
            return nResult;
        }
        /// <summary>
        /// Width and height are forwarded as a pair of doubles. SetPageSize below takes a paper
        /// name string instead.
        /// </summary>
        public int SetPageDimensions(double NewPageWidth, double NewPageHeight)
        {
            if (functionTable == null)
                return 0;
            return functionTable.s0BpJ34Pyo(handle, NewPageWidth, NewPageHeight);
        }
        public int SetPageLayout(int NewPageLayout)
        {
            if (functionTable == null)
                return 0;
            return functionTable.wccpasEwK7(handle, NewPageLayout);
        }
        public int SetPageMode(int NewPageMode)
        {
            if (functionTable == null)
                return 0;
            return functionTable.UPXpYfUqM2(handle, NewPageMode);
        }
        public int SetPageSize(String PaperName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.O8rpuX8Gjf(handle, PaperName);
        }
        /// <summary>
        /// This method takes no arguments besides the instance handle, so its result depends only
        /// on that handle and the table.
        /// </summary>
        public int SetPageThumbnail()
        {
            if (functionTable == null)
                return 0;
            return functionTable.gX9pL8D9ed(handle);
        }
        public int SetPageTransparencyGroup(int CS, int Isolate, int Knockout)
        {
            if (functionTable == null)
                return 0;
            return functionTable.XZZp35jF1L(handle, CS, Isolate, Knockout);
        }
        public int SetPrecision(int NewPrecision)
        {
            if (functionTable == null)
                return 0;
            return functionTable.J58pVF8ZuE(handle, NewPrecision);
        }
        /// <summary>
        /// This is the byte-array variant for printer settings. Source is staged exactly as in
        /// SetHeaderCommentsFromString and must likewise be non-null.
        /// </summary>
        public int SetPrinterDevModeFromString(byte[] Source)
        {
            if (functionTable == null)
                return 0;
            GCHandle handlePinnedSource = GCHandle.Alloc(Source, GCHandleType.Pinned);
            IntPtr SourcePinned = functionTable.LUrczqbmFA(handle, Source.Length);
            functionTable.mSDcDRMp4K(handle, SourcePinned, handlePinnedSource.AddrOfPinnedObject(), Source.Length);
            // Only the native pointer reaches the printer setter. Its int result is returned after
            // both cleanup steps.
            int nResult = functionTable.i9cpwwLJSH(handle, SourcePinned);
            functionTable.DGR6xa7lwN(handle, SourcePinned);
            handlePinnedSource.Free();
            return nResult;
        }
        public int SetRenderCropType(int NewCropType)
        {
            if (functionTable == null)
                return 0;
            return functionTable.IhJpzFydL8(handle, NewCropType);
        }
        public int SetRenderDCErasePage(int NewErasePage)
        {
            if (functionTable == null)
                return 0;
            return functionTable.z9ybjPg3xh(handle, NewErasePage);
        }
        /// <summary>
        /// These offsets are ints, unlike the double scale values taken by SetRenderScale and
        /// SetScale.
        /// </summary>
        public int SetRenderDCOffset(int NewOffsetX, int NewOffsetY)
        {
            if (functionTable == null)
                return 0;
            return functionTable.VMAbcWRCuP(handle, NewOffsetX, NewOffsetY);
        }
        public int SetRenderOptions(int OptionID, int NewValue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.VCTbvRD73n(handle, OptionID, NewValue);
        }
        /// <summary>
        /// SetRenderScale and SetScale each take one double but call different table entries, so
        /// the two are not interchangeable here.
        /// </summary>
        public int SetRenderScale(double NewScale)
        {
            if (functionTable == null)
                return 0;
            return functionTable.nZXb1QAwJE(handle, NewScale);
        }
        public int SetScale(double NewScale)
        {
            if (functionTable == null)
                return 0;
            return functionTable.kaMbMp0QYm(handle, NewScale);
        }
        /// <summary>
        /// Every SignProcess setter takes SignProcessID first. This layer enforces no call order
        /// between them.
        /// </summary>
        public int SetSignProcessField(int SignProcessID, String SignatureFieldName)
        {
            if (functionTable == null)
                return 0;
            return functionTable.d3XbFxDjpF(handle, SignProcessID, SignatureFieldName);
        }
        /// <summary>
        /// Left, Top, Width and Height for SignProcessID's field are forwarded unchanged as
        /// doubles.
        /// </summary>
        public int SetSignProcessFieldBounds(int SignProcessID, double Left, double Top, double Width, double Height)
        {
            if (functionTable == null)
                return 0;
            return functionTable.Pjabh3C81K(handle, SignProcessID, Left, Top, Width, Height);
        }
        public int SetSignProcessFieldImageFromFile(int SignProcessID, String ImageFileName, int Options)
        {
            if (functionTable == null)
                return 0;
            return functionTable.s1abi8SWUT(handle, SignProcessID, ImageFileName, Options);
        }
        public int SetSignProcessFieldPage(int SignProcessID, int SignaturePage)
        {
            if (functionTable == null)
                return 0;
            return functionTable.VK2bQFqZDx(handle, SignProcessID, SignaturePage);
        }
        /// <summary>
        /// Three strings follow SignProcessID in Reason, Location, ContactInfo order. Because all
        /// three share a type, swapped arguments at a call site would not be caught here.
        /// </summary>
        public int SetSignProcessInfo(int SignProcessID, String Reason, String Location, String ContactInfo)
        {
            if (functionTable == null)
                return 0;
            return functionTable.oO9b6X5yDu(handle, SignProcessID, Reason, Location, ContactInfo);
        }
        public int SetSignProcessKeyset(int SignProcessID, int KeysetID)
        {
            if (functionTable == null)
                return 0;
            return functionTable.rM8beCZUK2(handle, SignProcessID, KeysetID);
        }
        /// <summary>
        /// The file name and password strings are passed along as given; this layer neither reads
        /// the file nor keeps the password.
        /// </summary>
        public int SetSignProcessPFXFromFile(int SignProcessID, String PFXFileName, String PFXPassword)
        {
            if (functionTable == null)
                return 0;
            return functionTable.Nx9bPAjmuP(handle, SignProcessID, PFXFileName, PFXPassword);
        }
        /// <summary>
        /// SignatureLength is an int forwarded with no lower or upper bound.
        /// </summary>
        public int SetSignProcessPassthrough(int SignProcessID, int SignatureLength)
        {
            if (functionTable == null)
                return 0;
            return functionTable.Tbdbp867kI(handle, SignProcessID, SignatureLength);
        }
        public int SetSignProcessSubFilter(int SignProcessID, int SubFilter)
        {
            if (functionTable == null)
                return 0;
            return functionTable.RP7bbT347r(handle, SignProcessID, SubFilter);
        }
        public int SetTabOrderMode(String Mode)
        {
            if (functionTable == null)
                return 0;
            return functionTable.P6jbNl3tra(handle, Mode);
        }
        /// <summary>
        /// BorderIndex follows TableID directly. The CMYK variant below replaces the three RGB
        /// doubles with four components.
        /// </summary>
        public int SetTableBorderColor(int TableID, int BorderIndex, double Red, double Green, double Blue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.aCGbmlZ1jy(handle, TableID, BorderIndex, Red, Green, Blue);
        }
        public int SetTableBorderColorCMYK(int TableID, int BorderIndex, double C, double M, double Y, double K)
        {
            if (functionTable == null)
                return 0;
            return functionTable.dKlbDy2TuF(handle, TableID, BorderIndex, C, M, Y, K);
        }
        public int SetTableBorderWidth(int TableID, int BorderIndex, double NewWidth)
        {
            if (functionTable == null)
                return 0;
            return functionTable.lvjbyALXeu(handle, TableID, BorderIndex, NewWidth);
        }
        /// <summary>
        /// The cell range is given as FirstRow, FirstColumn, then LastRow, LastColumn, that is,
        /// corner by corner rather than rows then columns. The table cell setters below use the
        /// same order.
        /// </summary>
        public int SetTableCellAlignment(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int NewCellAlignment)
        {
            if (functionTable == null)
                return 0;
            return functionTable.S12b4MldLX(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, NewCellAlignment);
        }
        /// <summary>
        /// This method uses the same corner-ordered range as SetTableCellAlignment, followed by
        /// three RGB doubles.
        /// </summary>
        public int SetTableCellBackgroundColor(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double Red, double Green, double Blue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.XhgbBEfHdM(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, Red, Green, Blue);
        }
        public int SetTableCellBackgroundColorCMYK(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double C, double M, double Y, double K)
        {
            if (functionTable == null)
                return 0;
            return functionTable.UnYbnRBOYg(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, C, M, Y, K);
        }
        /// <summary>
        /// Here BorderIndex sits between the cell range and the colour, whereas in
        /// SetTableBorderColor it directly follows TableID.
        /// </summary>
        public int SetTableCellBorderColor(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double Red, double Green, double Blue)
        {
            if (functionTable == null)
                return 0;
            return functionTable.B6rbEKnjDL(handle, TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, Red, Green, Blue);
        }
    }
}
