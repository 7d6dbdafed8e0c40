/*
 * Keeps the native CMfcExtensionDialog pointer passed to its constructor in a protected field for
 * subclasses.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

internal class CMfcExtensionDialogEventHandler
{
  protected unsafe CMfcExtensionDialog* m_pMfcExtensionDialog;

  public unsafe CMfcExtensionDialogEventHandler(CMfcExtensionDialog* pDialog)
  {
    this.m_pMfcExtensionDialog = pDialog;
  }
}
