// The product's WPF page and control that the dialog event handlers' globals hold (compile only:
// WPF does not run here).
namespace Cutting
{
    /// <summary>The page of the cut process dialog.</summary>
    internal class CutProcessPage : System.Windows.Controls.Page { }
}

namespace PSQueueNet
{
    /// <summary>The tab bar of the managed child dialog.</summary>
    internal class TabBar : System.Windows.Controls.TabControl { }
}
