/*
 * Keeps a raw pointer to a native CFeatureBitsDialog, set once by the constructor.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

using Cutting;

internal class CFeatureBitsDialogEventHandler
{
  /// <summary>
  /// It is protected, so subclasses can reach the dialog directly.
  /// </summary>
  protected unsafe CFeatureBitsDialog* m_pFeatureBitsDialog;

  public unsafe CFeatureBitsDialogEventHandler(CFeatureBitsDialog* pDialog)
  {
    this.m_pFeatureBitsDialog = pDialog;
  }
}
