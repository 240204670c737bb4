/*
 * Pairs a native window handle with a title, so the handle can be passed wherever Windows Forms
 * expects an IWin32Window.
 */
using System;
using System.Windows.Forms;

namespace Eu.Teltaza.MilleDemat
{
    public class WindowWrapper : IWin32Window
    {
        internal IntPtr m_hWnd;

        internal string m_Titolo;

        public IntPtr Handle { get { return this.m_hWnd; } }

        public string Title { get { return this.m_Titolo; } }

        /// <summary>
        /// Both values are stored unchecked and can only be changed through the internal fields.
        /// </summary>
        public WindowWrapper(IntPtr handle, string title)
        {
            this.m_hWnd = handle;
            this.m_Titolo = title;
        }
    }
}
