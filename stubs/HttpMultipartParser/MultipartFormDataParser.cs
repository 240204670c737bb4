// Stand-in for the HttpMultipartParser library (no registry serves it here): only what
// PianiTerapeutici_MELSARIX (219) calls. Parse splits a MIME multipart body, whose boundary is
// its first "--" line, into its parts, in order; each part's body is in Files[i].Data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace HttpMultipartParser
{
    public class FilePart
    {
        public FilePart(string name, Stream data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }

        public Stream Data { get; }
    }

    public class MultipartFormDataParser
    {
        public List<FilePart> Files { get; } = new List<FilePart>();

        public static MultipartFormDataParser Parse(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            byte[] body = memory.ToArray();
            // Latin-1 maps each byte to one char, so indexes in the text are byte offsets.
            string text = Encoding.GetEncoding(28591).GetString(body);

            int start = text.IndexOf("--", StringComparison.Ordinal);
            if (start < 0)
                throw new InvalidDataException("No multipart boundary found");
            int lineEnd = text.IndexOf('\n', start);
            string boundary = text.Substring(start, lineEnd - start).TrimEnd('\r');

            var parser = new MultipartFormDataParser();
            int position = lineEnd + 1;
            while (true)
            {
                int next = text.IndexOf(boundary, position, StringComparison.Ordinal);
                if (next < 0)
                    break;
                int headersEnd = text.IndexOf("\n\n", position, StringComparison.Ordinal);
                int headersEndCrLf = text.IndexOf("\r\n\r\n", position, StringComparison.Ordinal);
                int dataStart;
                if (headersEndCrLf >= 0 && (headersEnd < 0 || headersEndCrLf < headersEnd))
                    dataStart = headersEndCrLf + 4;
                else
                    dataStart = headersEnd + 2;
                string headers = text.Substring(position, dataStart - position);
                // The line break before the next boundary belongs to the delimiter.
                int dataEnd = next;
                if (dataEnd > dataStart && text[dataEnd - 1] == '\n') dataEnd--;
                if (dataEnd > dataStart && text[dataEnd - 1] == '\r') dataEnd--;
                byte[] data = new byte[Math.Max(0, dataEnd - dataStart)];
                Array.Copy(body, dataStart, data, 0, data.Length);
                parser.Files.Add(new FilePart(HeaderValue(headers, "Content-ID"), new MemoryStream(data)));

                position = next + boundary.Length;
                if (text.Length >= position + 2 && text.Substring(position, 2) == "--")
                    break;
                position = text.IndexOf('\n', position) + 1;
            }
            return parser;
        }

        private static string HeaderValue(string headers, string name)
        {
            foreach (string line in headers.Split('\n'))
            {
                if (line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                    return line.Substring(name.Length + 1).Trim();
            }
            return string.Empty;
        }
    }
}
