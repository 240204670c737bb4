/*
 * Declares an obsolete token shape holding username, creation and expiry times, assertion, value
 * type and request context, plus a validity check against a context and time.
 */
using System;

namespace Elvetia.Millewin.Contract {
    [Obsolete("")]
    public interface IX1V1SecurityToken {
        string Username { get; set; }
        DateTime Created { get; set; }
        DateTime Expires { get; set; }
        string Assertion { get; set; }
        string ValueType { get; set; }
        string RequestContext { get; set; }
        bool isValid(string context, DateTime now);
    }
}
