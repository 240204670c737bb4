/*
 * Keeps named X509 certificates in a static dictionary that is mirrored to an isolated-storage
 * file. Add and Get load the file lazily while the dictionary is empty. Add, Get and Remove
 * rewrite the file after each call. Each saved entry holds only the key and the certificate's raw
 * bytes in Base64, serialized as XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace Elvetia.Security {
    public static class PersonalCertStore {
        public static Dictionary<String, X509Certificate2> Store = new Dictionary<String, X509Certificate2>();

        public static void Add(String key, X509Certificate2 cert) {

            // An empty dictionary is taken to mean nothing has been loaded yet, so a saved store
            // with no entries is read again on every call.
            if (Store.Count == 0)
                Load("MilleCertStore");

            // Dictionary.Add throws on a duplicate key, before anything is saved.
            Store.Add(key, cert);
            Save("MilleCertStore");
        }

        public static X509Certificate2 Get(String key) {

            if (Store.Count == 0)
                Load("MilleCertStore");

            // A missing key is filled from CertificateManager.GetCertificateWithGui and saved at
            // once, so later calls return that certificate directly.
            if (Store.Count == 0 || !Store.ContainsKey(key))
                Store.Add(key, CertificateManager.GetCertificateWithGui());

            Save("MilleCertStore");
            return Store[key];
        }

        public static void Remove(String key) {
            Store.Remove(key);
            Save("MilleCertStore");
        }

        public static void Clear() {
            // Only memory is emptied; the file is kept. Because Count is then zero, the next Add
            // or Get loads the saved entries again.
            Store.Clear();
        }

        private static void Save(String uniqueId) {
            var writer = new StringWriter();
            var xs = new XmlSerializer(typeof(List<String[]>));
            var entries = new List<String[]>();
            foreach (var pair in Store)
                entries.Add(new[] { pair.Key, Convert.ToBase64String(pair.Value.RawData) });
            xs.Serialize(writer, entries);

            IsolatedStore.writeToFile(writer.ToString(), uniqueId);
        }

        private static void Load(String uniqueId) {
            String confData = IsolatedStore.readFromFile(uniqueId);

            Store.Clear();

            if (!String.IsNullOrEmpty(confData)) {
                // Fills the existing dictionary instance from the saved key and certificate pairs.
                foreach (var entry in XmlDeserializeFromString<List<String[]>>(confData))
                    Store[entry[0]] = new X509Certificate2(Convert.FromBase64String(entry[1]));
            }

        }


        private static object XmlDeserializeFromString(string objectData, Type type) {
            var serializer = new XmlSerializer(type);
            object result;

            using (TextReader reader = new StringReader(objectData)) {
                result = serializer.Deserialize(reader);
            }

            return result;
        }

        private static T XmlDeserializeFromString<T>(string objectData) {
            return (T)XmlDeserializeFromString(objectData, typeof(T));
        }
    }
}
