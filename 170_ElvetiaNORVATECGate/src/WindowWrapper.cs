/*
 * Wraps a native window handle and its title as an IWin32Window, which WinForms methods accept as
 * an owner window.
 */
using System;

namespace Elvetia.NORVATEC.Gate
{
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        internal IntPtr windowHandle;
        internal string windowTitle;
        public IntPtr Handle => windowHandle;
        public string Title => windowTitle;
        /// <summary>
        /// Both values are stored unchecked, so a zero handle or null title passes straight
        /// through.
        /// </summary>
        public WindowWrapper(IntPtr handle, string title)
        {
            windowHandle = handle;
            windowTitle = title;
        }
    }
}
