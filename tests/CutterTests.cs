/*
 * Exercises the native cutter-base bridge against the managed CutterBase it wraps. NewCutter
 * builds a native cutter with its own empty colour action list, and CutterSettingTests reuses
 * these static helpers. The tests cover copy construction and the resolution, sort, registration
 * and weed-border settings. They check that cut-from-end-of-roll depends on registration. They
 * also drive the colour action list through adding, lookup, applying, updating, removing and
 * merging from another cutter.
 */
using PSQueueNet.Cutting;
using Xunit;
using Bridge = PSQueueBridge.Module1;

public unsafe class CutterTests
{
    /// <summary>A native cutter: its managed cutter at 4 and its colour action interface at 28.</summary>
    internal static CCutterBase* NewCutter(CutterBase cutter = null)
    {
        // A null argument gets a fresh CutterBase, so a caller may pass a cutter it has already
        // prepared.
        byte* native = Native.Wrap(cutter ?? new CutterBase(), 40u);
        // A separate ColorActionList is wrapped, and the int at its offset 4 is copied into the
        // cutter's offset 32. Each new cutter therefore starts with an empty colour action list of
        // its own.
        byte* colors = Native.Wrap(new ColorActionList());
        *(int*)(native + 32) = *(int*)(colors + 4);
        return (CCutterBase*)native;
    }

    /// <summary>
    /// The cast throws if the wrapper holds anything other than a CutterBase.
    /// </summary>
    internal static CutterBase Managed(CCutterBase* cutter) => (CutterBase)Native.Target((byte*)cutter);

    /// <summary>
    /// Colour actions made here differ only in their red value. They carry an Action only when a
    /// process name is given, and the disabled ones serve the apply and update cases below.
    /// </summary>
    internal static CColorAction* Color(byte r, string process = null, bool enabled = true)
    {
        var color = new ColorAction { IsRGB = true, Enabled = enabled };
        color.Color.R = r;
        if (process != null) color.Action = new Action { Process = process };
        return (CColorAction*)Native.Wrap(color);
    }

    /// <summary>
    /// The tests tell which colour action a lookup returned by reading its red value.
    /// </summary>
    static byte Red(CColorAction* color) => ((ColorAction)Native.Target((byte*)color)).Color.R;

