/*
 * Tests native stream variables, style archiving, copies of counted references, and rendering,
 * each set up in blocks from New with fields written at fixed offsets. NewVariables stores a
 * managed CutStreamVariables' handle at offset 36 so Module1's native calls reach that object. The
 * other facts build a style, arrays of references and a cut object by hand, then check values read
 * back, counts at offset 4 and the text of the rendered file.
 */
using System.IO;
using Cutting;
using Cutting.ProcessDatabase;
using Xunit;
using static Native;

public unsafe class StreamStyleRenderTests
{
    static CutStreamVariables* NewVariables(Cutting.CutStreamVariables managed)
    {
        // A 44-byte block receives, at offset 36, the handle int found at offset 4 of the managed
        // object's wrapper.
        byte* variables = New(44u);
        *(int*)(variables + 36) = *(int*)(Wrap(managed) + 4);
        return (CutStreamVariables*)variables;
    }

    static ATL.CStringA* Text(string value) => (ATL.CStringA*)CString(value);

    [Fact]
    public void StreamVariablesKeepStandardMachineAndPreviousValues()
    {
        var managed = new Cutting.CutStreamVariables();
        var variables = NewVariables(managed);
        // Each SetValue keeps the earlier pair as previous: after 10 with 2.5 and then 20 with 3,
        // standard is 20 and machine 60, previous standard 10 and machine 25, each machine value
        // being the standard times the factor.
        Module1.SetValue(variables, Text("Speed"), 10, 2.5, false);
        Module1.SetValue(variables, Text("Speed"), 20, 3, false);
        Assert.True(Module1.HasVariable(variables, Text("Speed")));
        Assert.False(Module1.HasVariable(variables, Text("Force")));
        Assert.Equal((20.0, 60.0), (Module1.GetStandardValue(variables, Text("Speed")), Module1.GetMachineValue(variables, Text("Speed"))));
        Assert.Equal((10.0, 25.0), (Module1.GetPreviousStandardValue(variables, Text("Speed")), Module1.GetPreviousMachineValue(variables, Text("Speed"))));
        // Setting machine 90 goes back through factor 3 to standard 30.
        Module1.SetMachineValue(variables, Text("Speed"), 90, false);
        Assert.Equal(30.0, Module1.GetStandardValue(variables, Text("Speed")));
        var zMode = (CV_Z_MODES)2;
        Module1.SetZMode(variables, &zMode);
        Assert.Equal(zMode, Module1.GetZMode(variables));

        var data = new CutterData();
        data.Pauses["Load"] = new Pause();
        // The managed pauses are cleared after SetCutterData, yet Load is still found, so the data
        // was copied; a missing pause returns false and leaves the wrapper empty.
        Module1.SetCutterData(variables, (CCutterData*)Wrap(data, 132u));
        data.Pauses.Clear();
        var pause = (CCDPause*)Wrap(null);
        Assert.False(Module1.GetPause(variables, Text("Unload"), pause));
        Assert.Null(Target((byte*)pause));
        Assert.True(Module1.GetPause(variables, Text("Load"), pause));
        // SetProcess reaches the managed variables, whose Process name becomes Cut.
        Module1.SetProcess(variables, (CCDProcess*)Wrap(new Process { Name = "Cut" }, 40u));
        Assert.Equal("Cut", managed.Process.Name);

        var global = new ProcessCondition();
        global.ProcessValues.Add(new DoubleProcessValue { Name = "Force", Value = "100", Multiplier = 2 });
        // Global Force is 100 with multiplier 2 and the condition's Force is 120; the global list
        // is cleared before the update, yet the previous machine value is 200, so it was copied
        // when set.
        Module1.SetGlobalCondition(variables, (CProcessCondition*)Wrap(global));
        Module1.SetCondition(variables, (CProcessCondition*)Wrap(ProcessDatabaseModelTests.Condition()));
        global.ProcessValues.Clear();
        Module1.UpdateNonSourceCodeVars(variables);
        Assert.Equal(120.0, Module1.GetStandardValue(variables, Text("Force")));
        Assert.Equal(200.0, Module1.GetPreviousMachineValue(variables, Text("Force")));
        // Overcut from the condition does not become a variable.
        Assert.False(Module1.HasVariable(variables, Text("Overcut")));
    }

