namespace Elvetia.NORVATEC.Contract
{
    public interface INorvatecViewer
    {
        /// <summary>
        /// Show the xml with the specified .xsl
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type">xml/pdf/rtf</param>
        /// <param name="printButton"></param>
        /// <param name="deleteButton"></param>
        /// <param name="xsl"></param>
        /// <param name="customButton1"></param>
        /// <param name="customButton2"></param>
        /// <param name="customButton3"></param>
        /// <returns></returns>
        string NorvatecPreview(string data, string type, bool deleteButton = false, string xsl = "",
            bool printButton = false, string customButton1 = "", string customButton2 = "", string customButton3 = "");
    }
}
