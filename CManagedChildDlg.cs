/*
 * Static fields share an HwndSource and a TabBar, and a handler keeps a raw pointer to its dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using PSQueueNet;


internal class ManagedChildDlgGlobals
{
    public static HwndSource source;
    public static TabBar page;
}


internal class CManagedChildDlgEventHandler
{
    protected unsafe CManagedChildDlg* m_pDialog;

    unsafe public CManagedChildDlgEventHandler(CManagedChildDlg* pDialog)
    {
        // Kept as given; nothing here dereferences it.
        m_pDialog = pDialog;
    }   
}
