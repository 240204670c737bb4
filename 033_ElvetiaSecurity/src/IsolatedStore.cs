/*
 * Reads and writes whole text files in isolated storage scoped to the current user and assembly;
 * PersonalCertStore keeps its serialized certificates this way.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Elvetia.Security {
    public static class IsolatedStore {

        public static void writeToFile(String data, String fileName) {

            IsolatedStorageFile userstorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            // FileMode.Create truncates an existing file, so each write replaces all earlier
            // content.
            StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream(fileName, FileMode.Create, userstorage));
            writer.Write(data);
            writer.Close();
        }

        public static String readFromFile(String fileName) {
            IsolatedStorageFile userstorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            // FileMode.Open needs the file to exist already; otherwise creating the stream throws.
            StreamReader reader = new StreamReader(new IsolatedStorageFileStream(fileName, FileMode.Open, userstorage));

            String message = reader.ReadToEnd();
            reader.Close();

            return message.ToString();

        }
    }
}
