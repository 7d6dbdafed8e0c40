/*
 * Static fields share an HwndSource, page and minimum size; the handler passes routed cancel
 * events to a dialog held by raw pointer.
 */
using System.Windows;
using System.Windows.Interop;
using Cutting;

internal class CutProcessGlobals
{
    public static HwndSource source;
    public static CutProcessPage page;

    public static int MinWidth = 480;
    public static int MinHeight = 640;   
}


internal class CCutProcessDialogEventHandler
{
    protected unsafe CCutProcessDialog* m_pDialog;

    unsafe public CCutProcessDialogEventHandler(CCutProcessDialog* pDialog)
    {
        m_pDialog = pDialog;
    }

    // Event Handler 
    public void OnCancel(object sender, RoutedEventArgs e)
    {
        unsafe
        {
            // The stored pointer must still point to a live dialog when this event fires.
            m_pDialog->OnCancel();
        }
    }   
}
