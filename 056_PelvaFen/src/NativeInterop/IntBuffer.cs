/*
 * Appends each given integer to the integerList collection, one value per call.
 */
namespace NativeInterop
{
    internal partial class IntBuffer
    {
        public void AddValue(int o)
        {
            integerList.Add(o);
        }
    }
}
