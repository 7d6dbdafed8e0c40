/*
 * Checks the native driver records byte by byte. Each test writes fields at fixed offsets of
 * hand-made blocks, runs an assign function or accessor, and reads the offsets back. List fields
 * are trees set up with Native.Tree. The last test walks a tree with the iterator helpers and then
 * erases it.
 */
using Xunit;

public unsafe class DriverRecordTests
{
    /// <summary>
    /// A CutterData record is 132 bytes, with seven trees at offsets 36, 48, 60, 72, 84, 96 and
    /// 108, each set up empty before use.
    /// </summary>
    static byte* NewCutterData()
    {
        byte* data = Native.New(132u);
        for (int offset = 36; offset <= 108; offset += 12) Native.Tree(data + offset);
        return data;
    }

    [Fact]
    public void CopyingCutterDataGivesTheTargetTheSourcesStringsAndLists()
    {
        byte* source = NewCutterData(), target = NewCutterData();
        Native.Set(source + 4, "plotter");
        Native.Set(source + 32, "driver.cdf");
        *(int*)(source + 20) = 3;
        *(int*)(source + 124) = -1;
        Native.Tree(source + 60, "a", "b", "c");
        // The target's trees at 60 and 108 start with a stale old entry, and after assignment they
        // hold exactly the source keys, so assignment replaces rather than appends.
        Native.Tree(target + 60, "old");
        Native.Tree(source + 108, "cut", "draw");
        Native.Tree(target + 108, "old");

        Module1.CCutterDataAssign((CCutterData*)target, (CCutterData*)source);
        // Assigning the record to itself comes after the real copy, and the asserts below show it
        // left the copied values intact.
        Module1.CCutterDataAssign((CCutterData*)target, (CCutterData*)target);

        Assert.Equal("plotter", Native.Text(target + 4));
        Assert.Equal("driver.cdf", Native.Text(target + 32));
        Assert.Equal(3, (int)Module1.CCutterDataDeviceType((CCutterData*)target));
        // The -1 written at offset 124 reads back as uint.MaxValue, the same 32 bits taken
        // unsigned.
        Assert.Equal(uint.MaxValue, Module1.CCutterDataStartTimeOut((CCutterData*)target));
        Assert.Equal(new[] { "a", "b", "c" }, Native.Keys((byte*)Module1.CCutterDataErrRegMark((CCutterData*)target)));
        Assert.Equal(new[] { "cut", "draw" }, Native.Keys((byte*)Module1.CCutterDataProcess((CCutterData*)target)));
        // The source keeps its list and name, so CCutterDataAssign copies rather than moves.
        Assert.Equal(new[] { "a", "b", "c" }, Native.Keys(source + 60));
        Assert.Equal("plotter", Native.Text(source + 4));

        Module1.CCutterDataClear((CCutterData*)target);
        Assert.Empty(Native.Keys(target + 60));
    }

    [Fact]
    public void EachRecordCopiesItsStringsAndFieldsAndSkipsItself()
    {
        // Each record below is copied with its own Assign function. Strings are read from the
        // copy's string offset and numbers through accessors, for example the global's measure
        // type 2 stored at offset 20.
        byte* global = Native.New(24u), globalCopy = Native.New(24u);
        Native.Set(global + 16, "inch");
        *(int*)(global + 20) = 2;
        Module1.CCDGlobalAssign((CCDGlobal*)globalCopy, (CCDGlobal*)global);
        Assert.Equal("inch", Native.Text(globalCopy + 16));
        Assert.Equal(2, (int)Module1.CCDGlobalMeasureType((CCDGlobal*)globalCopy));

        byte* mark = Native.New(12u), markCopy = Native.New(12u);
        Native.Set(mark + 4, "mark");
        // The registration mark's byte at offset 8 is what IsInverted reports on the copy.
        mark[8] = 1;
        Module1.CCDRegMarkAssign((CCDRegMark*)markCopy, (CCDRegMark*)mark);
        Assert.True(Module1.CCDRegMarkIsInverted((CCDRegMark*)markCopy));
        Assert.Equal("mark", Native.Text(markCopy + 4));

        byte* command = Native.New(16u), commandCopy = Native.New(16u);
        Native.Set(command + 12, "PU;");
        Module1.CCDCommandAssign((CCDCommand*)commandCopy, (CCDCommand*)command);
        Assert.Equal("PU;", Native.Text(commandCopy + 12));

        byte* cuttingEvent = Native.New(24u), eventCopy = Native.New(24u);
        Native.Set(cuttingEvent + 20, "done");
        *(int*)(cuttingEvent + 16) = 4;
        Module1.CCDEventAssign((CCDEvent*)eventCopy, (CCDEvent*)cuttingEvent);
        Assert.Equal("done", Native.Text(eventCopy + 20));
        Assert.Equal(4, (int)Module1.CCDEventType((CCDEvent*)eventCopy));

        byte* control = Native.New(112u), controlCopy = Native.New(112u);
        Native.Tree(control + 96, "m1", "m2");
        // The copy's tree at 96 starts with a stale entry, and the assertion shows it is replaced
        // by m1 and m2.
        Native.Tree(controlCopy + 96, "stale");
        Native.Set(control + 88, "real");
        *(double*)(control + 40) = 0.25;
        *(int*)(control + 108) = 1;
        control[37] = 1;
        Module1.CCDControlAssign((CCDControl*)controlCopy, (CCDControl*)control);
        // Self-assignment must keep the control's own tree, which still holds m1 and m2
        // afterwards.
        Module1.CCDControlAssign((CCDControl*)control, (CCDControl*)control);
        Assert.Equal(new[] { "m1", "m2" }, Native.Keys((byte*)Module1.CCDControlSplRegMark((CCDControl*)controlCopy)));
        Assert.Equal(new[] { "m1", "m2" }, Native.Keys(control + 96));
        Assert.True(Module1.CCDControlHasType((CCDControl*)controlCopy));
        Assert.Equal(0.25, Module1.CCDControlLowRange((CCDControl*)controlCopy));
        Assert.Equal(1, (int)Module1.CCDControlMeasureType((CCDControl*)controlCopy));
        Assert.True(Module1.CCDControlReverseRange((CCDControl*)controlCopy));
        // A zero-filled 112-byte control reports no type.
        Assert.False(Module1.CCDControlHasType((CCDControl*)Native.New(112u)));

        byte* process = Native.New(40u), processCopy = Native.New(40u);
        Native.Tree(process + 16, "done");
        Native.Tree(process + 28, "probe", "probe2");
        // The process copy's trees at 16 and 28 start one empty and one stale, and both end up
        // matching the source's done and probe lists. The tool type at 12 copies as 5.
        Native.Tree(processCopy + 16);
        Native.Tree(processCopy + 28, "x");
        *(int*)(process + 12) = 5;
        Module1.CCDProcessAssign((CCDProcess*)processCopy, (CCDProcess*)process);
        Assert.Equal(5, (int)Module1.CCDProcessToolType((CCDProcess*)processCopy));
        Assert.Equal(new[] { "done" }, Native.Keys((byte*)Module1.CCDProcessDoneRegMark((CCDProcess*)processCopy)));
        Assert.Equal(new[] { "probe", "probe2" }, Native.Keys((byte*)Module1.CCDProcessProbeCommand((CCDProcess*)processCopy)));
    }

