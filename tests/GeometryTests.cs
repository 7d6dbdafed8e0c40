/*
 * Tests native geometry and list helpers against blocks built by hand in native memory, where each
 * point is 40 bytes with x at 0, y at 8 and a further double at 16. Points fills a list block and
 * a contiguous point array, Point and Flat derive single points from it, and X and Y read them
 * back. The facts check point-list indexing and wraparound, precision-bound comparisons, range
 * tests, axis intersection, Module1's short-named cut-object list functions, and how far releasing
 * a shape set lowers a shared count.
 */
using System;
using Xunit;

public unsafe class GeometryTests
{
    /// <summary>A point list (PT.fg): count at 4, its vector of 40-byte points at 8, closed at 32.</summary>
    static PT.fg* Points(bool closed, params double[] xy)
    {
        // 36 bytes covers the three pointers at 20, 24 and 28 and the closed flag byte at 32.
        byte* list = Native.New(36u);
        // Integer division pairs the values into points, so six doubles give three points and a
        // 120-byte array, and an odd trailing value is dropped.
        byte* points = Native.New((uint)(xy.Length / 2 * 40));
        // Only x and y of each point are written; after the loop offset 20 gets the array start
        // and offsets 24 and 28 both get its end, so the vector holds exactly these points with no
        // spare room.
        for (int i = 0; i < xy.Length / 2; i++)
        {
            *(double*)(points + 40 * i) = xy[2 * i];
            *(double*)(points + 40 * i + 8) = xy[2 * i + 1];
        }
        *(byte**)(list + 20) = points;
        *(byte**)(list + 24) = *(byte**)(list + 28) = points + xy.Length / 2 * 40;
        // The first fact shows GetNextPoint wrapping to index 0 only on the list built with this
        // byte set to 1.
        list[32] = closed ? (byte)1 : (byte)0;
        return (PT.fg*)list;
    }

    /// <summary>
    /// Builds a one-point open list and returns the pointer at offset 20, which is that point
    /// itself; the list block is neither returned nor freed.
    /// </summary>
    static WI.Simple.Point* Point(double x, double y) => *(WI.Simple.Point**)((byte*)Points(false, x, y) + 20);

    /// <summary>
    /// Writes the double at offset 16 and returns the same point so calls can nest; the precision
    /// fact shows IsFlat and IsSameY reading this value.
    /// </summary>
    static WI.Simple.Point* Flat(WI.Simple.Point* point, double flat)
    {
        *(double*)((byte*)point + 16) = flat;
        return point;
    }

    static double X(WI.Simple.Point* point) => *(double*)point;
    static double Y(WI.Simple.Point* point) => *(double*)((byte*)point + 8);

