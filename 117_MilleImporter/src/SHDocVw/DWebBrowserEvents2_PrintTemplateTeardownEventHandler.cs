/*
 * Declares the COM-interop delegate for the browser's print-template teardown event, with its one
 * argument marshalled as an IDispatch object.
 */
namespace SHDocVw
{
    [System.Runtime.InteropServices.TypeIdentifierAttribute("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2_PrintTemplateTeardownEventHandler")]
    public delegate void DWebBrowserEvents2_PrintTemplateTeardownEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp);

}
