// Stand-in for the third-party "HttpServer" library (C# WebServer): query-string and form values
// (HttpInput, HttpInputItem), the posted form with its uploaded files (HttpForm, HttpFile).
// Only the members 214_NorvatecChatBachendServer calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;

namespace HttpServer
{
    /// <summary>One named input; a name sent several times keeps every value in order.</summary>
    public class HttpInputItem
    {
        public static readonly HttpInputItem Empty = new HttpInputItem();
        private readonly List<string> _values = new List<string>();

        public string Value => _values.Count == 0 ? null : _values[0];
        public string LastValue => _values.Count == 0 ? null : _values[_values.Count - 1];

        internal void Add(string value)
        {
            _values.Add(value);
        }
    }

    /// <summary>Named inputs; an unknown name gives HttpInputItem.Empty.</summary>
    public class HttpInput
    {
        private readonly Dictionary<string, HttpInputItem> _items = new Dictionary<string, HttpInputItem>(StringComparer.OrdinalIgnoreCase);

        public HttpInputItem this[string name] => _items.TryGetValue(name ?? string.Empty, out HttpInputItem item) ? item : HttpInputItem.Empty;

        public void Add(string name, string value)
        {
            name = name ?? string.Empty;
            if (!_items.TryGetValue(name, out HttpInputItem item))
                _items[name] = item = new HttpInputItem();
            item.Add(value);
        }

        internal void Add(NameValueCollection values)
        {
            foreach (string key in values.AllKeys)
                foreach (string value in values.GetValues(key) ?? new string[0])
                    Add(key, value);
        }
    }

    /// <summary>An uploaded file, saved to a temporary file (Filename) under the client's name (UploadFilename).</summary>
    public class HttpFile
    {
        public HttpFile(string filename, string uploadFilename)
        {
            Filename = filename;
            UploadFilename = uploadFilename;
        }

        public string Filename { get; }
        public string UploadFilename { get; }
    }

    /// <summary>The request body: url-encoded or multipart/form-data fields, and uploaded files.</summary>
    public class HttpForm : HttpInput
    {
        public List<HttpFile> Files { get; } = new List<HttpFile>();

        internal static HttpForm Parse(string contentType, byte[] body, Encoding encoding)
        {
            var form = new HttpForm();
            contentType = contentType ?? string.Empty;
            if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                form.ParseMultipart(contentType, body, encoding);
            else if (body.Length > 0)
                form.Add(HttpUtility.ParseQueryString(encoding.GetString(body), encoding));
            return form;
        }

        private void ParseMultipart(string contentType, byte[] body, Encoding encoding)
        {
            int at = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return;
            byte[] boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(at + 9).Trim('"', ' '));
            int start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                int partStart = start + boundary.Length + 2;
                int next = IndexOf(body, boundary, partStart);
                if (next < 0 || partStart >= body.Length)
                    break;
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), partStart);
                if (headerEnd < 0 || headerEnd > next)
                    break;
                string headers = encoding.GetString(body, partStart, headerEnd - partStart);
                int dataStart = headerEnd + 4;
                int dataLength = Math.Max(0, next - 2 - dataStart);
                string name = HeaderValue(headers, "name");
                string fileName = HeaderValue(headers, "filename");
                if (fileName == null)
                {
                    Add(name, encoding.GetString(body, dataStart, dataLength));
                }
                else
                {
                    string temp = Path.GetTempFileName();
                    using (var file = File.Create(temp))
                        file.Write(body, dataStart, dataLength);
                    Files.Add(new HttpFile(temp, fileName));
                }
                start = next;
            }
        }

        private static string HeaderValue(string headers, string key)
        {
            string marker = " " + key + "=\"";
            int at = headers.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                marker = ";" + key + "=\"";
            at = headers.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return null;
            at += marker.Length;
            return headers.Substring(at, headers.IndexOf('"', at) - at);
        }


        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
