/*
 * Exercise the bridge's reference-counted polygon sets and its vector of cut objects. A cut object
 * is an 88-byte native block with its polygon-set pointer at offset 8, and the set's reference
 * count sits at offset 4 of the set. Copies raise that count, while destruction or release lowers
 * it.
 */
using System.Linq;
using Xunit;

public unsafe class CutObjectTests
{
    /// <summary>A cut object on page `page` whose new polygon set holds one polygon; the polygon
    /// counts one reference more, held by the test, so its count shows when the set is freed.</summary>
    internal static CCutObject* NewCutObject(int page, out CPT.Polygon* polygon)
    {
        var cutObject = (CCutObject*)Module1.@new(88u);
        Module1.CreatePolygonsIfMissing((cdl.PolygonsPointer*)((byte*)cutObject + 8));
        byte* set = *(byte**)((byte*)cutObject + 8);
        polygon = (CPT.Polygon*)Module1.@new(24u);
        *(int*)((byte*)polygon + 4) = 2;
        var entries = (CPT.Polygon**)Module1.@new(4u);
        *entries = polygon;
        *(CPT.Polygon***)(set + 12) = entries;
        *(CPT.Polygon***)(set + 16) = *(CPT.Polygon***)(set + 20) = entries + 1;
        Module1.SetPage(cutObject, page);
        Module1.SetLineWidth(cutObject, 0.5);
        return cutObject;
    }

    /// <summary>
    /// Reads the set's reference count; the cut object must still hold a set.
    /// </summary>
    static int Count(CCutObject* cutObject) => *(int*)(*(byte**)((byte*)cutObject + 8) + 4);

    [Fact]
    public void AVectorOfCutObjectsSharesThePolygonsAndFreesThemWithTheLastReference()
    {
        var original = NewCutObject(3, out var polygon);
        var vector = (std.CutObjectVector*)Module1.@new(16u);
        Module1.ConstructCutObjectVector(vector, 2u, original);
        // Two copies of original join its set: 1 + 2 = 3.
        Assert.Equal(3, Count(original));

        var other = NewCutObject(7, out _);
        std.CutObjectVector.iterator begin;
        Module1.Insert(vector, *Module1.Begin(vector, &begin), 1u, other);
        Assert.Equal(3u, Module1.GetSize(vector));
        Assert.True(Module1.GetCapacity(vector) >= 3u);
        // Inserting one copy of other at the front shifts original's copies to indices 1 and 2.
        Assert.Equal(7, Module1.GetPage(Module1.GetFront(vector)));
        Assert.Equal(3, Module1.GetPage(Module1.GetAt(vector, 2u)));
        Assert.Equal(0.5, Module1.GetLineWidth(Module1.ElementAt(vector, 1u)));

        var swapped = Module1.ConstructCutObjectVector((std.CutObjectVector*)Module1.@new(16u));
        Module1.Swap(vector, swapped);
        Assert.True(Module1.IsEmpty(vector));
        Module1.DestroyCutObjectVector(swapped);
        // Destroying the swapped vector drops both copies, leaving only original's own reference.
        Assert.Equal(1, Count(original));

        Module1.ReleasePolygonsPointer((cdl.PolygonsPointer*)((byte*)original + 8));
        // Releasing the last reference frees the set, which drops its polygon reference from 2 to
        // 1.
        Assert.Equal(1, *(int*)((byte*)polygon + 4));
    }

    [Fact]
    public void AssigningACutObjectCountsOnceAndACountNeverGoesBelowZero()
    {
        var source = NewCutObject(1, out var polygon);
        var target = (CCutObject*)Module1.@new(88u);
        Module1.AssignCutObject(target, source);
        Module1.AssignCutObject(target, source);
        Module1.AssignCutObject(source, source);
        // Assigning a set the target already shares adds nothing, and neither does
        // self-assignment: 1 + 1 = 2.
        Assert.Equal(2, Count(source));
        Assert.Equal(1, Module1.GetPage(target));

        Assert.True(Module1.DetachPolygonsPointer((cdl.PolygonsPointer*)((byte*)target + 8)) != null);
        // Detaching returns the set, zeroes the slot and drops the target's reference.
        Assert.True(*(int*)((byte*)target + 8) == 0);
        Assert.Equal(1, Count(source));
        *(int*)(*(byte**)((byte*)source + 8) + 4) = 0;
        Module1.ReleasePolygonsPointer((cdl.PolygonsPointer*)((byte*)source + 8));
        // With the count forced to 0, a release leaves it at 0 and keeps the set. The polygon
        // therefore still counts 2, and CreatePolygonsIfMissing finds the slot filled.
        Assert.Equal(0, Count(source));
        Assert.Equal(2, *(int*)((byte*)polygon + 4));
        Assert.False(Module1.CreatePolygonsIfMissing((cdl.PolygonsPointer*)((byte*)source + 8)));
    }

    [Fact]
    public void AnEmptyVectorHasNoStorageAndAssignReplacesItsObjects()
    {
        var vector = Module1.ConstructCutObjectVector((std.CutObjectVector*)Module1.@new(16u));
        Assert.Equal(0u, Module1.GetSize(vector));
        Assert.Equal(0u, Module1.GetCapacity(vector));
        Assert.True(Module1.GetFront(vector) == null);
        Assert.False(Module1.AllocateStorage(vector, 0u));

        var first = NewCutObject(1, out _);
        var second = NewCutObject(2, out _);
        Module1.Assign(vector, 4u, first);
        Module1.Assign(vector, 2u, second);
        // Assign replaces the contents: first's four copies are released, leaving 1, and second
        // gains two, giving 3.
        Assert.Equal(2u, Module1.GetSize(vector));
        Assert.Equal(1, Count(first));
        Assert.Equal(3, Count(second));

        var copy = (CCutObjects*)Module1.@new(20u);
        // A CCutObjects holds its vector at offset 4, hence the -4 and +4; copying it adds two
        // references to second's set.
        Module1.AssignCutObjects(copy, (CCutObjects*)((byte*)vector - 4));
        Assert.Equal(2u, Module1.GetSize((std.CutObjectVector*)((byte*)copy + 4)));
        Assert.Equal(5, Count(second));
    }

    [Fact]
    public void CopiesRunForwardAndBackwardOverOverlappingRanges()
    {
        var items = (CCutObject*)Module1.@new(88u * 3u);
        for (int i = 0; i < 3; i++) Module1.SetPage((CCutObject*)((byte*)items + 88 * i), i);
        // The backward copy of items 0 and 1 onto 1 and 2 runs from the end, so the overlap is
        // read before it is overwritten. Pages 0, 1, 2 become 0, 0, 1, and the call returns the
        // destination start, 88 bytes in.
        var end = Module1.CopyCutObjectsBackward(items, (CCutObject*)((byte*)items + 176), (CCutObject*)((byte*)items + 264));
        Assert.True(end == (CCutObject*)((byte*)items + 88));
        Assert.Equal(new[] { 0, 0, 1 }, new[] { 0, 1, 2 }.Select(i => Module1.GetPage((CCutObject*)((byte*)items + 88 * i))));
        var last = Module1.CopyCutObjects((CCutObject*)((byte*)items + 88), (CCutObject*)((byte*)items + 264), items);
        // The forward copy of items 1 and 2 onto 0 and 1 gives pages 0, 1, 1 and returns the
        // destination end, 176 bytes in.
        Assert.True(last == (CCutObject*)((byte*)items + 176));
        Assert.Equal(0, Module1.GetPage(items));
        Assert.Equal(1, Module1.GetPage((CCutObject*)((byte*)items + 88)));
    }
}
