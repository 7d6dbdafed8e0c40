/*
 * Drive the bridge's CColorAction and CColorActionInterface wrappers, each built by Native.Wrap
 * around a managed ColorAction or ColorActionList. Results are checked through the bridge's
 * getters or by reading the managed object back through the wrapper's handle.
 */
using PSQueueNet.Cutting;
using Xunit;

public unsafe class ColorActionTests
{
    /// <summary>
    /// The colour starts in RGB mode unless rgb is false.
    /// </summary>
    static CColorAction* NewColor(bool rgb = true) => (CColorAction*)Native.Wrap(new ColorAction { IsRGB = rgb });

    static ColorAction Managed(void* wrapper) => (ColorAction)Native.Target((byte*)wrapper);

    [Fact]
    public void AColourActionReadsAndSetsItsManagedColourAndAction()
    {
        var color = NewColor();
        Module1.CColorAction_SetCyanOrRed(color, 300);
        Module1.CColorAction_SetMagentaOrGreen(color, 20);
        Module1.CColorAction_SetYellowOrBlue(color, 30);
        Module1.CColorAction_SetBlack(color, 0.5);
        // An RGB channel wraps past 255, so 300 reads back as 300 − 256 = 44; 20, 30 and the black
        // value 0.5 keep their values.
        Assert.Equal(44.0, Module1.CColorAction_GetCyanOrRed(color));
        Assert.Equal(20.0, Module1.CColorAction_GetMagentaOrGreen(color));
        Assert.Equal(30.0, Module1.CColorAction_GetYellowOrBlue(color));
        Assert.Equal(0.5, Module1.CColorAction_GetBlack(color));

        var cmyk = NewColor(rgb: false);
        Module1.CColorAction_SetCyanOrRed(cmyk, 0.25);
        Module1.CColorAction_SetYellowOrBlue(cmyk, 0.75);
        // In CMYK mode fractions are stored unchanged on the managed colour's C channel.
        Assert.Equal(0.25, Managed(cmyk).Color.C);
        Assert.Equal(0.75, Module1.CColorAction_GetYellowOrBlue(cmyk));

        Module1.CColorAction_CreateAction(color, Native.Ansi("Cut"));
        Module1.CColorAction_SetBasicWeld(color, true);
        Module1.CColorAction_SetPeelTabs(color, true);
        Module1.CColorAction_SetOutline(color, true);
        Module1.CColorAction_SetOutlineOffset(color, 1.5);
        Module1.CColorAction_SetOutlineType(color, (CColorAction.OutlineTypes)2);
        Module1.CColorAction_SetOutlineKeepExistingObject(color, true);
        Module1.CColorAction_SetOutlineUsesDifferentColor(color, true);
        Module1.CColorAction_SetAdjustStartPoint(color, true);
        Module1.CColorAction_SetAdjustStartPointType(color, (CColorAction.AdjustStartPointTypes)1);
        Module1.CColorAction_SetSmoothAmount(color, 0.2);
        Module1.CColorAction_SetCutter(color, Native.Key("plotter"));
        // After CreateAction the colour reads as enabled, and each setter above reaches the
        // managed action or colour.
        Assert.True(Module1.CColorAction_IsEnabled(color));
        Assert.Equal("Cut", Managed(color).Action.Process);
        Assert.True(Module1.CColorAction_GetBasicWeld(color) && Module1.CColorAction_GetPeelTabs(color) && Module1.CColorAction_GetOutline(color));
        Assert.Equal(1.5, Module1.CColorAction_GetOutlineOffset(color));
        Assert.Equal(2, (int)Module1.CColorAction_GetOutlineType(color));
        Assert.True(Module1.CColorAction_GetOutlineKeepExistingObject(color) && Module1.CColorAction_GetOutlineUsesDifferentColor(color));
        Assert.True(Module1.CColorAction_GetAdjustStartPoint(color));
        Assert.Equal(1, (int)Module1.CColorAction_GetAdjustStartPointType(color));
        Assert.Equal(0.2, Module1.CColorAction_GetSmoothAmount(color));
        Assert.Equal("plotter", Managed(color).Cutter);

        var copy = NewColor();
        Module1.CColorAction_Assign(copy, color);
        Module1.CColorAction_SetOutlineOffset(copy, 9);
        Module1.CColorAction_SetEnabled(copy, false);
        // Assign made an independent copy: changing the copy's offset and enabled flag leaves the
        // source at 1.5 and enabled.
        Assert.Equal(1.5, Module1.CColorAction_GetOutlineOffset(color));
        Assert.True(Module1.CColorAction_IsEnabled(color));

        Module1.CColorAction_ClearAction(color);
        Assert.Null(Managed(color).Action);
    }

