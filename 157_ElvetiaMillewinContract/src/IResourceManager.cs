/*
 * Declares string lookup, removal and add by key, optionally replacing existing.
 */
namespace Elvetia.Millewin.Contract {
    public interface IResourceManager {
        string getResource(string key);

        bool remove(string key);

        bool add(string key, string value, bool replace = false);
    }
}
