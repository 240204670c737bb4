/*
 * Forwards read-only queries about forms, fonts, HTML text, images, measure dictionaries,
 * outlines, optional content, pages, printers, signing, string lists, tables and text blocks to
 * delegates on functionTable, always passing this instance's handle first. Every method checks
 * functionTable first and, when it is null, returns 0, an empty string or an empty byte array
 * without calling anything. Text results come back as pointers that ReadUnicodeString turns into
 * strings. Binary results are copied into managed arrays using a length fetched by a second call
 * on the same handle. One method sends bytes inward through a native buffer that is created,
 * filled, used and released in that order.
 */
namespace ElvaTor
{
	public partial class PDFLibrary
	{
		/// <summary>
		/// Index and ValueKey pass through unchanged and are not range-checked here. The 0 returned
		/// when functionTable is null looks the same as a genuine 0 from the delegate, so a caller
		/// cannot tell the two apart from the result alone.
		/// </summary>
		public int GetFormFieldTextFlags(int Index, int ValueKey)
		{
			if (functionTable is null) return 0;
			return functionTable._GetFormFieldTextFlags(handle, Index, ValueKey);
		}

		/// <summary>
		/// The size comes back as a double straight from the delegate. The null-table fallback is
		/// 0.0.
		/// </summary>
		public double GetFormFieldTextSize(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetFormFieldTextSize(handle, Index);
		}

