/*
 * Checks that CopyFrom, even onto itself, gives the target its own value, so releasing the source
 * zeroes only the source while the target reads cutter until it is released.
 */
using Xunit;

public unsafe class TokenTests
{
    [Fact]
    public void ACopiedTokenKeepsItsValueWhenTheSourceIsReleased()
    {
        ATL.Token source, target;
        *(int*)&source = *(int*)&target = 0;
        Module1.CStringSet((ATL.CStringA*)&source, "cutter");
        ATL.Token.CopyFrom(&target, &source);
        ATL.Token.CopyFrom(&target, &target);
        ATL.Token.Release(&source);
        Assert.Equal(0, *(int*)&source);
        Assert.Equal("cutter", new string(*(sbyte**)&target));
        ATL.Token.Release(&target);
        Assert.Equal(0, *(int*)&target);
    }
}