    [Fact]
    public void ACutterCopiesAndKeepsItsSettingsAndColourActions()
    {
        var source = NewCutter();
        *(int*)((byte*)source + 36) = 7;
        Module1.CColorActionInterface_Add(Module1.GetColorActionInterface(source), Color(9));
        // The target starts as a bare 40-byte block. After the copy constructor it shares the
        // source's managed cutter and the int at offset 36 (7 here). Its colour action list is
        // separate: adding to the target gives 2 there while the source keeps 1.
        var target = (CCutterBase*)Native.New(40u);
        var managed = Managed(source);
        Bridge.CCutterBase_CCutterBase(target, source);
        Assert.Same(managed, Managed(target));
        Assert.Same(managed, Managed(source));
        Assert.Equal(7, *(int*)((byte*)target + 36));
        Module1.CColorActionInterface_Add(Module1.GetColorActionInterface(target), Color(1));
        Assert.Equal(2, Module1.CColorActionInterface_GetCount(Module1.GetColorActionInterface(target)));
        Assert.Equal(1, Module1.CColorActionInterface_GetCount(Module1.GetColorActionInterface(source)));

        // Common resolution sets both X and Y, so 600 and then 300 for Z read back as (600, 600,
        // 300, 1).
        Bridge.CCutterBase_SetCommonResolution(target, 600);
        Bridge.CCutterBase_SetZResolution(target, 300);
        Bridge.CCutterBase_SetResolutionMode(target, 1);
        Assert.Equal((600, 600, 300, 1), (Bridge.CCutterBase_GetXResolution(target), Bridge.CCutterBase_GetYResolution(target), Bridge.CCutterBase_GetZResolution(target), Bridge.CCutterBase_GetResolutionMode(target)));
        var other = NewCutter();
        // CopyResolution copies values rather than linking them: setting other's X to 1 afterwards
        // leaves target at 600 and makes the two differ.
        Bridge.CCutterBase_CopyResolution(other, target);
        Assert.True(Bridge.CCutterBase_IsSameResolution(other, target));
        Bridge.CCutterBase_SetXResolution(other, 1);
        Assert.Equal(600, Bridge.CCutterBase_GetXResolution(target));
        Assert.False(Bridge.CCutterBase_IsSameResolution(other, target));

        // All three sort settings hold at once, so setting one does not clear another.
        Bridge.CCutterBase_SetColorSort(target, true);
        Bridge.CCutterBase_SetSortType(target, 3u);
        Bridge.CCutterBase_SetNestingSort(target, true);
        Assert.True(Bridge.CCutterBase_GetColorSort(target) && Bridge.CCutterBase_GetNestingSort(target));
        Assert.Equal(3u, Bridge.CCutterBase_GetSortType(target));

        // The distinct values 1 to 7 let the array comparison tell the seven getters apart, and
        // they come back as doubles.
        Bridge.CCutterBase_SetRegistrationMode(target, 2);
        Bridge.CCutterBase_SetReserveLeftSpace(target, 1);
        Bridge.CCutterBase_SetReserveRightSpace(target, 2);
        Bridge.CCutterBase_SetReserveTopSpace(target, 3);
        Bridge.CCutterBase_SetReserveBottomSpace(target, 4);
        Bridge.CCutterBase_SetStartLineOffset(target, 5);
        Bridge.CCutterBase_SetEndLineOffset(target, 6);
        Bridge.CCutterBase_SetWhiteBorderWidth(target, 7);
        Assert.Equal(2, Bridge.CCutterBase_GetRegistrationMode(target));
        Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6, 7 }, new[] { Bridge.CCutterBase_GetReserveLeftSpace(target), Bridge.CCutterBase_GetReserveRightSpace(target), Bridge.CCutterBase_GetReserveTopSpace(target), Bridge.CCutterBase_GetReserveBottomSpace(target), Bridge.CCutterBase_GetStartLineOffset(target), Bridge.CCutterBase_GetEndLineOffset(target), Bridge.CCutterBase_GetWhiteBorderWidth(target) });

        // The offset is written straight onto the managed WeedBorders. CopyWeedBorders then
        // carries enabled, colour 0x0000FF and offset 0.5 into other.
        Bridge.CCutterBase_SetWeedBordersEnabled(target, true);
        Bridge.CCutterBase_SetWeedBordersColor(target, 0x0000FFu);
        Managed(target).WeedBorders.Offset = 0.5;
        Bridge.CCutterBase_CopyWeedBorders(other, target);
        Assert.True(Bridge.CCutterBase_GetWeedBordersEnabled(other));
        Assert.Equal(0x0000FFu, Bridge.CCutterBase_GetWeedBordersColor(other));
        Assert.Equal(0.5, Bridge.CCutterBase_GetWeedBordersOffset(other));
        Assert.True(Bridge.CCutterBase_IsSameWeedBorders(other, target));
        // Changing only the colour is enough to make the weed borders differ.
        Bridge.CCutterBase_SetWeedBordersColor(other, 0x00FF00u);
        Assert.False(Bridge.CCutterBase_IsSameWeedBorders(other, target));
        // Registration comparison ignores the resolution and weed-border changes made to other, so
        // other still matches a fresh cutter. Target differs after its registration settings.
        Assert.True(Bridge.CCutterBase_IsSameRegistration(other, NewCutter()));
        Assert.False(Bridge.CCutterBase_IsSameRegistration(other, target));
        Managed(target).IsAxisSwapped = true;
        Assert.True(Bridge.CCutterBase_IsAxisSwapped(target));
    }

    [Fact]
    public void CutFromEndOfRollHoldsOnlyWhileRegistrationIsEnabled()
    {
        var cutter = NewCutter();
        // The value set here is kept but reported as false until registration is enabled. From
        // then on it is the managed Registration.CutFromEndofRoll flag.
        Bridge.CCutterBase_SetCutFromEndOfRoll(cutter, true);
        Assert.False(Bridge.CCutterBase_IsCutFromEndOfRoll(cutter));
        Bridge.CCutterBase_SetRegistrationEnabled(cutter, true);
        Assert.True(Bridge.CCutterBase_IsCutFromEndOfRoll(cutter) && Bridge.CCutterBase_GetRegistrationEnabled(cutter));
        Assert.True(Managed(cutter).Registration.CutFromEndofRoll);
    }

    [Fact]
    public void TheCuttersColourActionsAreAddedFoundSortedAndApplied()
    {
        var cutter = NewCutter();
        var colors = (CColorActionInterface*)Native.Wrap(new ColorActionList());
        Module1.CColorActionInterface_Add(colors, Color(200, "Cut"));
        // SetColorActions copies the list. Clearing the source list afterwards leaves the cutter
        // with its red-200 Cut action, which also counts as a cut path.
        Bridge.CCutterBase_SetColorActions(cutter, colors);
        Module1.CColorActionInterface_Clear(colors);
        Assert.True(Bridge.CCutterBase_HasColorActions(cutter) && Bridge.CCutterBase_HasCutPaths(cutter));

        // A second action with the same red value is refused with false and adds nothing, so the
        // count is 2.
        Assert.True(Bridge.CCutterBase_AddColorAction(cutter, Color(10)));
        Assert.False(Bridge.CCutterBase_AddColorAction(cutter, Color(10)));
        Assert.Equal(2u, Bridge.CCutterBase_GetColorActionCount(cutter));
        var found = Color(0);
        // Index 1 gives red 200 and FirstColorAction gives red 10, so the list is ordered with the
        // red-10 action first. Index 2 is past the end and leaves found holding 10.
        Assert.True(Bridge.CCutterBase_GetColorActionAt(cutter, 1u, found));
        Assert.Equal(200, Red(found));
        Bridge.CCutterBase_FirstColorAction(cutter, found);
        Assert.Equal(10, Red(found));
        Assert.False(Bridge.CCutterBase_GetColorActionAt(cutter, 2u, found));
        Assert.Equal(10, Red(found));

        // Applying succeeds only for an enabled action whose colour is already listed. Red 10 with
        // Draw succeeds, a disabled one or the unknown red 99 fails, and Draw is then in use.
        Assert.True(Bridge.CCutterBase_ApplyColorAction(cutter, Color(10, "Draw")));
        Assert.False(Bridge.CCutterBase_ApplyColorAction(cutter, Color(10, "Cut", enabled: false)));
        Assert.False(Bridge.CCutterBase_ApplyColorAction(cutter, Color(99, "Cut")));
        Assert.True(Managed(cutter).ColorActions.IsProcessInUse("Draw"));

        // Once both entries are updated to disabled actions with no process, the cutter reports no
        // cut paths.
        Bridge.CCutterBase_UpdateColorAction(cutter, Color(200, null, enabled: false));
        Bridge.CCutterBase_UpdateColorAction(cutter, Color(10, null, enabled: false));
        Assert.False(Bridge.CCutterBase_HasCutPaths(cutter));
        // Count trace: 2 entries, plus red 50 from UpdateColorList, minus red 10, gives 2.
        Bridge.CCutterBase_UpdateColorList(cutter, Color(50));
        Bridge.CCutterBase_RemoveColorAction(cutter, Color(10));
        Assert.Equal(2u, Bridge.CCutterBase_GetColorActionCount(cutter));

        var other = NewCutter();
        Module1.CColorActionInterface_Add(Module1.GetColorActionInterface(other), Color(77));
        // AddMissingColors returns true only when it copies something. Red 77 comes over on the
        // first call, and the second call finds nothing new.
        Assert.True(Bridge.CCutterBase_AddMissingColors(cutter, other));
        Assert.False(Bridge.CCutterBase_AddMissingColors(cutter, other));
        Bridge.CCutterBase_ClearColorActions(cutter);
        Assert.False(Bridge.CCutterBase_HasColorActions(cutter));
    }
}

