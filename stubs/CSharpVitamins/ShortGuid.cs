// Stand-in for CSharpVitamins.ShortGuid (not served by a registry): a Guid written as 22
// URL-safe Base64 characters, with the conversions the callers use.
using System;

namespace CSharpVitamins
{
    public struct ShortGuid
    {
        public Guid Guid { get; }
        public string Value { get; }

        public ShortGuid(Guid guid)
        {
            Guid = guid;
            Value = Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-").Substring(0, 22);
        }

        public ShortGuid(string value)
        {
            Guid = new Guid(Convert.FromBase64String(value.Replace("_", "/").Replace("-", "+") + "=="));
            Value = value;
        }

        public override string ToString() => Value;
        public static implicit operator ShortGuid(Guid g) => new ShortGuid(g);
        public static implicit operator string(ShortGuid s) => s.Value;
        public static implicit operator Guid(ShortGuid s) => s.Guid;
        public static explicit operator ShortGuid(string s) => new ShortGuid(s);
    }
}
