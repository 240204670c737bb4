// Stand-in for the SharpDocumental document store's authenticated SOAP service
// (AuthenticatedWebService.asmx, reached by SharpDocumentalAuthClientLib), on loopback HTTP at the
// address it is given (any path). Each operation of the client proxy is answered from what it was
// sent: folders by path, documents with their properties and contents, links between them, quota
// from the stored bytes. Everything is kept in memory for the life of the process. Requests need
// Basic credentials, as the service asks for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService;

namespace SharpDocumentalServer
{
    public class SharpDocumentalStub : IDisposable
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        public const int MaxBufferSize = 1024 * 1024;
        public const long SpazioComprato = 100L * 1024 * 1024;

        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private int lastId;

        /// <summary>Folder id -> full path ("/A/B").</summary>
        public Dictionary<string, string> Folders { get; } = new Dictionary<string, string>();
        public Dictionary<string, RetrievedDocument> Documents { get; } = new Dictionary<string, RetrievedDocument>();
        /// <summary>Document id -> folder ids it is linked to.</summary>
        public Dictionary<string, HashSet<string>> Links { get; } = new Dictionary<string, HashSet<string>>();
        public HashSet<string> Users { get; } = new HashSet<string>();
        public string LastUser { get; private set; }

        /// <param name="prefix">e.g. http://127.0.0.1:8088/</param>
        /// <param name="usersRoot">the folder that holds the users' folders (SharpDocumentalClientCom
        /// works under /RACINE_CODIFICHE/ESTERNI unless the host sets its RootFolderPath, GestioneAllegatiLib under Millewin)</param>
        public SharpDocumentalStub(string prefix, string usersRoot = "Millewin")
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            Folders["F0"] = usersRoot;
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex)
                {
                    Exception e = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    Reply(ctx, 500, Envelope(new XElement(XName.Get("Fault", SoapNs), new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message))));
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Basic "))
            {
                ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SharpDocumental\"");
                Reply(ctx, 401, "");
                return;
            }
            LastUser = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0];
            XDocument request = XDocument.Load(ctx.Request.InputStream);
            XElement call = request.Root.Element(XName.Get("Body", SoapNs)).Elements().First();
            string ns = AuthenticatedWebService.Ns;
            MethodInfo op = typeof(AuthenticatedWebService).GetMethod(call.Name.LocalName);
            MethodInfo impl = GetType().GetMethod(call.Name.LocalName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (op == null || impl == null)
                throw new InvalidOperationException("Unknown operation " + call.Name.LocalName);
            object[] args = op.GetParameters().Select(p =>
            {
                XElement e = call.Element(XName.Get(p.Name, ns));
                if (e == null) return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
                var ser = new XmlSerializer(p.ParameterType, new XmlRootAttribute(p.Name) { Namespace = ns });
                // xsi:type values name prefixes declared on the envelope: carry those declarations along.
                var part = new XElement(e);
                foreach (XAttribute a in e.Ancestors().SelectMany(x => x.Attributes()).Where(x => x.IsNamespaceDeclaration))
                    if (part.Attribute(a.Name) == null) part.Add(new XAttribute(a.Name, a.Value));
                using (XmlReader r = XmlReader.Create(new StringReader(part.ToString()))) return ser.Deserialize(r);
            }).ToArray();
            object result;
            lock (sync) result = impl.Invoke(this, args);
            var response = new XElement(XName.Get(call.Name.LocalName + "Response", ns));
            if (op.ReturnType != typeof(void) && result != null)
            {
                var ser = new XmlSerializer(op.ReturnType, new XmlRootAttribute(call.Name.LocalName + "Result") { Namespace = ns });
                var text = new StringWriter();
                ser.Serialize(text, result);
                response.Add(XElement.Parse(text.ToString()));
            }
            Reply(ctx, 200, Envelope(response));
        }

        private static string Envelope(XElement body)
        {
            return new XElement(XName.Get("Envelope", SoapNs), new XAttribute(XNamespace.Xmlns + "soap", SoapNs),
                new XElement(XName.Get("Body", SoapNs), body)).ToString(SaveOptions.DisableFormatting);
        }

        private static void Reply(HttpListenerContext ctx, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private string NewId(string prefix) { return prefix + (++lastId); }

        private string FolderId(string path)
        {
            return Folders.Where(f => f.Value == path).Select(f => f.Key).FirstOrDefault();
        }

        // ---- operations (names and parameters as in the client proxy) ----

        private int GetMaxBufferSize() { return MaxBufferSize; }

        private string CreateDocument(Document document)
        {
            if (document == null) throw new InvalidOperationException("NULLDOCUMENT");
            string id = NewId("D");
            var stored = new RetrievedDocument
            {
                ID = id,
                Creator = LastUser,
                ClassName = document.ClassName,
                RootDocumentID = document.RootDocumentID,
                CreationDate = document.CreationDate ?? DateTime.Now,
                Properties = document.Properties ?? new Property[0],
                Contents = document.Contents ?? new Content[0],
            };
            stored.ContentRets = stored.Contents.Select((c, i) => new RetrievedContent
            {
                ID = id + "." + i,
                ContentBytes = c.ContentBytes,
                ContentFileName = c.ContentFileName,
                ContentExtension = c.ContentExtension,
                ContentLenght = c.ContentLenght,
                ContentMimeType = c.ContentMimeType,
            }).ToArray();
            Documents[id] = stored;
            Links[id] = new HashSet<string>();
            return id;
        }

        private string CreateDocumentInFolder(Document document, string cfTitolare, string folderId)
        {
            if (folderId == null || !Folders.ContainsKey(folderId)) throw new InvalidOperationException("FOLDERNOTEXISTS");
            string id = CreateDocument(document);
            Links[id].Add(folderId);
            return id;
        }

        private bool DeleteDocument(string documentId, bool deleteAllVersions)
        {
            Links.Remove(documentId ?? "");
            return Documents.Remove(documentId ?? "");
        }

        private RetrievedDocument GetDocument(string documentId)
        {
            RetrievedDocument d;
            if (documentId == null || !Documents.TryGetValue(documentId, out d)) throw new InvalidOperationException("DOCNOTEXISTS");
            return d;
        }

        /// <summary>The documents linked to the patient's folder (named by the patient id) inside the user's folder.</summary>
        private RetrievedDocument[] GetDocumentsByPatient(string userId, string patientId)
        {
            var folders = new HashSet<string>(Folders.Where(f => f.Value.EndsWith("/" + userId + "/" + patientId)).Select(f => f.Key));
            return Documents.Values.Where(d => Links[d.ID].Overlaps(folders)).ToArray();
        }

        private bool LinkDocumentToFolder(string documentId, string folderId)
        {
            if (documentId == null || folderId == null || !Documents.ContainsKey(documentId) || !Folders.ContainsKey(folderId)) return false;
            return Links[documentId].Add(folderId);
        }

        private string GetFolderByPath(string path) { return FolderId(path); }

        private bool CheckIfFolderExistsByPath(string path) { return FolderId(path) != null; }

        private string CreateFolder(string parentFolderId, string folderName)
        {
            string parent;
            if (parentFolderId == null || !Folders.TryGetValue(parentFolderId, out parent)) throw new InvalidOperationException("FOLDERNOTEXISTS");
            if (string.IsNullOrEmpty(folderName) || folderName.Contains("/")) throw new InvalidOperationException("BADFOLDERNAME");
            string path = parent + "/" + folderName;
            string id = FolderId(path);
            if (id != null) return id;
            id = NewId("F");
            Folders[id] = path;
            return id;
        }

        private RetrievedClassType GetClassTypeByName(string className)
        {
            if (string.IsNullOrEmpty(className)) throw new InvalidOperationException("NULLCLASSNAME");
            return new RetrievedClassType { ID = "C:" + className, ClassName = className };
        }

        private UserQuota RequestSize() { return Quota(Documents.Values); }

        private UserQuota RequestUserSize(string folderId)
        {
            string path;
            if (folderId == null || !Folders.TryGetValue(folderId, out path)) throw new InvalidOperationException("FOLDERNOTEXISTS");
            var under = new HashSet<string>(Folders.Where(f => f.Value == path || f.Value.StartsWith(path + "/")).Select(f => f.Key));
            return Quota(Documents.Values.Where(d => Links[d.ID].Overlaps(under)));
        }

        private static UserQuota Quota(IEnumerable<RetrievedDocument> docs)
        {
            return new UserQuota
            {
                SpazioComprato = SpazioComprato,
                SpazioUsato = docs.SelectMany(d => d.ContentRets).Sum(c => (long)(c.ContentBytes?.Length ?? 0)),
            };
        }

        /// <summary>An external user is valid once known; createIfMissing records it.</summary>
        private bool ValidateExternalUser(string cfMedico, bool createIfMissing)
        {
            if (string.IsNullOrEmpty(cfMedico)) return false;
            if (createIfMissing) Users.Add(cfMedico);
            return Users.Contains(cfMedico);
        }

        /// <summary>Records the user and gives the id of the user's folder under the root.</summary>
        private string CreateUserMetadata(string userCf)
        {
            if (string.IsNullOrEmpty(userCf)) throw new InvalidOperationException("BADUSER");
            Users.Add(userCf);
            return CreateFolder("F0", userCf);
        }

        private string CheckOrCreatePatientFolder(string cfPatient, string userFolderId)
        {
            if (string.IsNullOrEmpty(cfPatient)) throw new InvalidOperationException("BADFOLDERNAME");
            return CreateFolder(userFolderId, cfPatient);
        }

        private bool UpdatePropertyOfDocument(string documentId, string propertyName, string propertyValue)
        {
            RetrievedDocument d;
            if (documentId == null || !Documents.TryGetValue(documentId, out d)) return false;
            // The service's names of title and note (093 UpdateTitolo/UpdateNota) stand for the property
            // the client created the document with (044: title/note, 172: nome/nota).
            string[] same = propertyName == "NOME_DOCUMENTO" ? new[] { "title", "nome" } : propertyName == "NOTA_DOCUMENTO" ? new[] { "note", "nota" } : new string[0];
            Property p = d.Properties.FirstOrDefault(x => x.Name == propertyName || same.Contains(x.Name));
            if (p == null)
                d.Properties = d.Properties.Concat(new[] { p = new Property { Name = propertyName } }).ToArray();
            p.Value = propertyValue;
            return true;
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>SharpDocumentalServer [prefix [usersRoot]]: serves until the process is stopped.</summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8088/";
            using (args.Length > 1 ? new SharpDocumentalStub(prefix, args[1]) : new SharpDocumentalStub(prefix))
            {
                Console.WriteLine("SharpDocumental stand-in on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
