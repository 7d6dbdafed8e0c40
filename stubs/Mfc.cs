// Stand-in for the parts of MFC that the bridge calls: the module state (its current resource
// handle at 12), CWnd::PreCreateWindow, the runtime class and message map that MFC's macros give
// the cut action dialog container, and the native dialogs that the WPF event handlers hold.
// Written from the bridge's callers; not MFC's code.
using System.Runtime.InteropServices;

/// <summary>CREATESTRUCTA (48 bytes): the style at 32, the window class name at 40.</summary>
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct tagCREATESTRUCTA { }
/// <summary>The resource handle to make current, at 0.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MakeResourceHandlerCurrentDll { }
/// <summary>The class name at 0, the object size at 4, the schema at 8.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CRuntimeClass { }
/// <summary>The base map's getter at 0, the entries at 4, ended by an entry of zeros.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct AFX_MSGMAP { }
internal struct CWnd { }
internal struct CFeatureBitsDialog { }
internal struct CMfcExtensionDialog { }
internal struct CManagedChildDlg { }

/// <summary>The cut process dialog: its modal result, which ending the dialog sets.</summary>
internal struct CCutProcessDialog
{
    internal const int IDCANCEL = 2;
    internal int m_nModalResult;

    /// <summary>Ends the dialog with the cancel result.</summary>
    internal void OnCancel() => m_nModalResult = IDCANCEL;
}
internal struct CDataExchange { }
internal struct CArchive { }

internal partial class Module1
{
    static readonly unsafe byte* moduleState = (byte*)@new(64u);
    static readonly unsafe byte* runtimeClass = NewRuntimeClass();
    static readonly unsafe byte* messageMap = NewMessageMap();

    static unsafe byte* NewRuntimeClass()
    {
        byte* runtime = (byte*)@new(12u);
        *(System.IntPtr*)runtime = Marshal.StringToHGlobalAnsi("CCutActionDialogContainer");
        *(int*)(runtime + 4) = sizeof(CCutActionDialogContainer);
        *(int*)(runtime + 8) = 0xFFFF;
        return runtime;
    }

    static unsafe byte* NewMessageMap()
    {
        byte* map = (byte*)@new(8u);
        *(void**)(map + 4) = @new(24u);
        return map;
    }

    internal static unsafe void* AfxGetModuleState() => moduleState;

    /// <summary>CWnd::PreCreateWindow: a window without a class gets MFC's default one.</summary>
    internal static unsafe int cqp(CWnd* window, tagCREATESTRUCTA* cs)
    {
        if (*(int*)((byte*)cs + 40) == 0)
        {
            *(System.IntPtr*)((byte*)cs + 40) = Marshal.StringToHGlobalAnsi("AfxWnd");
        }
        return 1;
    }

    /// <summary>The container's runtime class.</summary>
    internal static unsafe CRuntimeClass* cqx() => (CRuntimeClass*)runtimeClass;

    /// <summary>The container's message map: no base map and no entries.</summary>
    internal static unsafe AFX_MSGMAP* cfv() => (AFX_MSGMAP*)messageMap;
}
