using System;
using System.Runtime.InteropServices;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Delegate for seek.
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int __Seek(System.IntPtr handle, Int64 position);

    /// <summary>
    /// Delegate for tell.
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate Int64 __Tell(System.IntPtr handle);

    /// <summary>
    /// Delegate for get length.
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate Int64 __GetLength(System.IntPtr handle);

    /// <summary>
    /// Delegate for read.
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="buffer"></param>
    /// <param name="bufferSize"></param>
    /// <returns></returns>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate UIntPtr __Read(System.IntPtr handle,
    System.IntPtr buffer,
    UIntPtr bufferSize);

    /// <summary>
    /// Delegate for write.
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="buffer"></param>
    /// <param name="bufferSize"></param>
    /// <returns></returns>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate UIntPtr __Write(System.IntPtr handle,
    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] buffer,
    UIntPtr bufferSize);

    /// <summary>
    /// Delegate for release.
    /// </summary>
    /// <param name="handle"></param>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void __Release(System.IntPtr handle);
}