    [Fact]
    public void APointListCountsReadsAndWrapsWhenClosed()
    {
        // The same three points (0,0), (4,0), (4,3) as a closed and an open list, so wrapping can
        // be compared.
        var closed = Points(true, 0, 0, 4, 0, 4, 3);
        var open = Points(false, 0, 0, 4, 0, 4, 3);
        Assert.Equal(3, Module1.GetPointCount(closed));
        Assert.True(Module1.IsClosed(closed));
        Assert.Equal(4.0, X(Module1.GetPointAt(closed, 1)));
        // The next point after index 1 is index 2, (4,3).
        Assert.Equal(3.0, Y(Module1.GetNextPoint(closed, 1)));
        // From the last index a closed list wraps to index 0, whose x is 0.
        Assert.Equal(0.0, X(Module1.GetNextPoint(closed, 2)));
        // On the open list the const variant at the last index gives x 4, not the wrapped 0.
        Assert.Equal(4.0, X(Module1.GetNextPointConst(open, 2)));
        // Indexes outside 0 to count-1 throw on either side.
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.GetPointAt(open, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.GetPointAt(open, -1));
        // An empty closed list throws even at index 0, as there is no point to wrap to.
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.GetNextPoint(Points(true), 0));
    }

    [Fact]
    public void PointsCompareAtAPrecisionOnEitherAxis()
    {
        // The x values differ by 0.008 and the y values sit on either side of zero at 0.009.
        var a = Point(1.239, -0.009);
        var b = Point(1.231, 0.009);
        // At precision 100 both pairs compare equal, while at 1000 the x values 1.239 and 1.231 do
        // not.
        Assert.True(Module1.IsSameX(a, b, 100));
        Assert.True(Module1.IsSameY(a, b, 100));
        Assert.False(Module1.IsSameX(a, b, 1000));
        // Equal x and y are not enough for IsSameY when only one point has 0.5 at offset 16.
        Assert.False(Module1.IsSameY(Flat(Point(1, 1), 0.5), Point(1, 1), 100));
        // 0.0009 at offset 16 counts as flat.
        Assert.True(Module1.IsFlat(Flat(Point(1, 1), 0.0009)));
        // The AXIS argument picks the coordinate; on Y, -0.009 and 0.02 differ at precision 100.
        Assert.True(Module1.IsSameOnAxis(a, WI.Simple.AXIS.X, b, 100));
        Assert.False(Module1.IsSameOnAxis(a, WI.Simple.AXIS.Y, Point(0, 0.02), 100));
        // a (1.239) is not greater than b (1.231) at precision 100 but is at 1000.
        Assert.True(Module1.IsNotGreaterOnAxis(a, WI.Simple.AXIS.X, b, 100));
        Assert.False(Module1.IsNotGreaterOnAxis(a, WI.Simple.AXIS.X, b, 1000));
        Assert.True(Module1.IsNotGreaterOnAxis(b, WI.Simple.AXIS.Y, Point(0, 0.01), 1000));
        // IsSameXY takes no precision, so a y difference of 0.0000001 is enough to fail.
        Assert.True(Module1.IsSameXY(Point(2, 3), Point(2, 3)));
        Assert.False(Module1.IsSameXY(Point(2, 3), Point(2, 3.0000001)));
    }

    [Fact]
    public void RangeTestsAreInclusiveAndTakeTheBoundsEitherWay()
    {
        // The bounds are x 1 to 3 and y 10 to 20, taken from two separate points.
        var low = Point(1, 10);
        var high = Point(3, 20);
        // Both ends count as inside: x 1 and y 20 pass.
        Assert.True(Module1.IsWithin(Point(1, 0), WI.Simple.AXIS.X, low, high, 10));
        Assert.True(Module1.IsWithin(Point(0, 20), WI.Simple.AXIS.Y, low, high, 10));
        Assert.False(Module1.IsWithin(Point(3.2, 0), WI.Simple.AXIS.X, low, high, 10));
        // With the bounds swapped IsWithin rejects a value in between, while IsWithinReversed
        // accepts it.
        Assert.False(Module1.IsWithin(Point(2, 0), WI.Simple.AXIS.X, high, low, 10));
        Assert.True(Module1.IsWithinReversed(Point(2, 0), WI.Simple.AXIS.X, high, low, 10));
    }

    [Fact]
    public void LinesIntersectOnTheHeldCoordinateAndParallelLinesGiveZero()
    {
        // result starts at (9,9) and each Intersect call overwrites both coordinates.
        var result = Point(9, 9);
        // With AXIS.X the first point's y of 1 is held and x is found on the line (0,0)-(4,2) of
        // slope 1/2, giving x = 2.
        Module1.Intersect(Point(7, 1), result, WI.Simple.AXIS.X, Point(0, 0), Point(4, 2));
        Assert.Equal((2.0, 1.0), (X(result), Y(result)));
        // With AXIS.Y the held x is 2 and the same line gives y = 2 / 2 = 1.
        Module1.Intersect(Point(2, 7), result, WI.Simple.AXIS.Y, Point(0, 0), Point(4, 2));
        Assert.Equal((2.0, 1.0), (X(result), Y(result)));
        // A horizontal line for AXIS.X, and a vertical one for AXIS.Y, yields 0 for the computed
        // coordinate and keeps the held one.
        Module1.Intersect(Point(7, 1), result, WI.Simple.AXIS.X, Point(0, 1), Point(4, 1));
        Assert.Equal((0.0, 1.0), (X(result), Y(result)));
        Module1.Intersect(Point(2, 7), result, WI.Simple.AXIS.Y, Point(3, 0), Point(3, 5));
        Assert.Equal((2.0, 0.0), (X(result), Y(result)));
    }

    static CCutObject* Object(int tag)
    {
        // Each element is a 32-byte block tagged in its first int so Tags can tell elements apart.
        var cutObject = (CCutObject*)Native.New(32u);
        *(int*)cutObject = tag;
        return cutObject;
    }

    static int[] Tags(std.CutObjectList* list)
    {
        // Sizes the array by bct(list) and reads the first int of each element that bcy returns.
        var tags = new int[Module1.bct(list)];
        for (uint i = 0; i < tags.Length; i++) tags[i] = *(int*)Module1.bcy(list, i);
        return tags;
    }

    [Fact]
    public void TheCutObjectListAssignsInsertsReadsAndReverses()
    {
        var list = (std.CutObjectList*)Native.New(24u);
        // Three copies of tag 1; bcm then reports 3.
        Module1.bdd(list, 3u, Object(1));
        Assert.Equal(3u, Module1.bcm(list));
        std.CutObjectList.iterator where;
        // bcn writes an iterator into where, and the next line moves its int at offset 4 on by one
        // 32-byte element, to just after the first element.
        Module1.bcn(list, &where);
        *(int*)((byte*)&where + 4) += 32;
        // Two copies of tag 2 inserted there give 1,2,2,1,1.
        Module1.bde(list, where, 2u, Object(2));
        Assert.Equal(new[] { 1, 2, 2, 1, 1 }, Tags(list));
        // The position comes from bco and the inserted value is element 1 of this same list, so
        // one more tag 2 lands at the end.
        Module1.bde(list, *Module1.bco(list, &where), 1u, Module1.bcy(list, 1u));
        Assert.Equal(new[] { 1, 2, 2, 1, 1, 2 }, Tags(list));
        Assert.Equal(1, *(int*)Module1.ctd(list, 0u));
        // Index 6 equals the element count and throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.bcy(list, 6u));

        // The range runs from element 0 to one element past element 4, so reversing 1,2,2,1,1
        // gives 1,1,2,2,1 and the last 2 stays put.
        Module1.bdf(list, Module1.bcy(list, 0u), (CCutObject*)((byte*)Module1.bcy(list, 4u) + 32));
        Assert.Equal(new[] { 1, 1, 2, 2, 1, 2 }, Tags(list));
        // Assigning one copy of element 2, itself a 2, leaves a single element tagged 2.
        Module1.bdd(list, 1u, Module1.bcy(list, 2u));
        Assert.Equal(new[] { 2 }, Tags(list));
        Assert.False(Module1.bcv(list));
    }

    [Fact]
    public void AssigningAListCoversEachSizeCase()
    {
        // Two separate 24-byte list headers, filled only through Module1 calls.
        var source = (std.CutObjectList*)Native.New(24u);
        var target = (std.CutObjectList*)Native.New(24u);
        Module1.bdd(source, 2u, Object(5));
        Module1.bck(target, source);
        Assert.Equal(new[] { 5, 5 }, Tags(target));
        // bcm matches the two elements copied into the empty target.
        Assert.Equal(2u, Module1.bcm(target));

        Module1.bdd(source, 1u, Object(6));
        Module1.bck(target, source);
        Assert.Equal(new[] { 6 }, Tags(target));
        // The target shrinks to one element while bcm stays 2, so bcm does not follow the element
        // count down.
        Assert.Equal(2u, Module1.bcm(target));

        Module1.bdd(source, 2u, Object(7));
        Module1.bck(target, source);
        Assert.Equal(new[] { 7, 7 }, Tags(target));

        // Four elements exceed the 2 reported so far; assigning the target to itself then leaves
        // all four 8s.
        Module1.bdd(source, 4u, Object(8));
        Module1.bck(target, source);
        Module1.bck(target, target);
        Assert.Equal(new[] { 8, 8, 8, 8 }, Tags(target));

        Module1.bdh(source);
        Module1.bck(target, source);
        // After bdh on the source, assigning it leaves the target reporting true from bcv while
        // bcm still reports 4.
        Assert.True(Module1.bcv(target));
        Assert.Equal(4u, Module1.bcm(target));
    }

    [Fact]
    public void ReleasingTheLastReferenceOfAShapeSetReleasesItsPathsAndPoints()
    {
        // The point list's int at offset 4 is set to 2, so seeing 1 at the end shows the release
        // dropped exactly one reference.
        var points = Points(true, 0, 0, 1, 1);
        *(int*)((byte*)points + 4) = 2;
        // A 32-byte path with 1 at offset 4 and an 8-byte entry block whose first pointer is the
        // point list; offset 20 takes the start, 24 and 28 the end.
        byte* path = Native.New(32u);
        *(int*)(path + 4) = 1;
        byte* entries = Native.New(8u);
        *(PT.fg**)entries = points;
        *(byte**)(path + 20) = entries;
        *(byte**)(path + 24) = *(byte**)(path + 28) = entries + 8;
        Assert.Equal(1, Module1.GetEntryCount((PT.fe*)path));
        // Passing entry 0 through bbt and then bbz returns the original point list pointer.
        Assert.True(Module1.bbz(Module1.bbt((PT.fb*)Module1.GetEntryAt((PT.fe*)path, 0))) == (WI.Simple.fh*)points);
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.GetEntryAt((PT.fe*)path, 1));

        // The set block follows the same layout, with one 4-byte handle pointing at the path.
        byte* set = Native.New(32u);
        *(int*)(set + 4) = 1;
        byte* handles = Native.New(4u);
        *(byte**)handles = path;
        *(byte**)(set + 20) = handles;
        *(byte**)(set + 24) = *(byte**)(set + 28) = handles + 4;
        // holder is a 4-byte block holding the set pointer, handed to bce.
        var holder = (cdl.es*)Native.New(4u);
        *(byte**)holder = set;
        Module1.bce(holder);

        // The set and the path each start with 1 at offset 4, and after bce the point list's count
        // has gone from 2 to 1.
        Assert.Equal(1, *(int*)((byte*)points + 4));
    }
}
