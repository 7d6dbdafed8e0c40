using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

using Cutting;


internal class CFeatureBitsDialogEventHandler
{
    /// <summary>
    /// Raw pointer only; this class never allocates or frees the dialog.
    /// </summary>
    protected unsafe CFeatureBitsDialog* m_pFeatureBitsDialog;

    unsafe public CFeatureBitsDialogEventHandler(CFeatureBitsDialog* pDialog)
    {
        m_pFeatureBitsDialog = pDialog;
    }
}
