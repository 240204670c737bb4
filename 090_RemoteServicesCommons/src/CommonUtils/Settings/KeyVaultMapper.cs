/*
 * Turns configuration values written as Key Vault references into values read from a local secure
 * XML file, and leaves other values unchanged. The two public mappers only choose the file, the
 * element path and the attribute names, then call Map. Any failure yields the original string.
 */
using System;
using System.Xml;

namespace CommonUtils.Settings
{
    internal sealed class KeyVaultMapper
    {
        public static object MapConnectionString(string key)
        {
            return Map(key, "connection.config.secure", "/connectionStrings", "name", "connectionString");
        }

        public static object MapAppSetting(string key)
        {
            return Map(key, "appsettings.config.secure", "/appSettings", "key", "value");
        }

        public static object Map(string key,
                                  string secureFileName,
                                  string keyTagName,
                                  string attributeKeyName,
                                  string attributeValueName)
        {
            if (key != null && key.StartsWith("@Microsoft.KeyVault"))
            {
                try
                {
                    string s = key;
                    // Example: for "@Microsoft.KeyVault(VaultName=v;SecretName=abc)", pos lands
                    // after the last "SecretName=" and subs is "abc)"; the ')' sits at 3 and no
                    // ';' is found, so the secret name is "abc".
                    int pos = (s.LastIndexOf("SecretName=") + "SecretName=".Length);
                    string subs = s.Substring(pos);
                    var posCloseBrackets = subs.IndexOf(")");
                    var posCloseCurly = subs.IndexOf(";");
                    var posClose = -1;
                    // A terminator at index 0 counts as absent, like -1; when neither is found,
                    // posClose stays -1, Substring throws and the catch returns the key.
                    if (posCloseBrackets < 1)
                    {
                        posClose = posCloseCurly;
                    }
                    else if (posCloseCurly < 1)
                    {
                        posClose = posCloseBrackets;
                    }
                    else
                    {
                        posClose = posCloseBrackets < posCloseCurly ? posCloseBrackets : posCloseCurly;
                    }

                    string secretName = subs.Substring(0, posClose);
                    string path = AppDomain.CurrentDomain.BaseDirectory;
                    var fileName = path + "/config/" + secureFileName;
                    var doc = new XmlDocument();
                    doc.Load(fileName);
                    // The path is absolute, so the file's root element must have this name;
                    // otherwise node is null and the catch returns the key.
                    var node = doc.DocumentElement.SelectSingleNode(keyTagName);
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        var name = childNode.Attributes?[attributeKeyName]?.InnerText;
                        if (secretName.Equals(name))
                        {
                            return childNode.Attributes[attributeValueName]?.InnerText;
                        }
                    }
                }
                catch
                {
                    return key;
                }
            }
            return key;
        }
    }
}
