namespace TextModels
{
    /// <summary>
    /// Holds a title and subtitle; both start as null until set, and setters store any value,
    /// including null.
    /// </summary>
    internal class LabelPair
    {
        private string title;

        private string subtitle;

        public string GetTitle()
        {
            return this.title;
        }

        /// <summary>
        /// No validation or trimming; the getter later returns exactly this value.
        /// </summary>
        public void SetTitle(string c)
        {
            this.title = c;
        }

        public string GetSubtitle()
        {
            return this.subtitle;
        }

        public void SetSubtitle(string c)
        {
            this.subtitle = c;
        }
    }
}
