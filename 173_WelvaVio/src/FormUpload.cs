/*
 * Builds a multipart form body in memory from a dictionary of named values and file parts, sends
 * it as an HTTP POST and returns the response. MultipartFormDataPost makes a new boundary,
 * GetMultipartFormData serializes every entry with that boundary, and PostForm sets the headers
 * and writes the finished bytes. Entries whose value is a FileParameter become file parts, and any
 * other value becomes a text part. All text is turned into bytes with the shared UTF-8 encoding
 * field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace WelvaVio;

public static class FormUpload
{
	/// <summary>
	/// Holds the raw bytes of one file part; a null file name or content type is filled in only
	/// when the part header is written.
	/// </summary>
	public class FileParameter
	{
		private byte[] _file;

		private string _fileName;

		private string _contentType;

		public byte[] File
		{
			get
			{
				return _file;
			}
			set
			{
				_file = value;
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}

		public string ContentType
		{
			get
			{
				return _contentType;
			}
			set
			{
				_contentType = value;
			}
		}

		/// <summary>
		/// The shorter constructors chain to the three-argument one, so any value not given stays
		/// null.
		/// </summary>
		public FileParameter(byte[] file)
			: this(file, null)
		{
		}

		public FileParameter(byte[] file, string filename)
			: this(file, filename, null)
		{
		}

		public FileParameter(byte[] file, string filename, string contenttype)
		{
			File = file;
			FileName = filename;
			ContentType = contenttype;
		}
	}

	private static readonly Encoding encoding = Encoding.UTF8;

	public static HttpWebResponse MultipartFormDataPost(string postUrl, string userAgent, Dictionary<string, object> postParameters, string token, string hash, string hashFile)
	{
		// The boundary comes from a new GUID in "N" format (32 hex digits, no hyphens), so every
		// call gets a different separator; the same string goes into the content type and into the
		// body.
		string boundary = string.Format(".0x{0:N}", Guid.NewGuid());
		string contentType = ".multipart/form-data; boundary=" + boundary;
		byte[] formData = GetMultipartFormData(postParameters, boundary);
		return PostForm(postUrl, userAgent, contentType, formData, token, hash, hashFile);
	}

	private static HttpWebResponse PostForm(string postUrl, string userAgent, string contentType, byte[] formData, string token, string hash, string hashFile)
	{
		// WebRequest.Create picks the request type from the URL scheme, and anything that is not
		// an HttpWebRequest is rejected before any header is set.
		if (!(WebRequest.Create(postUrl) is HttpWebRequest httpWebRequest))
		{
			throw new NullReferenceException(".request is not a http request");
		}
		httpWebRequest.Method = ".POST";
		httpWebRequest.ContentType = contentType;
		httpWebRequest.UserAgent = userAgent;
		// Each request gets a new empty cookie container, so no cookies carry over between calls.
		httpWebRequest.CookieContainer = new CookieContainer();
		// The length is taken from the finished body, which must match exactly the bytes written
		// to the request stream below.
		httpWebRequest.ContentLength = formData.Length;
		// This header is added on every call; a null token leaves only the prefix text.
		httpWebRequest.Headers.Add(".Token", ".Basic " + token);
		// The two hash headers are sent only when their values are non-empty.
		if (!string.IsNullOrEmpty(hash))
		{
			httpWebRequest.Headers.Add(".hash", hash);
		}
		if (!string.IsNullOrEmpty(hashFile))
		{
			httpWebRequest.Headers.Add(".fileHash", hashFile);
		}
		using (Stream stream = httpWebRequest.GetRequestStream())
		{
			stream.Write(formData, 0, formData.Length);
			stream.Close();
		}
		// The body must be fully written before GetResponse is called; the cast gives null if the
		// response is not an HttpWebResponse.
		return httpWebRequest.GetResponse() as HttpWebResponse;
	}

	private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
	{
		Stream stream = new MemoryStream();
		// A line break is written before every part except the first, so two entries give part1,
		// CRLF, part2, then the footer.
		bool needsClrf = false;
		foreach (KeyValuePair<string, object> item in postParameters)
		{
			if (needsClrf)
			{
				stream.Write(encoding.GetBytes(".\r\n"), 0, encoding.GetByteCount(".\r\n"));
			}
			needsClrf = true;
			if (item.Value is FileParameter fileParameter)
			{
				// A null FileName falls back to the dictionary key, and a null ContentType falls
				// back to a default type.
				string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n", boundary, item.Key, fileParameter.FileName ?? item.Key, fileParameter.ContentType ?? ".application/octet-stream");
				stream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));
				// The file bytes are copied as-is after the header, with no encoding applied.
				stream.Write(fileParameter.File, 0, fileParameter.File.Length);
			}
			else
			{
				// A non-file value is formatted with string.Format, so it is written as its
				// ToString() text, and a null value gives an empty part body.
				string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}", boundary, item.Key, item.Value);
				stream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
			}
		}
		// The footer ends the last part with a line break and then the closing delimiter, which is
		// the boundary followed by "--".
		string footer = ".\r\n--" + boundary + "--\r\n";
		stream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));
		// The stream is rewound so the whole buffer can be read back into one array; an empty
		// dictionary gives a body that holds only the footer.
		stream.Position = 0L;
		byte[] formData = new byte[stream.Length];
		stream.Read(formData, 0, formData.Length);
		stream.Close();
		return formData;
	}
}
