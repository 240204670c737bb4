/*
 * Turns XML data plus an XSLT stylesheet, or ready-made XSL-FO text, into PDF output with the
 * Fonet driver, exposed to COM callers through the FOEngine class. Every public render method
 * follows the same path: build FO text with RunPipeline or PreprocessFOCode, encode it as UTF-16
 * into a memory stream, parse a fixed argument array to populate the option fields, then let a
 * fresh FonetDriver render to a file, standard output or an in-memory buffer. Failures are not
 * thrown to the caller; they are written into the shared errmessage field and read back through
 * GetLastError. In-memory results are returned as a byte array, a Base64 string or a string
 * decoded with the default code page.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Eu.Teltaza.MilleCommons.Fonet;
using Eu.Teltaza.MilleCommons.Fonet.Render.Pdf;
using Mvp.Xml.Exslt;
using MilleCommons.Properties;
using System.Runtime.InteropServices;
using CommandLineOptions;
using CommandLineParsing;
using DocumentRendering;
using Startup;

namespace ElveTia.Fo
{
/// <summary>
/// AutoDual exposes the public members of this class as a dual COM interface, and the ProgId lets
/// COM clients create it by name.
/// </summary>
[ClassInterface(ClassInterfaceType.AutoDual)]
[ProgId("FOEngine.1.0")]
[ComVisible(true)]
public class FOEngine : IDocumentRenderer
{
	/// <summary>
	/// These option handles are recreated by each render call when it builds its CommandLineParser,
	/// and GetReaderOptions reads KernigEnabled and FontTypeOption, so they are only meaningful
	/// after that call has created and parsed them.
	/// </summary>
	private OptionBase InputOption;

	private OptionBase KeepFO;

	private OptionBase OpenPDFFile;

	private OptionBase KernigEnabled;

	private OptionBase FontTypeOption;

	private bool debug;

	private string errmessage;

	/// <summary>
	/// Directory paired with the debug flag; both are read only by WriteToDebug.
	/// </summary>
	private string debugdir;

	public bool Debug
	{
		get
		{
			return debug;
		}
		set
		{
			debug = value;
		}
	}

	public string DebugDir
	{
		get
		{
			return debugdir;
		}
		set
		{
			debugdir = value;
		}
	}

	/// <summary>
	/// Returns the message stored by the most recent failing render; it is empty after construction
	/// and is never reset, so a later successful call leaves an earlier error in place.
	/// </summary>
	public string GetLastError()
	{
		return errmessage;
	}

	/// <summary>
	/// Bootstrap.Initialize runs once per instance before any render method can be used.
	/// </summary>
	public FOEngine()
	{
		Bootstrap.Initialize();
		errmessage = "";
	}

	private void WriteToDebug(string xmlmessage)
	{
		if (!debug)
		{
			return;
		}
		Path.Combine(debugdir, xmlmessage);
	}

	/// <summary>
	/// Convenience overload that renders with FontEmbedded set to true, which selects subset fonts
	/// in the overload below.
	/// </summary>
	public void Render(string xsl_path, string xml_path, string pdf_path)
	{
		Render(xsl_path, xml_path, pdf_path, FontEmbedded: true);
	}

	/// <summary>
	/// Reads the stylesheet and XML from disk, transforms them to FO and writes the PDF to
	/// pdf_path, reporting failures only through errmessage.
	/// </summary>
	public void Render(string xsl_path, string xml_path, string pdf_path, bool FontEmbedded)
	{
		string xslText = string.Empty;
		string xmlText = string.Empty;
		Stream stream = null;
		Stream stream2 = null;
		// File.Create makes or truncates pdf_path here and closes it again before any rendering,
		// so the target is emptied even if the transform or render later fails; a missing input
		// file throws out of this method rather than being caught below.
		using (StreamReader streamReader = new StreamReader(xsl_path))
		{
			using (StreamReader streamReader2 = new StreamReader(xml_path))
			{
				using (FileStream fileStream = File.Create(pdf_path))
				{
					xslText = streamReader.ReadToEnd();
					xmlText = streamReader2.ReadToEnd();
				}
			}
		}
		// RunPipeline returns an empty string when the XML or stylesheet is invalid, and rendering
		// then proceeds with that empty text.
		string xmlmessage = RunPipeline(xslText, xmlText);
		try
		{
			// The argument array is fixed; the final element is pdf_path, so the
			// remaining-arguments branch below can pick it up as the output file.
			string[] args = new string[4] { "-q", "-c", "-o", pdf_path };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			// The FO input stream is built only if the parser reports the option created from
			// Resources.Arg_Show_Result as set; otherwise a FonetException is thrown and its
			// message lands in errmessage.
			if (InputOption.IsSet)
			{
				// Encoding.Unicode produces UTF-16 little-endian bytes, which matches the utf-16
				// declaration that XmlWriter emits when writing into a StringWriter in
				// RunPipeline.
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			// GetReaderOptions must run after Parse because it reads the kerning and font-type
			// option fields just populated; the FontType it may set is then overwritten by the
			// branch below.
			fonetDriver.Options = GetReaderOptions();
			// In this overload embedding means FontType.Subset, while the string overload further
			// down uses FontType.Embed for the same flag.
			if (FontEmbedded)
			{
				fonetDriver.Options.FontType = FontType.Subset;
			}
			else
			{
				fonetDriver.Options.FontType = FontType.Link;
			}
			// When the parser leaves arguments over, the first is opened as the output file; with
			// none left the PDF goes to standard output.
			string[] args2 = resolveCommandLine.GetRemainingArguments();
			if (args2.Length != 0)
			{
				string outputPath = args2[0];
				try
				{
					stream2 = new FileStream(outputPath, FileMode.Create);
				}
				catch (Exception ex2)
				{
					// A file that cannot be created is rewrapped as a FonetException so it is
					// reported with the Fonet error prefix.
					throw new FonetException(string.Format(Resources.OutputFile_NotOpen, outputPath), ex2);
				}
			}
			else
			{
				stream2 = Console.OpenStandardOutput();
			}
			fonetDriver.Render(stream, stream2);
		}
		catch (FonetException ex)
		{
			// FonetException messages are prefixed with Resources.Error_Fomessage and all other
			// exceptions with Resources.Error_Message, keeping the two sources distinguishable in
			// GetLastError.
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex3)
		{
			errmessage = Resources.Error_Message + ex3.Message;
		}
	}

	/// <summary>
	/// Takes stylesheet and XML as text rather than paths; its argument array ends in "-" instead
	/// of a path, and its output target is whatever the remaining-arguments branch selects.
	/// </summary>
	public void Render(string xsl, string xml, bool FontEmbedded)
	{
		string xslText = xsl;
		string xml2 = xml;
		Stream stream = null;
		Stream stream2 = null;
		string foText = RunPipeline(xslText, xml2);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(foText));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			if (FontEmbedded)
			{
				// FontEmbedded true selects full embedding here, unlike the path-based overload
				// which selects subsetting.
				fonetDriver.Options.FontType = FontType.Embed;
			}
			else
			{
				fonetDriver.Options.FontType = FontType.Link;
			}
			string[] args2 = resolveCommandLine.GetRemainingArguments();
			if (args2.Length != 0)
			{
				string outputPath = args2[0];
				try
				{
					stream2 = new FileStream(outputPath, FileMode.Create);
				}
				catch (Exception ex2)
				{
					throw new FonetException(string.Format(Resources.OutputFile_NotOpen, outputPath), ex2);
				}
			}
			else
			{
				stream2 = Console.OpenStandardOutput();
			}
			fonetDriver.Render(stream, stream2);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex3)
		{
			errmessage = Resources.Error_Message + ex3.Message;
		}
	}

	/// <summary>
	/// Renders already-prepared FO text to memory and returns the PDF bytes decoded as a string
	/// with the default code page, or null when rendering failed before the buffer existed.
	/// </summary>
	public string Render(string fo_text)
	{
		Stream stream = null;
		MemoryStream memoryStream = null;
		// The FO text is reparsed and its XML declaration set to utf-16 so the declared encoding
		// matches the UTF-16 bytes fed to the driver.
		string xmlmessage = PreprocessFOCode(fo_text);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			memoryStream = new MemoryStream();
			// CloseOnExit is false so the driver leaves the memory stream open, which Stream2Array
			// needs in order to rewind and read it.
			fonetDriver.CloseOnExit = false;
			fonetDriver.Render(stream, memoryStream);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex2)
		{
			errmessage = Resources.Error_Message + ex2.Message;
		}
		// If an exception occurred before memoryStream was assigned, Stream2Array receives null
		// and returns null, and that null passes through the text conversion.
		return RenderMemoryStreamToText(Stream2Array(memoryStream));
	}

	/// <summary>
	/// Renders FO text straight to pdf_path, choosing the output file through the same argument
	/// array and remaining-arguments logic as the path-based Render.
	/// </summary>
	public void RenderToPath(string fo_text, string pdf_path)
	{
		Stream stream = null;
		Stream stream2 = null;
		// The FO text goes through the same utf-16 rewrite done by PreprocessFOCode.
		string xmlmessage = PreprocessFOCode(fo_text);
		try
		{
			string[] args = new string[4]
			{
				"-q",
				"-c",
				"-o",
				pdf_path
			};
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			string[] args2 = resolveCommandLine.GetRemainingArguments();
			if (args2.Length != 0)
			{
				string outputPath = args2[0];
				try
				{
					stream2 = new FileStream(outputPath, FileMode.Create);
				}
				catch (Exception ex2)
				{
					throw new FonetException(string.Format(Resources.OutputFile_NotOpen, outputPath), ex2);
				}
			}
			else
			{
				stream2 = Console.OpenStandardOutput();
			}
			fonetDriver.Render(stream, stream2);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex3)
		{
			errmessage = Resources.Error_Message + ex3.Message;
		}
	}

	/// <summary>
	/// Reads the stylesheet from a file but takes the XML as bytes, and returns the rendered PDF as
	/// a byte array, or null when nothing was rendered.
	/// </summary>
	public byte[] RenderToStream(string xsl_path, byte[] xml_stream)
	{
		string xslText = string.Empty;
		string xmlText = string.Empty;
		Stream stream = null;
		MemoryStream memoryStream = null;
		using (StreamReader streamReader = new StreamReader(xsl_path))
		{
			xslText = streamReader.ReadToEnd();
		}
		// The XML bytes are decoded as UTF-8 regardless of any encoding their declaration names.
		xmlText = Encoding.UTF8.GetString(xml_stream);
		string xmlmessage = RunPipeline(xslText, xmlText);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			memoryStream = new MemoryStream();
			fonetDriver.CloseOnExit = false;
			fonetDriver.Render(stream, memoryStream);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex2)
		{
			errmessage = Resources.Error_Message + ex2.Message;
		}
		return Stream2Array(memoryStream);
	}

	/// <summary>
	/// String-in, string-out variant: transforms the XML text with the XSLT text and returns the
	/// PDF bytes decoded with Encoding.Default.
	/// </summary>
	public string Render(string xsl_text, string xml_text)
	{
		string xslText = string.Empty;
		string xml = string.Empty;
		Stream stream = null;
		MemoryStream memoryStream = null;
		xml = xml_text;
		xslText = xsl_text;
		string xmlmessage = RunPipeline(xslText, xml);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			memoryStream = new MemoryStream();
			fonetDriver.CloseOnExit = false;
			fonetDriver.Render(stream, memoryStream);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex2)
		{
			errmessage = Resources.Error_Message + ex2.Message;
		}
		return RenderMemoryStreamToText(Stream2Array(memoryStream));
	}

	/// <summary>
	/// Same pipeline as the string Render, but the PDF bytes are returned as Base64 text.
	/// </summary>
	public string RenderBase64(string xsl_text, string xml_text)
	{
		string xslText = string.Empty;
		string xml = string.Empty;
		Stream stream = null;
		MemoryStream memoryStream = null;
		xml = xml_text;
		xslText = xsl_text;
		string xmlmessage = RunPipeline(xslText, xml);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			memoryStream = new MemoryStream();
			fonetDriver.CloseOnExit = false;
			fonetDriver.Render(stream, memoryStream);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex2)
		{
			errmessage = Resources.Error_Message + ex2.Message;
		}
		return ConvertToBase64(Stream2Array(memoryStream));
	}

	/// <summary>
	/// Same pipeline again, returning the raw PDF bytes, or null if rendering failed before the
	/// buffer was created or could not be read.
	/// </summary>
	public byte[] RenderToBytes(string xsl_text, string xml_text)
	{
		Stream stream = null;
		MemoryStream memoryStream = null;
		string xmlmessage = RunPipeline(xsl_text, xml_text);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			memoryStream = new MemoryStream();
			fonetDriver.CloseOnExit = false;
			fonetDriver.Render(stream, memoryStream);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex2)
		{
			errmessage = Resources.Error_Message + ex2.Message;
		}
		return Stream2Array(memoryStream);
	}

	/// <summary>
	/// FO-text counterpart of RenderToBytes: skips the XSLT step and only rewrites the XML
	/// declaration before rendering.
	/// </summary>
	public byte[] RenderToBytes(string fo_text)
	{
		Stream stream = null;
		MemoryStream memoryStream = null;
		string xmlmessage = PreprocessFOCode(fo_text);
		try
		{
			string[] args = new string[4] { "-q", "-c", "-o", "-" };
			CommandLineParser resolveCommandLine = new CommandLineParser();
			InputOption = resolveCommandLine.CreateValueOption(Resources.Arg_Show_Result);
			KeepFO = resolveCommandLine.CreateFlag(Resources.Arg_Keep_Fo);
			OpenPDFFile = resolveCommandLine.CreateFlag(Resources.Arg_Open_File);
			KernigEnabled = resolveCommandLine.CreateFlag(Resources.Arg_Kerning);
			FontTypeOption = resolveCommandLine.CreateValueOption(Resources.Arg_Block_Cache);
			FonetDriver fonetDriver = FonetDriver.Make();
			fonetDriver.OnError += m_fonetDriver_OnError;
			resolveCommandLine.Parse(args);
			if (InputOption.IsSet)
			{
				stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlmessage));
			}
			else
			{
				throw new FonetException(Resources.KeepFO_SetFalse);
			}
			fonetDriver.Options = GetReaderOptions();
			memoryStream = new MemoryStream();
			fonetDriver.CloseOnExit = false;
			fonetDriver.Render(stream, memoryStream);
		}
		catch (FonetException ex)
		{
			errmessage = Resources.Error_Fomessage + ex.Message;
		}
		catch (Exception ex2)
		{
			errmessage = Resources.Error_Message + ex2.Message;
		}
		return Stream2Array(memoryStream);
	}

	/// <summary>
	/// Copies a whole stream into a byte array and disposes it, returning null for any failure,
	/// including a null stream.
	/// </summary>
	private byte[] Stream2Array(Stream stream)
	{
		byte[] result = null;
		try
		{
			using BinaryReader binaryReader = new BinaryReader(stream);
			// The driver leaves the position at the end after writing, so it is rewound before
			// reading; for example a 2048-byte PDF is read back from offset 0 with
			// ReadBytes(2048).
			stream.Position = 0L;
			// The length is cast to int, so this reads the complete buffer in one call as long as
			// it stays within the int range.
			result = binaryReader.ReadBytes((int)stream.Length);
			stream.Dispose();
			stream = null;
		}
		catch
		{
			// A null stream makes the BinaryReader constructor throw, which ends up here as a null
			// result.
			return null;
		}
		return result;
	}

	/// <summary>
	/// Decodes the PDF bytes with the platform default code page; a null array, meaning no output,
	/// stays null.
	/// </summary>
	private string RenderMemoryStreamToText(byte[] pdf)
	{
		if (pdf == null)
		{
			return null;
		}
		return Encoding.Default.GetString(pdf);
	}

	/// <summary>
	/// InsertLineBreaks splits the Base64 text into lines of 76 characters; null input, meaning no
	/// output, yields null.
	/// </summary>
	private string ConvertToBase64(byte[] pdf)
	{
		if (pdf == null)
		{
			return null;
		}
		return Convert.ToBase64String(pdf, Base64FormattingOptions.InsertLineBreaks);
	}

	/// <summary>
	/// Applies xslt_second as the stylesheet to xslt_first as the input document and returns the
	/// transformed XML as a string, so the order of arguments decides which document is the
	/// transform.
	/// </summary>
	private string MergeTransformations(string xslt_second, string xslt_first)
	{
		string merged = string.Empty;
		using (StringReader input = new StringReader(xslt_first))
		{
			using (XmlReader xmlReader = XmlReader.Create(input))
			{
				using (StringReader input2 = new StringReader(xslt_second))
				{
					using (XmlReader xmlReader2 = XmlReader.Create(input2))
					{
						using StringWriter output = new StringWriter();
						using XmlWriter xmlWriter = XmlWriter.Create(output);
						XslCompiledTransform xslCompiledTransform = new XslCompiledTransform();
						xslCompiledTransform.Load(xmlReader2);
						xslCompiledTransform.Transform(xmlReader, xmlWriter);
						merged = output.ToString();
					}
				}
			}
		}
		return merged;
	}

	/// <summary>
	/// Runs the stylesheet over the XML with EXSLT functions enabled and returns the result as
	/// text, or an empty string after writing the error to standard error when either input fails
	/// to parse or the transform throws.
	/// </summary>
	private string RunPipeline(string xslt_content, string text)
	{
		string result = string.Empty;
		try
		{
			using (StringReader stringReader = new StringReader(text))
			{
				using (XmlReader val = XmlReader.Create(stringReader))
				{
					using (StringReader stringReader2 = new StringReader(xslt_content))
					{
						using (XmlReader xmlReader = XmlReader.Create(stringReader2))
						{
							using StringWriter stringWriter = new StringWriter();
							using XmlWriter xmlWriter = XmlWriter.Create(stringWriter);
							// The XML input is loaded into an XPathDocument, which the transform
							// queries as a read-only tree.
							XPathDocument val2 = new XPathDocument(val);
							ExsltTransform exsltTransform = new ExsltTransform();
							// Enables the common, dates-and-times, math, regular-expression, set
							// and string EXSLT namespaces so stylesheets can call their functions.
							exsltTransform.SupportedFunctions = ExsltFunctionNamespace.Common | ExsltFunctionNamespace.DatesAndTimes | ExsltFunctionNamespace.Math | ExsltFunctionNamespace.RegularExpressions | ExsltFunctionNamespace.Sets | ExsltFunctionNamespace.Strings;
							stringReader.ReadToEnd();
							exsltTransform.Load(xmlReader);
							// With MultiOutput off, the transform writes a single result to
							// xmlWriter.
							exsltTransform.MultiOutput = false;
							exsltTransform.SupportedFunctions = ExsltFunctionNamespace.Common | ExsltFunctionNamespace.DatesAndTimes | ExsltFunctionNamespace.Math | ExsltFunctionNamespace.RegularExpressions | ExsltFunctionNamespace.Sets | ExsltFunctionNamespace.Strings;
							exsltTransform.Transform(val2, null, xmlWriter);
							// StringWriter reports UTF-16 as its encoding, so the XML declaration
							// in this result names utf-16, in step with the Encoding.Unicode bytes
							// the render methods create from it.
							result = stringWriter.ToString();
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Errors go only to standard error and are not stored in errmessage, so GetLastError
			// shows a later rendering failure instead.
			Console.Error.WriteLine(Resources.Error_Xml_Invalid);
			Console.Error.WriteLine(ex);
		}
		return result;
	}

	/// <summary>
	/// Despite its name, this method only rewrites the encoding attribute of a leading XML
	/// declaration; documents without a declaration are returned unchanged.
	/// </summary>
	private XmlDocument RemoveByteOrderMark(XmlDocument doc, string encoding)
	{
		if (doc.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
		{
			((XmlDeclaration)doc.FirstChild).Encoding = encoding;
		}
		return doc;
	}

	/// <summary>
	/// Parses FO text into an XmlDocument and reserializes it with its declaration set to utf-16;
	/// on a parse error it logs to standard error and returns an empty string.
	/// </summary>
	private string PreprocessFOCode(string xsl_text)
	{
		string result = string.Empty;
		try
		{
			using StringReader stringReader = new StringReader(xsl_text);
			XmlDocument val = new XmlDocument();
			val.Load(stringReader);
			val = RemoveByteOrderMark(val, "utf-16");
			// InnerXml serializes the whole document, declaration included, so the result carries
			// the rewritten encoding.
			result = val.InnerXml;
		}
		catch (Exception ex)
		{
			Console.Error.WriteLine(Resources.Error_Fo_Invalid);
			Console.Error.WriteLine(ex);
		}
		return result;
	}

	private void m_fonetDriver_OnError(object sender, FonetEventArgs ea)
	{
	}

	/// <summary>
	/// Builds renderer options from the parsed flags: kerning follows the kerning flag, and the
	/// font type is taken from the value option when it is set.
	/// </summary>
	private PdfRendererOptions GetReaderOptions()
	{
		PdfRendererOptions pdfRendererOptions = new PdfRendererOptions();
		pdfRendererOptions.Kerning = KernigEnabled.IsSet;
		if (FontTypeOption.IsSet)
		{
			try
			{
				// The value is matched to FontType names ignoring case, so "subset" selects
				// FontType.Subset; an unknown or missing value throws, is swallowed, and leaves
				// the default font type.
				pdfRendererOptions.FontType = (FontType)Enum.Parse(typeof(FontType), FontTypeOption.Value, ignoreCase: true);
			}
			catch (Exception)
			{
			}
		}
		return pdfRendererOptions;
	}
}
}
