namespace ElvaTor
{
    /// <summary>
    /// Wrappers the engines call that the other parts of this class lack, in their form.
    /// </summary>
    public partial class PDFLibrary
    {
        public int DeletePages(int StartPage, int PageCount)
        {
            if (functionTable == null) return (0);
            return functionTable.DeletePages(handle, StartPage, PageCount);
        }
        public int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height)
        {
            if (functionTable == null) return (0);
            return functionTable.DrawCapturedPage(handle, CaptureID, Left, Top, Width, Height);
        }
        public int DrawImage(double Left, double Top, double Width, double Height)
        {
            if (functionTable == null) return (0);
            return functionTable.DrawImage(handle, Left, Top, Width, Height);
        }
    }
}
