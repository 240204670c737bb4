/*
 * Generic checker interface adding Check(T) to the non-generic DataChecker.
 */
using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Services {
    public interface DataChecker<T> : DataChecker {
        void Check(T data);
    }
}
