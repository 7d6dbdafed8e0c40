using System.Runtime.CompilerServices;
using Microsoft.VisualC;

internal class CFeatureBitsDialogEventHandler
{
  protected unsafe CFeatureBitsDialog* m_pFeatureBitsDialog;

  public unsafe CFeatureBitsDialogEventHandler(CFeatureBitsDialog* pDialog)
  {
    // Stores the pointer only; this handler neither allocates nor frees the dialog, so it must not
    // outlive it.
    this.m_pFeatureBitsDialog = pDialog;
  }
}
