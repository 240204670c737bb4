using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Descriptor that lets the native engine read and write a managed Stream through the
    /// callbacks declared in PdfStream.cs. The handle is a GCHandle to the stream; the engine
    /// passes it back on every callback and frees it through pfRelease.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TPDFStreamDescriptor
    {
        public __Seek pfSeek;
        public __Tell pfTell;
        public __GetLength pfGetLength;
        public __Read pfRead;
        public __Write pfWrite;
        public __Release pfRelease;
        public IntPtr m_handle;

        public TPDFStreamDescriptor(Stream stream)
        {
            pfSeek = Seek;
            pfTell = Tell;
            pfGetLength = GetLength;
            pfRead = Read;
            pfWrite = Write;
            pfRelease = Release;
            m_handle = stream == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(stream));
        }

        private static Stream ToStream(IntPtr handle)
        {
            return (Stream)GCHandle.FromIntPtr(handle).Target;
        }

        /// <returns>1 on success, 0 when the stream cannot seek there.</returns>
        public static int Seek(IntPtr handle, Int64 position)
        {
            try
            {
                ToStream(handle).Seek(position, SeekOrigin.Begin);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static Int64 Tell(IntPtr handle)
        {
            return ToStream(handle).Position;
        }

        public static Int64 GetLength(IntPtr handle)
        {
            return ToStream(handle).Length;
        }

        public static UIntPtr Read(IntPtr handle, IntPtr buffer, UIntPtr bufferSize)
        {
            byte[] data = new byte[(int)bufferSize.ToUInt32()];
            int read = ToStream(handle).Read(data, 0, data.Length);
            Marshal.Copy(data, 0, buffer, read);
            return new UIntPtr((uint)read);
        }

        public static UIntPtr Write(IntPtr handle, byte[] buffer, UIntPtr bufferSize)
        {
            int count = (int)bufferSize.ToUInt32();
            ToStream(handle).Write(buffer, 0, count);
            return new UIntPtr((uint)count);
        }

        public static void Release(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
                GCHandle.FromIntPtr(handle).Free();
        }
    }
}