    [Fact]
    public void PortAndControlAccessorsReadTheirOffsets()
    {
        // The port is a raw 104-byte block. Values are planted at fixed offsets and read back one
        // accessor at a time, and ConnectError is read from a field the test never sets.
        byte* port = Native.New(104u);
        port[8] = 2;
        *(int*)(port + 16) = 7;
        *(int*)(port + 64) = 9600;
        *(int*)(port + 72) = 0x0102;
        *(int*)(port + 80) = 3;
        port[100] = 1;
        Assert.True(Module1.CCDPortIsOpen((CCDPort*)port));
        Assert.Equal(7, Module1.CCDPortId((CCDPort*)port));
        Assert.Equal(9600, (int)Module1.CCDPortBaudrate((CCDPort*)port));
        Assert.Equal(2, Module1.CCDPortStopbits((CCDPort*)port));
        Assert.Equal(3, (int)Module1.CCDPortFlowcontrol((CCDPort*)port));
        Assert.False(Module1.CCDPortConnectError((CCDPort*)port));
        Assert.True(Module1.CCDPortClosePortReceived((CCDPort*)port));

        byte* control = Native.New(112u);
        *(int*)(control + 32) = -1;
        *(int*)(control + 104) = 5;
        // As with the start timeout, the -1 written at offset 32 reads back from MaxProcs as
        // uint.MaxValue.
        Assert.Equal(uint.MaxValue, Module1.CCDControlMaxProcs((CCDControl*)control));
        Assert.True(Module1.CCDControlHasHandle((CCDControl*)control));
        Assert.False(Module1.CCDControlIsAcceptable((CCDControl*)control));
    }

    [Fact]
    public void TreeEraseFreesEachNodeOnceAndKeepsTheHead()
    {
        byte* tree = Native.New(12u);
        Native.Tree(tree, "a", "b", "c", "d", "e");
        var shared = new byte*[5];
        byte* iterator = Native.New(4u);
        // The head node pointer sits at offset 4 of the 12-byte tree, and the head's first field
        // points at the first node. Each node's string starts at offset 12.
        byte* head = *(byte**)(tree + 4);
        *(byte**)iterator = *(byte**)head;
        for (int i = 0; i < 5; i++)
        {
            shared[i] = Native.New(4u);
            // Each node's string is copied into its own CString before the erase, so these copies
            // outlive the tree and are checked once it is gone.
            Module1.CStringAssign((ATL.CStringA*)shared[i], (ATL.CStringA*)(*(byte**)iterator + 12));
            Module1.IvIteratorIncrement((std.iv.iterator*)iterator);
        }
        // Five increments from the first node wrap around to the head, so the walk saw exactly
        // five nodes. Decrementing from the head then gives the last key e, then d.
        Assert.True(*(byte**)iterator == head);
        Module1.ImIteratorDecrement((std.im.iterator*)iterator);
        Assert.Equal("e", Native.Text(*(byte**)iterator + 12));
        Module1.ImIteratorDecrement((std.im.iterator*)iterator);
        Assert.Equal("d", Native.Text(*(byte**)iterator + 12));

        // Erasing from the root removes every node while the head block survives, still readable
        // at byte 21, for the final erase call made at the head.
        Module1.IvTreeErase((std.iv*)tree, *Module1.IvTreeRoot((std.iv*)tree));

        // After the erase, each copied string must still read 1 eight bytes before its buffer,
        // which the test takes as each node having been released only once.
        for (int i = 0; i < 5; i++) Assert.Equal(1, *(int*)(*(byte**)shared[i] - 8));
        Assert.Equal(1, head[21]);
        Module1.IvTreeErase((std.iv*)tree, (std.jb._Node*)head);
    }
}
