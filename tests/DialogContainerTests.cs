/*
 * Checks the MFC hooks of the cut-action dialog container: window creation, run-time class,
 * message map, data exchange and resource handle switching.
 */
using Xunit;

public unsafe class DialogContainerTests
{
    [Fact]
    public void TheContainerAddsClipChildrenAndAnswersForMfc()
    {
        var container = (CCutActionDialogContainer*)Native.New(64u);
        byte* cs = Native.New(48u);
        *(int*)(cs + 32) = 0x10000000;
        // PreCreateWindow returns 1. It adds 0x02000000 to the style at CREATESTRUCT offset 32,
        // turning 0x10000000 into 0x12000000, and sets the class-name pointer at offset 40.
        Assert.Equal(1, Module1.PreCreateWindow(container, (tagCREATESTRUCTA*)cs));
        Assert.Equal(0x12000000, *(int*)(cs + 32));
        Assert.Equal("AfxWnd", new string(*(sbyte**)(cs + 40)));

        Assert.Equal("CCutActionDialogContainer", new string(*(sbyte**)Module1.GetThisClass()));
        byte* map = (byte*)Module1.GetMessageMap(container);
        Assert.Equal(0, **(int**)(map + 4));
        Module1.DoDataExchange(container, null);

        var handle = (MakeResourceHandlerCurrentDll*)Native.New(4u);
        *(int*)handle = 0x400000;
        Module1.ApplyResourceHandle(handle);
        Assert.Equal(0x400000, *(int*)((byte*)Module1.AfxGetModuleState() + 12));
    }
}
