/*
 * Two document formats; a field left unassigned defaults to XML.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum DocumentType
    {
        XML,
        PDF
    }
}
