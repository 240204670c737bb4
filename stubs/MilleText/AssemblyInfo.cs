// Stand-in for the MilleText PDF library: lets the PDF tests reach its internal classes.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Pdf.Tests")]
