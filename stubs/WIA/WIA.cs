// Plain stand-in for the Windows Image Acquisition interop types (scanner devices, not available
// here): only the members the callers read.
using System.Collections;
using System.Collections.Generic;

namespace WIA
{
    public enum WiaSubType
    {
        UnspecifiedSubType,
        RangeSubType,
        ListSubType,
        FlagSubType
    }

    public class DeviceInfo
    {
        public string DeviceID { get; set; }
    }

    public class Vector : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public void Add(object value) => items.Add(value);

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Property
    {
        public int PropertyID { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
        public WiaSubType SubType { get; set; }
        public int SubTypeMin { get; set; }
        public int SubTypeMax { get; set; }
        public int SubTypeStep { get; set; }
        public object SubTypeDefault { get; set; }
        public Vector SubTypeValues { get; set; } = new Vector();
    }
}