    [Fact]
    public void AStyleWrittenToAnArchiveReadsBackFieldForField()
    {
        byte* style = New(52u);
        string name = "A style name longer than sixteen";
        // fixed pins the ASCII bytes for the call that writes the name into the string at offset
        // 8.
        fixed (byte* characters = System.Text.Encoding.ASCII.GetBytes(name)) Module1.StdStringAssign((std.StdString*)(style + 8), characters, name.Length);
        *(long*)(style + 32) = 0x0102030405060708;
        *(long*)(style + 40) = -2;
        // The longs at 32 and 40 and the byte at 48 are compared after reading back.
        style[48] = 1;
        string path = Path.GetTempFileName();
        // The archive pointer is offset 4 of the wrapped FileStream, and the file is closed before
        // it is reopened for reading.
        using (var stream = File.Create(path)) Module1.WriteStyle((WI.Simple.Style*)style, (PT.Archive*)(Wrap(stream) + 4));
        byte* read = New(52u);
        using (var stream = File.OpenRead(path)) Module1.ReadStyle((WI.Simple.Style*)read, (PT.Archive*)(Wrap(stream) + 4));
        Assert.Equal(name, new string(Module1.StdStringData((std.StdString*)(read + 8))));
        Assert.Equal((0x0102030405060708L, -2L, (byte)1), (*(long*)(read + 32), *(long*)(read + 40), read[48]));
    }

    [Fact]
    public void StyleAndNodeReferencesCopyWithTheirCountsKept()
    {
        // Two 52-byte styles, each with 1 at offset 4, and room for three references.
        byte* style = New(52u), other = New(52u);
        *(int*)(style + 4) = 1;
        *(int*)(other + 4) = 1;
        var refs = (byte**)New(12u);
        refs[0] = style;
        refs[1] = other;
        // Copying slot 0 into slot 1 raises style's count to 2.
        Module1.CopyStyleRefs((WI.Simple.StyleRef*)refs, (WI.Simple.StyleRef*)(refs + 1), (WI.Simple.StyleRef*)(refs + 1), default, default, default);
        Assert.Equal(2, *(int*)(style + 4));
        Module1.CopyBackwardStyleRefs((WI.Simple.StyleRef*)refs, (WI.Simple.StyleRef*)(refs + 2), (WI.Simple.StyleRef*)(refs + 3), default, default, default);
        Module1.FillStyleRefs((WI.Simple.StyleRef*)refs, (WI.Simple.StyleRef*)(refs + 3), (WI.Simple.StyleRef*)refs);
        // After the backward copy and the fill, all three slots hold style and its count is 3, one
        // per slot.
        Assert.Equal(3, *(int*)(style + 4));

        // Each node entry is two ints: a node pointer and a value, here 7.
        byte* node = New(8u);
        *(int*)(node + 4) = 1;
        var entries = (int*)New(24u);
        entries[0] = (int)node;
        entries[1] = 7;
        // The first entry is copied into the second, then the first two are copied backward into
        // the second and third, so the node fills three entries with count 3 and the last int is
        // 7.
        Module1.CopyNodeEntries((WI.Simple.NodeEntry*)entries, (WI.Simple.NodeEntry*)(entries + 2), (WI.Simple.NodeEntry*)(entries + 2), default, default, default);
        Module1.CopyBackwardNodeEntries((WI.Simple.NodeEntry*)entries, (WI.Simple.NodeEntry*)(entries + 4), (WI.Simple.NodeEntry*)(entries + 6), default, default, default);
        Assert.Equal(3, *(int*)(node + 4));
        Assert.Equal(7, entries[5]);
    }

    [Fact]
    public void NativeCutObjectsRenderToAFile()
    {
        var cutObject = CutObjectTests.NewCutObject(4, out var polygon);
        *(uint*)((byte*)cutObject + 16) = 0x0000FF;
        byte* entry = New(48u), subPoly = New(24u);
        *(byte**)entry = subPoly;
        *(int*)(subPoly + 4) = 1;
        var vertices = (double*)New(48u);
        // Six doubles form two vertices of three, so the path holds (1.5,2) and (3,4); the third
        // double of each is left unset.
        vertices[0] = 1.5; vertices[1] = 2; vertices[3] = 3; vertices[4] = 4;
        *(double**)(subPoly + 12) = vertices;
        *(double**)(subPoly + 16) = *(double**)(subPoly + 20) = vertices + 6;
        *(byte**)((byte*)polygon + 12) = entry;
        *(byte**)((byte*)polygon + 16) = *(byte**)((byte*)polygon + 20) = entry + 48;
        byte* objects = New(20u);
        // A one-element cut-object vector at offset 4 of a 20-byte block serves as the objects to
        // render.
        Module1.ConstructCutObjectVector((std.CutObjectVector*)(objects + 4), 1u, cutObject);

        var renderer = Module1.ConstructRenderer((CCutRenderer*)New(8u));
        Module1.SetLineWidth(renderer, 3);
        Module1.SetDash(renderer, true);
        Assert.True(Module1.IsDash(renderer));
        string path = Path.GetTempFileName();
        // The first line echoes page 210x297, image 800x600, line width, dash and vector flag;
        // next come one object line and its indented path points.
        Module1.Render(renderer, (CCutObjects*)objects, Ansi(path), 210, 297, 800, 600, true);
        string[] lines = File.ReadAllLines(path);
        Assert.Equal("render file 210x297 image 800x600 line 3 dash True vector True", lines[0]);
        Assert.Equal("object page 4 colour 0000FF width 0.5", lines[1]);
        Assert.Equal("  path 1.5,2 3,4", lines[2]);
    }
}
