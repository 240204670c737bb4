// Lets the PDF tests reach the part's internal classes.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Pdf.Tests")]
