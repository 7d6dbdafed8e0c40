/*
 * Adds, counts, looks up and moves cutters through the native cutter-list bridge. A lookup by
 * index or by key copies the hit into a wrapper the caller made, and leaves that wrapper untouched
 * on a miss. A move leaves the source wrapper empty.
 */
using Cutting;
using Xunit;
using static Native;

public unsafe class CutterListTests
{
    [Fact]
    public void TheCutterListCountsFindsAndAddsCutters()
    {
        var first = new CutterData { Name = "First" };
        var list = (CCutterList*)Wrap(new CutterList { first });
        Module1.AddCutter(list, (CCutterData*)Wrap(new CutterData { Name = "Second" }, 132u));
        Assert.Equal(2u, Module1.GetCutterCount(list));

        var found = (CCutterData*)Wrap(null, 132u);
        Assert.True(Module1.GetCutter(list, 1u, found));
        Assert.Equal("Second", ((CutterData)Target((byte*)found)).Name);
        // Index 2 equals the count of 2, so it is one past the end; the largest uint fails in the
        // same way.
        Assert.False(Module1.GetCutter(list, 2u, found));
        Assert.False(Module1.GetCutter(list, uint.MaxValue, found));
        Assert.Equal("Second", ((CutterData)Target((byte*)found)).Name);

        Assert.True(Module1.GetCutter(list, Key("First"), found));
        Assert.Same(first, Target((byte*)found));
        Assert.False(Module1.GetCutter(list, Key("Third"), found));
        Assert.Same(first, Target((byte*)found));

        var moved = (CCutterList*)Wrap(null);
        Module1.MoveAssignCutterList(moved, list);
        Assert.Null(Target((byte*)list));
        Assert.Equal(2u, Module1.GetCutterCount(moved));
    }
}