		/// <summary>
		/// The delegate returns a pointer, and ReadUnicodeString builds the managed string from it.
		/// The fallback "" is indistinguishable from a field whose title is empty.
		/// </summary>
		public string GetFormFieldTitle(int Index)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetFormFieldTitle(handle, Index));
		}

		/// <summary>
		/// The type comes back as a raw int. No mapping or validation is applied here.
		/// </summary>
		public int GetFormFieldType(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetFormFieldType(handle, Index);
		}

		/// <summary>
		/// The value follows the same pointer-to-string path as the title getter. An empty result
		/// and a missing functionTable both yield "".
		/// </summary>
		public string GetFormFieldValue(int Index)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetFormFieldValue(handle, Index));
		}

		/// <summary>
		/// Looks the field up by its Title string instead of by index. Whatever pointer the
		/// delegate returns, including for a title that matches nothing, is handed to
		/// ReadUnicodeString.
		/// </summary>
		public string GetFormFieldValueByTitle(string Title)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetFormFieldValueByTitle(handle, Title));
		}

		/// <summary>
		/// Returns the delegate's int unchanged and does not convert it to a bool.
		/// </summary>
		public int GetFormFieldVisible(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetFormFieldVisible(handle, Index);
		}

		/// <summary>
		/// ActionType is a string forwarded as-is next to the index. It selects which link text the
		/// delegate returns.
		/// </summary>
		public string GetFormFieldWebLink(int Index, string ActionType)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetFormFieldWebLink(handle, Index, ActionType));
		}

		/// <summary>
		/// The count comes from the delegate. The valid FontIndex range for GetFormFontName is not
		/// enforced in this code.
		/// </summary>
		public int GetFormFontCount()
		{
			if (functionTable is null) return 0;
			return functionTable._GetFormFontCount(handle);
		}

		/// <summary>
		/// FontIndex is forwarded without a bounds check against GetFormFontCount.
		/// </summary>
		public string GetFormFontName(int FontIndex)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetFormFontName(handle, FontIndex));
		}

		/// <summary>
		/// PackageName is a string key passed straight through. The script text returns through
		/// ReadUnicodeString.
		/// </summary>
		public string GetGlobalJavaScript(string PackageName)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetGlobalJavaScript(handle, PackageName));
		}

		/// <summary>
		/// Width is the layout width the delegate measures against. The height is computed entirely
		/// on the native side.
		/// </summary>
		public double GetHTMLTextHeight(double Width, string HTMLText)
		{
			if (functionTable is null) return 0;
			return functionTable._GetHTMLTextHeight(handle, Width, HTMLText);
		}

		/// <summary>
		/// Takes the same Width and HTMLText pair as the height query. Calling both with identical
		/// arguments gives two measurements of the same layout.
		/// </summary>
		public int GetHTMLTextLineCount(double Width, string HTMLText)
		{
			if (functionTable is null) return 0;
			return functionTable._GetHTMLTextLineCount(handle, Width, HTMLText);
		}

		/// <summary>
		/// MaxWidth is an upper bound passed through, and the returned double is whatever width the
		/// delegate reports.
		/// </summary>
		public double GetHTMLTextWidth(double MaxWidth, string HTMLText)
		{
			if (functionTable is null) return 0;
			return functionTable._GetHTMLTextWidth(handle, MaxWidth, HTMLText);
		}

		/// <summary>
		/// Maps an index to an ID using the delegate. No caching happens here, so repeated calls
		/// cross into the delegate each time.
		/// </summary>
		public int GetImageID(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetImageID(handle, Index);
		}

		/// <summary>
		/// ImageListID is forwarded unchanged, and the count comes back from the delegate.
		/// </summary>
		public int GetImageListCount(int ImageListID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetImageListCount(handle, ImageListID);
		}

		/// <summary>
		/// Returns binary data rather than text, so the pointer is not passed to ReadUnicodeString.
		/// Its bytes are copied verbatim using a separately queried length.
		/// </summary>
		public byte[] GetImageListItemDataToString(int ImageListID, int ImageIndex, int Options)
		{
			if (functionTable is null) return new byte[0];
			System.IntPtr result = functionTable._GetImageListItemDataToString(handle, ImageListID, ImageIndex, Options);
			// The length comes from a call that takes only the handle, so it can describe only
			// what the handle currently holds. It must run right after the producing call, with no
			// other call on this instance in between.
			int resultLength = functionTable._GetStringResultLength(handle);
			// For example, if the reported length is 4, a 4-byte array is allocated and
			// Marshal.Copy fills bytes 0 to 3 from result. A length of 0 yields an empty array.
			byte[] resultData = new byte[resultLength];
			System.Runtime.InteropServices.Marshal.Copy(result, resultData, 0, resultLength);
			return resultData;
		}

		/// <summary>
		/// PropertyID picks the property, and this overload returns it as a double. The int
		/// overload below takes the same three arguments.
		/// </summary>
		public double GetImageListItemDblProperty(int ImageListID, int ImageIndex, int PropertyID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetImageListItemDblProperty(handle, ImageListID, ImageIndex, PropertyID);
		}

		/// <summary>
		/// Same addressing as the double overload. Only the return type of the delegate differs.
		/// </summary>
		public int GetImageListItemIntProperty(int ImageListID, int ImageIndex, int PropertyID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetImageListItemIntProperty(handle, ImageListID, ImageIndex, PropertyID);
		}

		public int GetImageMeasureDict()
		{
			if (functionTable is null) return 0;
			return functionTable._GetImageMeasureDict(handle);
		}

		/// <summary>
		/// FileName is forwarded as a string. Any file access happens in the delegate, not here.
		/// </summary>
		public int GetImagePageCount(string FileName)
		{
			if (functionTable is null) return 0;
			return functionTable._GetImagePageCount(handle, FileName);
		}

		/// <summary>
		/// Accepts the image bytes in memory instead of a file name. The managed array is copied
		/// into a native buffer before the count is requested.
		/// </summary>
		public int GetImagePageCountFromString(byte[] Source)
		{
			if (functionTable is null) return 0;
			// Pinning keeps Source at a fixed address so AddrOfPinnedObject stays valid while
			// _SetStringData copies from it.
			System.Runtime.InteropServices.GCHandle sourceHandle = System.Runtime.InteropServices.GCHandle.Alloc(Source, System.Runtime.InteropServices.GCHandleType.Pinned);
			// The buffer is sized to Source.Length. For a 1000-byte array, a 1000-byte native
			// buffer is requested before any data is copied.
			System.IntPtr sourceBuffer = functionTable._InitializeSetStringBuffer(handle, Source.Length);
			// Copies Source.Length bytes from the pinned array into the native buffer. The query
			// below reads from the buffer, not from Source.
			functionTable._SetStringData(handle, sourceBuffer, sourceHandle.AddrOfPinnedObject(), Source.Length);
			// Only the buffer pointer is passed. The count is computed from the data copied in the
			// previous step.
			int result = functionTable._GetImagePageCountFromString(handle, sourceBuffer);
			// Released only after the query has returned, because the query reads from this
			// buffer.
			functionTable._ReleaseSetStringBuffer(handle, sourceBuffer);
			// The pin is dropped last. This frees the garbage collector to move or collect Source
			// again.
			sourceHandle.Free();
			return result;
		}

		public int GetImagePtDataDict()
		{
			if (functionTable is null) return 0;
			return functionTable._GetImagePtDataDict(handle);
		}

		/// <summary>
		/// Key is an int selector forwarded unchanged. The text result comes through
		/// ReadUnicodeString.
		/// </summary>
		public string GetInformation(int Key)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetInformation(handle, Key));
		}

		/// <summary>
		/// CharsetIndex and Options are passed through. All returned font names arrive as a single
		/// string.
		/// </summary>
		public string GetInstalledFontsByCharset(int CharsetIndex, int Options)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetInstalledFontsByCharset(handle, CharsetIndex, Options));
		}

		/// <summary>
		/// Same shape as the charset variant, but keyed by CodePage.
		/// </summary>
		public string GetInstalledFontsByCodePage(int CodePage, int Options)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetInstalledFontsByCodePage(handle, CodePage, Options));
		}

		/// <summary>
		/// CharPair is passed as a string, and the delegate decides how many characters it reads
		/// from it.
		/// </summary>
		public int GetKerning(string CharPair)
		{
			if (functionTable is null) return 0;
			return functionTable._GetKerning(handle, CharPair);
		}

		/// <summary>
		/// Takes no arguments beyond the handle. All names return together in one string.
		/// </summary>
		public string GetLatestPrinterNames()
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetLatestPrinterNames(handle));
		}

		/// <summary>
		/// Returned as an int straight from the delegate.
		/// </summary>
		public int GetMaxObjectNumber()
		{
			if (functionTable is null) return 0;
			return functionTable._GetMaxObjectNumber(handle);
		}

		/// <summary>
		/// Pairs with GetMeasureDictBoundsItem. ItemIndex values there are not checked against this
		/// count.
		/// </summary>
		public int GetMeasureDictBoundsCount(int MeasureDictID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictBoundsCount(handle, MeasureDictID);
		}

		/// <summary>
		/// Each call returns a single double. Reading every bound takes one call per index up to
		/// the count above.
		/// </summary>
		public double GetMeasureDictBoundsItem(int MeasureDictID, int ItemIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictBoundsItem(handle, MeasureDictID, ItemIndex);
		}

		public int GetMeasureDictCoordinateSystem(int MeasureDictID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictCoordinateSystem(handle, MeasureDictID);
		}

		public int GetMeasureDictDCSDict(int MeasureDictID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictDCSDict(handle, MeasureDictID);
		}

		public int GetMeasureDictGCSDict(int MeasureDictID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictGCSDict(handle, MeasureDictID);
		}

		/// <summary>
		/// Pairs with GetMeasureDictGPTSItem, which returns one double per ItemIndex.
		/// </summary>
		public int GetMeasureDictGPTSCount(int MeasureDictID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictGPTSCount(handle, MeasureDictID);
		}

		public double GetMeasureDictGPTSItem(int MeasureDictID, int ItemIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictGPTSItem(handle, MeasureDictID, ItemIndex);
		}

		/// <summary>
		/// Pairs with GetMeasureDictLPTSItem, following the same count-then-item pattern as GPTS.
		/// </summary>
		public int GetMeasureDictLPTSCount(int MeasureDictID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictLPTSCount(handle, MeasureDictID);
		}

		public double GetMeasureDictLPTSItem(int MeasureDictID, int ItemIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictLPTSItem(handle, MeasureDictID, ItemIndex);
		}

		/// <summary>
		/// UnitIndex selects the entry within the dictionary. The int result is returned as-is.
		/// </summary>
		public int GetMeasureDictPDU(int MeasureDictID, int UnitIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetMeasureDictPDU(handle, MeasureDictID, UnitIndex);
		}

		/// <summary>
		/// Looks up by DestName string. The int returned is whatever the delegate gives for that
		/// name.
		/// </summary>
		public int GetNamedDestination(string DestName)
		{
			if (functionTable is null) return 0;
			return functionTable._GetNamedDestination(handle, DestName);
		}

		/// <summary>
		/// Takes an OutlineID and returns an int from the delegate. Its previous, parent and next
		/// counterparts follow the same one-argument shape.
		/// </summary>
		public int GetNextOutline(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetNextOutline(handle, OutlineID);
		}

		public int GetObjectCount()
		{
			if (functionTable is null) return 0;
			return functionTable._GetObjectCount(handle);
		}

		/// <summary>
		/// ObjectNumber is forwarded unchanged. The result is the delegate's int with no
		/// interpretation here.
		/// </summary>
		public int GetObjectDecodeError(int ObjectNumber)
		{
			if (functionTable is null) return 0;
			return functionTable._GetObjectDecodeError(handle, ObjectNumber);
		}

		/// <summary>
		/// Uses the same pointer-plus-length copy as the other byte-array getters, so the length
		/// query must directly follow.
		/// </summary>
		public byte[] GetObjectToString(int ObjectNumber)
		{
			if (functionTable is null) return new byte[0];
			System.IntPtr result = functionTable._GetObjectToString(handle, ObjectNumber);
			int resultLength = functionTable._GetStringResultLength(handle);
			byte[] resultData = new byte[resultLength];
			System.Runtime.InteropServices.Marshal.Copy(result, resultData, 0, resultLength);
			return resultData;
		}

		public int GetOpenActionDestination()
		{
			if (functionTable is null) return 0;
			return functionTable._GetOpenActionDestination(handle);
		}

		/// <summary>
		/// The script text is read through ReadUnicodeString. Without functionTable the result is
		/// "".
		/// </summary>
		public string GetOpenActionJavaScript()
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetOpenActionJavaScript(handle));
		}

		public int GetOptionalContentConfigCount()
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigCount(handle);
		}

		/// <summary>
		/// Both IDs are forwarded. The result is specific to that config and group pair.
		/// </summary>
		public int GetOptionalContentConfigLocked(int OptionalContentConfigID, int OptionalContentGroupID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigLocked(handle, OptionalContentConfigID, OptionalContentGroupID);
		}

		/// <summary>
		/// Pairs with the OrderItem getters below, which take ItemIndex values within this count.
		/// </summary>
		public int GetOptionalContentConfigOrderCount(int OptionalContentConfigID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigOrderCount(handle, OptionalContentConfigID);
		}

		public int GetOptionalContentConfigOrderItemID(int OptionalContentConfigID, int ItemIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigOrderItemID(handle, OptionalContentConfigID, ItemIndex);
		}

		/// <summary>
		/// Reads the label for one ItemIndex within the config's order list.
		/// </summary>
		public string GetOptionalContentConfigOrderItemLabel(int OptionalContentConfigID, int ItemIndex)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetOptionalContentConfigOrderItemLabel(handle, OptionalContentConfigID, ItemIndex));
		}

		public int GetOptionalContentConfigOrderItemLevel(int OptionalContentConfigID, int ItemIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigOrderItemLevel(handle, OptionalContentConfigID, ItemIndex);
		}

		public int GetOptionalContentConfigOrderItemType(int OptionalContentConfigID, int ItemIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigOrderItemType(handle, OptionalContentConfigID, ItemIndex);
		}

		/// <summary>
		/// Uses the same config-and-group addressing as the locked query, but returns a different
		/// int.
		/// </summary>
		public int GetOptionalContentConfigState(int OptionalContentConfigID, int OptionalContentGroupID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentConfigState(handle, OptionalContentConfigID, OptionalContentGroupID);
		}

		/// <summary>
		/// Maps an index to a group ID. That ID feeds the name, printable and visible getters that
		/// follow.
		/// </summary>
		public int GetOptionalContentGroupID(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentGroupID(handle, Index);
		}

		public string GetOptionalContentGroupName(int OptionalContentGroupID)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetOptionalContentGroupName(handle, OptionalContentGroupID));
		}

		public int GetOptionalContentGroupPrintable(int OptionalContentGroupID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentGroupPrintable(handle, OptionalContentGroupID);
		}

		public int GetOptionalContentGroupVisible(int OptionalContentGroupID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOptionalContentGroupVisible(handle, OptionalContentGroupID);
		}

		/// <summary>
		/// No arguments beyond the handle. The value depends only on the state held behind it.
		/// </summary>
		public int GetOrigin()
		{
			if (functionTable is null) return 0;
			return functionTable._GetOrigin(handle);
		}

		public int GetOutlineActionID(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlineActionID(handle, OutlineID);
		}

		/// <summary>
		/// ColorComponent selects one channel, so a full color takes one call per component.
		/// </summary>
		public double GetOutlineColor(int OutlineID, int ColorComponent)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlineColor(handle, OutlineID, ColorComponent);
		}

		public int GetOutlineDest(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlineDest(handle, OutlineID);
		}

		public int GetOutlineID(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlineID(handle, Index);
		}

		public string GetOutlineJavaScript(int OutlineID)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetOutlineJavaScript(handle, OutlineID));
		}

		public int GetOutlineObjectNumber(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlineObjectNumber(handle, OutlineID);
		}

		public string GetOutlineOpenFile(int OutlineID)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetOutlineOpenFile(handle, OutlineID));
		}

		public int GetOutlinePage(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlinePage(handle, OutlineID);
		}

		public int GetOutlineStyle(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetOutlineStyle(handle, OutlineID);
		}

		public string GetOutlineWebLink(int OutlineID)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetOutlineWebLink(handle, OutlineID));
		}

		/// <summary>
		/// Takes no page argument, so the box is read from whatever page the handle currently has
		/// in scope. BoxType and Dimension choose the value.
		/// </summary>
		public double GetPageBox(int BoxType, int Dimension)
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageBox(handle, BoxType, Dimension);
		}

		/// <summary>
		/// Options are forwarded, and the color-space list returns as one string.
		/// </summary>
		public string GetPageColorSpaces(int Options)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPageColorSpaces(handle, Options));
		}

		/// <summary>
		/// Copies the raw content bytes using the length query that immediately follows, as in the
		/// other byte getters.
		/// </summary>
		public byte[] GetPageContentToString()
		{
			if (functionTable is null) return new byte[0];
			System.IntPtr result = functionTable._GetPageContentToString(handle);
			int resultLength = functionTable._GetStringResultLength(handle);
			byte[] resultData = new byte[resultLength];
			System.Runtime.InteropServices.Marshal.Copy(result, resultData, 0, resultLength);
			return resultData;
		}

		/// <summary>
		/// Returns an int from the delegate. Options are passed through unchanged.
		/// </summary>
		public int GetPageImageList(int Options)
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageImageList(handle, Options);
		}

		public string GetPageJavaScript(string ActionType)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPageJavaScript(handle, ActionType));
		}

		public string GetPageLGIDictContent(int DictIndex)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPageLGIDictContent(handle, DictIndex));
		}

		/// <summary>
		/// Counts the dictionaries that GetPageLGIDictContent reads one DictIndex at a time.
		/// </summary>
		public int GetPageLGIDictCount()
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageLGIDictCount(handle);
		}

		public string GetPageLabel(int Page)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPageLabel(handle, Page));
		}

		public int GetPageLayout()
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageLayout(handle);
		}

		/// <summary>
		/// StartPage, EndPage and Options are forwarded. Metrics for the whole range come back as a
		/// single byte block.
		/// </summary>
		public byte[] GetPageMetricsToString(int StartPage, int EndPage, int Options)
		{
			if (functionTable is null) return new byte[0];
			System.IntPtr result = functionTable._GetPageMetricsToString(handle, StartPage, EndPage, Options);
			int resultLength = functionTable._GetStringResultLength(handle);
			byte[] resultData = new byte[resultLength];
			System.Runtime.InteropServices.Marshal.Copy(result, resultData, 0, resultLength);
			return resultData;
		}

		public int GetPageMode()
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageMode(handle);
		}

		/// <summary>
		/// Like the other page getters, takes no page number. ExtractOptions shapes the text
		/// returned by the delegate.
		/// </summary>
		public string GetPageText(int ExtractOptions)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPageText(handle, ExtractOptions));
		}

		public int GetPageViewPortCount()
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageViewPortCount(handle);
		}

		public int GetPageViewPortID(int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetPageViewPortID(handle, Index);
		}

		public int GetParentOutline(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetParentOutline(handle, OutlineID);
		}

		public int GetPrevOutline(int OutlineID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetPrevOutline(handle, OutlineID);
		}

		/// <summary>
		/// Five arguments are forwarded in order. The preview bytes are copied with the shared
		/// length query.
		/// </summary>
		public byte[] GetPrintPreviewBitmapToString(string PrinterName, int PreviewPage, int PrintOptions, int MaxDimension, int PreviewOptions)
		{
			if (functionTable is null) return new byte[0];
			System.IntPtr result = functionTable._GetPrintPreviewBitmapToString(handle, PrinterName, PreviewPage, PrintOptions, MaxDimension, PreviewOptions);
			int resultLength = functionTable._GetStringResultLength(handle);
			byte[] resultData = new byte[resultLength];
			System.Runtime.InteropServices.Marshal.Copy(result, resultData, 0, resultLength);
			return resultData;
		}

		public string GetPrinterBins(string PrinterName)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPrinterBins(handle, PrinterName));
		}

		/// <summary>
		/// PrinterName selects the printer. The returned block is copied byte for byte, not decoded
		/// as text.
		/// </summary>
		public byte[] GetPrinterDevModeToString(string PrinterName)
		{
			if (functionTable is null) return new byte[0];
			System.IntPtr result = functionTable._GetPrinterDevModeToString(handle, PrinterName);
			int resultLength = functionTable._GetStringResultLength(handle);
			byte[] resultData = new byte[resultLength];
			System.Runtime.InteropServices.Marshal.Copy(result, resultData, 0, resultLength);
			return resultData;
		}

		public string GetPrinterMediaTypes(string PrinterName)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPrinterMediaTypes(handle, PrinterName));
		}

		/// <summary>
		/// Like GetLatestPrinterNames, takes no arguments beyond the handle and returns one string.
		/// </summary>
		public string GetPrinterNames()
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetPrinterNames(handle));
		}

		public double GetRenderScale()
		{
			if (functionTable is null) return 0;
			return functionTable._GetRenderScale(handle);
		}

		/// <summary>
		/// ArrayPosition indexes into the byte range of the given sign process. The int is returned
		/// as-is.
		/// </summary>
		public int GetSignProcessByteRange(int SignProcessID, int ArrayPosition)
		{
			if (functionTable is null) return 0;
			return functionTable._GetSignProcessByteRange(handle, SignProcessID, ArrayPosition);
		}

		public int GetSignProcessResult(int SignProcessID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetSignProcessResult(handle, SignProcessID);
		}

		/// <summary>
		/// Pairs with GetStringListItem. Indexes up to this count are not enforced here.
		/// </summary>
		public int GetStringListCount(int StringListID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetStringListCount(handle, StringListID);
		}

		public string GetStringListItem(int StringListID, int ItemIndex)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetStringListItem(handle, StringListID, ItemIndex));
		}

		public string GetTabOrderMode()
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetTabOrderMode(handle));
		}

		/// <summary>
		/// Tag selects the property of the cell at RowNumber and ColumnNumber. The double, int and
		/// string variants share this addressing.
		/// </summary>
		public double GetTableCellDblProperty(int TableID, int RowNumber, int ColumnNumber, int Tag)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTableCellDblProperty(handle, TableID, RowNumber, ColumnNumber, Tag);
		}

		public int GetTableCellIntProperty(int TableID, int RowNumber, int ColumnNumber, int Tag)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTableCellIntProperty(handle, TableID, RowNumber, ColumnNumber, Tag);
		}

		/// <summary>
		/// Follows the same cell addressing as the numeric variants, with the result read through
		/// ReadUnicodeString.
		/// </summary>
		public string GetTableCellStrProperty(int TableID, int RowNumber, int ColumnNumber, int Tag)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetTableCellStrProperty(handle, TableID, RowNumber, ColumnNumber, Tag));
		}

		public int GetTableColumnCount(int TableID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTableColumnCount(handle, TableID);
		}

		/// <summary>
		/// Returns the delegate's int for TableID. Nothing is tracked on the managed side.
		/// </summary>
		public int GetTableLastDrawnRow(int TableID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTableLastDrawnRow(handle, TableID);
		}

		public int GetTableRowCount(int TableID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTableRowCount(handle, TableID);
		}

		public string GetTempPath()
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetTempPath(handle));
		}

		public double GetTextAscent()
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextAscent(handle);
		}

		/// <summary>
		/// BoundIndex selects one bound of block Index within the list, one double per call.
		/// </summary>
		public double GetTextBlockBound(int TextBlockListID, int Index, int BoundIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBlockBound(handle, TextBlockListID, Index, BoundIndex);
		}

		/// <summary>
		/// CharIndex addresses a single character inside block Index.
		/// </summary>
		public double GetTextBlockCharWidth(int TextBlockListID, int Index, int CharIndex)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBlockCharWidth(handle, TextBlockListID, Index, CharIndex);
		}

		/// <summary>
		/// ColorComponent picks one channel. GetTextBlockColorType is the accompanying int query
		/// for the same block.
		/// </summary>
		public double GetTextBlockColor(int TextBlockListID, int Index, int ColorComponent)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBlockColor(handle, TextBlockListID, Index, ColorComponent);
		}

		public int GetTextBlockColorType(int TextBlockListID, int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBlockColorType(handle, TextBlockListID, Index);
		}

		/// <summary>
		/// Bounds the Index values taken by the other TextBlock getters, though none of them check
		/// it.
		/// </summary>
		public int GetTextBlockCount(int TextBlockListID)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBlockCount(handle, TextBlockListID);
		}

		public string GetTextBlockFontName(int TextBlockListID, int Index)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetTextBlockFontName(handle, TextBlockListID, Index));
		}

		public double GetTextBlockFontSize(int TextBlockListID, int Index)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBlockFontSize(handle, TextBlockListID, Index);
		}

		/// <summary>
		/// Returns the block's text through ReadUnicodeString, or "" without functionTable.
		/// </summary>
		public string GetTextBlockText(int TextBlockListID, int Index)
		{
			if (functionTable is null) return "";
			return ReadUnicodeString(functionTable._GetTextBlockText(handle, TextBlockListID, Index));
		}

		/// <summary>
		/// Edge selects which bound is returned. Like the ascent and descent getters, it reads
		/// state behind the handle.
		/// </summary>
		public double GetTextBound(int Edge)
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextBound(handle, Edge);
		}

		/// <summary>
		/// Takes no arguments beyond the handle and returns the delegate's double, or 0.0 when
		/// functionTable is null.
		/// </summary>
		public double GetTextDescent()
		{
			if (functionTable is null) return 0;
			return functionTable._GetTextDescent(handle);
		}
	}
}
