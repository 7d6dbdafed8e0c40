/*
 * Tests the managed CutterData loader directly, without the bridge. Driver writes XML to a
 * temporary file and returns its path, and Xml describes a small driver. The tests check what that
 * driver loads, which broken inputs are rejected with which error while earlier data survives, and
 * that copy constructors yield independent objects.
 */
using System.IO;
using Cutting;
using Xunit;

public class DriverModelTests
{
    internal static string Driver(string xml)
    {
        // Path.GetTempFileName creates an empty file and returns its name, so LoadDriver reads
        // exactly the text written here.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, xml);
        return path;
    }

    /// <summary>
    /// Cut is the default process, with one composite control and a red default colour; Pen has
    /// none. The driver has no registration marks, which the first test's null checks rely on.
    /// </summary>
    internal const string Xml = @"<CutterData Name='Vinyl' CoreDeviceType='3' MajorVersion='2'>
  <Processes>
    <Process Name='Cut' IsDefault='true' ToolType='1'>
      <Controls>
        <CompositeControl Name='Blade'><Children><Control Name='Depth' MaximumRange='2' /></Children></CompositeControl>
      </Controls>
      <DefaultColor Red='255' />
    </Process>
    <Process Name='Pen' />
  </Processes>
  <Ports><Port Name='USB' IsDefault='true' BaudRate='9600' /></Ports>
  <Pauses><Pause Name='Load' ShowCancelBtn='true' /></Pauses>
</CutterData>";

    [Fact]
    public void ADriverFileLoadsItsProcessesControlsPortsAndDefaults()
    {
        var data = new CutterData();
        Assert.Equal(CD_ERROR.CD_ERROR_NONE, data.LoadDriver(Driver(Xml)));
        Assert.Equal(3u, data.CoreDeviceType);
        Assert.Equal(2, data.Processes.Count);
        Assert.Same(data.Processes["Cut"], data.Processes.DefaultProcess);
        Assert.Equal(255u, data.Processes.DefaultProcess.DefaultColor.Red);
        Assert.Null(data.Processes["Pen"].DefaultColor);
        var blade = (CompositeControl)data.Processes["Cut"].Controls["Blade"];
        Assert.Equal(2.0, blade.Children["Depth"].MaximumRange);
        Assert.Equal(9600, (int)data.Ports.DefaultPort.BaudRate);
        Assert.True(data.Pauses["Load"].ShowCancelBtn);
        Assert.Null(data.RegistrationMarks.DefaultRegistrationMark);
    }

    [Fact]
    public void AMissingOrUnreadableDriverIsReportedAndLeavesTheDataAsItWas()
    {
        var data = new CutterData();
        data.LoadDriver(Driver(Xml));
        // A missing path gives FILE_NOT_FOUND. Truncated XML, a wrong root, an unknown attribute,
        // a non-numeric version, a pause without a name, an unknown element and an empty
        // DisplayName all give INVALID_DRIVER.
        Assert.Equal(CD_ERROR.CD_ERROR_FILE_NOT_FOUND, data.LoadDriver(Path.Combine(Path.GetTempPath(), "no-such-driver.xml")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<CutterData><Processes>")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<Cutter />")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<CutterData Speed='1' />")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<CutterData MajorVersion='one' />")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<CutterData><Pauses><Pause /></Pauses></CutterData>")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<CutterData><Processes><Proces Name='Kiss' /></Processes></CutterData>")));
        Assert.Equal(CD_ERROR.CD_ERROR_INVALID_DRIVER, data.LoadDriver(Driver("<CutterData><UserGlobals><Control Name='X'><DisplayName /></Control></UserGlobals></CutterData>")));
        // None of the rejected files changed the data, so the two processes loaded first are still
        // there. A valid empty driver then replaces them with none.
        Assert.Equal(2, data.Processes.Count);
        Assert.Equal(CD_ERROR.CD_ERROR_NONE, data.LoadDriver(Driver("<CutterData />")));
        Assert.Empty(data.Processes);
    }

    [Fact]
    public void CopiesOfCutterDataProcessesAndControlsAreIndependent()
    {
        var data = new CutterData();
        data.LoadDriver(Driver(Xml));
        // Copy trace: the copy's Cut red goes to 1 and its Depth maximum to 9, while the original
        // keeps 255 and 2. Clearing the copy's ports leaves the original with its one port.
        var copy = new CutterData(data);
        copy.Processes["Cut"].DefaultColor.Red = 1;
        ((CompositeControl)copy.Processes["Cut"].Controls["Blade"]).Children["Depth"].MaximumRange = 9;
        copy.Ports.Clear();
        Assert.Equal(255u, data.Processes["Cut"].DefaultColor.Red);
        Assert.Equal(2.0, ((CompositeControl)data.Processes["Cut"].Controls["Blade"]).Children["Depth"].MaximumRange);
        Assert.Single(data.Ports);
        Assert.Equal("Vinyl", copy.Name);

        var process = new Process(data.Processes["Cut"]);
        process.Controls.Clear();
        Assert.Single(data.Processes["Cut"].Controls);
        var blade = new CompositeControl(data.Processes["Cut"].Controls["Blade"]);
        blade.Children.Clear();
        // Building a Control from a composite yields a plain Control. Clearing the composite
        // copy's children leaves the original's one child in place.
        Assert.Equal(typeof(Control), new Control(blade).GetType());
        Assert.Single(((CompositeControl)data.Processes["Cut"].Controls["Blade"]).Children);
    }
}