    [Fact]
    public void AColourWithoutItsManagedObjectReadsAsFalseAndZero()
    {
        var color = NewColor();
        var handle = GCHandle(color);
        // With the handle's target cleared the wrapper has no managed object, so setters do
        // nothing and getters give false or zero rather than throwing.
        handle.Target = null;
        Module1.CColorAction_SetEnabled(color, true);
        Module1.CColorAction_SetSmoothAmount(color, 3);
        Assert.False(Module1.CColorAction_IsEnabled(color));
        Assert.False(Module1.CColorAction_GetBasicWeld(color));
        Assert.Equal(0.0, Module1.CColorAction_GetSmoothAmount(color));
    }

    /// <summary>
    /// Rebuilds the handle from the 32-bit value at offset 4 of the wrapper.
    /// </summary>
    static System.Runtime.InteropServices.GCHandle GCHandle(void* wrapper) =>
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)((byte*)wrapper + 4)));

    [Fact]
    public void AColourActionListParsesCountsUpdatesAndMoves()
    {
        var list = (CColorActionInterface*)Native.Wrap(new ColorActionList());
        Module1.CColorActionInterface_ParseColorFromStdErr(list, Native.Ansi("job 1\nRGB 300 0 0\nCMYK a b c d\nRGB 255 0 0\r\nCMYK 0 1 0 0.5\nRGB 255 0 0\n"), Native.Ansi("plotter"));
        // The six lines include a non-colour line, a value above 255, unparsable numbers, a CRLF
        // ending and a repeated colour. The parse keeps two entries, none of them enabled.
        Assert.Equal(2, Module1.CColorActionInterface_GetCount(list));
        Assert.Equal(0u, Module1.CColorActionInterface_GetEnabledCount(list));

        var blue = NewColor();
        Managed(blue).Color.B = 255;
        Module1.CColorAction_CreateAction(blue, Native.Ansi("Draw"));
        Assert.True(Module1.CColorActionInterface_Add(list, blue));
        // Adding the same colour a second time is refused.
        Assert.False(Module1.CColorActionInterface_Add(list, blue));
        Assert.True(Module1.CColorActionInterface_Contains(list, blue));
        Assert.True(Module1.CColorActionInterface_IsProcessInUse(list, Native.Ansi("Draw")));
        Assert.False(Module1.CColorActionInterface_IsProcessInUse(list, Native.Ansi("Cut")));

        var red = NewColor();
        Managed(red).Color.R = 255;
        Module1.CColorAction_CreateAction(red, Native.Ansi("Cut"));
        var update = (CColorActionInterface*)Native.Wrap(new ColorActionList { Managed(red) });
        Module1.CColorActionInterface_UpdateColorActions(list, update);
        // Red matches an entry from the parse, so the update enables that entry with Cut instead
        // of adding one. The count stays 3, as the move below shows.
        Assert.Equal(2u, Module1.CColorActionInterface_GetEnabledCount(list));
        Assert.True(Module1.CColorActionInterface_IsProcessInUse(list, Native.Ansi("Cut")));

        var other = (CColorActionInterface*)Native.Wrap(new ColorActionList());
        Module1.CColorActionInterface_Move(other, list);
        Assert.Equal(3, Module1.CColorActionInterface_GetCount(other));
        // Move hands the list to other and leaves the source wrapper with no managed object;
        // Assign below does the same in the other direction.
        Assert.Null(Native.Target((byte*)list));
        Module1.CColorActionInterface_Assign(list, other);
        Assert.Null(Native.Target((byte*)other));
        Module1.CColorActionInterface_Clear(list);
        Assert.Equal(0, Module1.CColorActionInterface_GetCount(list));
    }
}
