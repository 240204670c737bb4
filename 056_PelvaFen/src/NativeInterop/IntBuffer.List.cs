using System.Collections.Generic;

namespace NativeInterop
{
    internal partial class IntBuffer
    {
        /// <summary>
        /// Values added by AddValue, in arrival order.
        /// </summary>
        private readonly List<int> integerList = new List<int>();
    }
}