public unsafe class CutterSettingTests
{
    [Fact]
    public void WeedingTemplateAndColourActionComparisonGoThroughTheCutter()
    {
        var cutter = CutterTests.NewCutter();
        // These setters go through Module1, yet the offset is read back through the bridge getter,
        // so both reach the same cutter.
        Module1.SetWeedBordersOffset(cutter, 0.75);
        Module1.SetPageWeedBordersEnabled(cutter, true);
        Module1.SetPowerWeedOffset(cutter, 1.25);
        Module1.SetTemplateEnabled(cutter, true);
        Assert.Equal(0.75, PSQueueBridge.Module1.CCutterBase_GetWeedBordersOffset(cutter));
        Assert.True(Module1.GetPageWeedBordersEnabled(cutter) && Module1.GetTemplateEnabled(cutter));
        Assert.Equal(1.25, Module1.GetPowerWeedOffset(cutter));

        var other = CutterTests.NewCutter();
        Module1.CColorActionInterface_Add(Module1.GetColorActionInterface(other), CutterTests.Color(5, "Cut"));
        // With the flag false the comparison only reports the difference and cutter stays empty.
        // With the flag true it still returns false but takes over other's actions, so the next
        // comparison matches.
        Assert.False(Module1.CompareForSameColorActions(cutter, other, false));
        Assert.Equal(0, Module1.CColorActionInterface_GetCount(Module1.GetColorActionInterface(cutter)));
        Assert.False(Module1.CompareForSameColorActions(cutter, other, true));
        Assert.True(Module1.CompareForSameColorActions(cutter, other, false));
    }
}
