namespace Talvodor.Pdf
{
    /// <summary>
    /// Specifies the preferred layout for viewing.
    /// </summary>
    public enum PDFPageLayout
    {
      /// View single page.
      ePageLayoutSinglePage,
      /// View one column.
      ePageLayoutOneColumn,
      /// View left column of two columns.
      ePageLayoutTwoColumnLeft,
      /// View right column of two columns.
      ePageLayoutTwoColumnRight,
      /// View two pages, the first page is on the left.
      ePageLayoutTwoPageLeft,
      /// View two pages, the first page is on the right.
      ePageLayoutTwoPageRight
    };

    /// <summary>
    /// Specifies how the document is displayed when opened.
    /// </summary>
    public enum PDFPageMode
    {
      /// Neither outlines nor thumbnails visible.
      ePageModeUseNone,
      /// Outlines visible.
      ePageModeUseOutlines,
      /// Thumbnails visible.
      ePageModeUseThumbs,
      /// Full screen mode.
      ePageModeFullScreen,
      /// Optional content panel visible.
      ePageModeUseOC,
      /// Attachments panel visible.
      ePageModeUseAttachments
    };
}
