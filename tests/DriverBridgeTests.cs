/*
 * Reads a loaded driver through the native CutterData bridge and checks the conversion rules at
 * its edges. Each accessor looks up the managed object by key and fills a wrapper the caller made,
 * sized to match its native record. The assertions then confirm that the values arrive on the host
 * side. Further tests cover units with no native equivalent reading as none, copying controls by
 * kind, moving ports, interrogation events and marks, and absent defaults.
 */
using Cutting;
using Xunit;
using static Native;

public unsafe class DriverBridgeTests
{
    /// <summary>
    /// Every caller starts from this data: Plotter.xml is loaded into a fresh 132-byte wrapper, and
    /// the test fails unless no error is reported.
    /// </summary>
    static CCutterData* LoadPlotter()
    {
        var data = (CCutterData*)Wrap(new CutterData(), 132u);
        Assert.Equal(CD_ERROR.CD_ERROR_NONE, Module1.CutterDataLoadDriver(data, Key("Plotter.xml")));
        return data;
    }

    [Fact]
    public void TheHostReadsALoadedDriverThroughTheBridge()
    {
        var data = LoadPlotter();
        Assert.Equal(2u, Module1.CutterDataGetCoreDeviceType(data));
        // The version is read as three separate parts, 1, 4 and 12.
        Assert.Equal((1u, 4u, 12u), (Module1.CutterDataGetMajorVersion(data), Module1.CutterDataGetMinorVersion(data), Module1.CutterDataGetRevision(data)));

        var global = (CCDGlobal*)Wrap(null);
        // Each keyed entry is first confirmed with its Has call, and only then does the Get call
        // fill the wrapper.
        Assert.True(Module1.CutterDataHasGlobal(data, Key("Units")));
        Module1.CutterDataGetGlobal(data, Key("Units"), global);
        Assert.Equal(1, (int)Module1.application_XGetMeasurementType(global));
        var command = (CCDCommand*)Wrap(null);
        Assert.True(Module1.CutterDataHasCommand(data, Key("Initialize")));
        Module1.CutterDataGetCommand(data, Key("Initialize"), command);
        Assert.Equal("PU;", ((Command)Target((byte*)command)).ModalCommandString);

        // Position is reused below as the target for the process event Done, so this wrapper ends
        // up holding that event.
        var position = (CCDEvent*)Wrap(null);
        Assert.True(Module1.CutterDataHasEvent(data, Key("Position")));
        Module1.CutterDataGetEvent(data, Key("Position"), position);
        // The event's parser results form a keyed map with one entry, X. Its result carries 2
        // decimal places and uses machine units.
        Assert.Equal(1u, Module1.application_XParserResultsSize(position));
        Assert.True(Module1.application_XParserResultsContains(position, Key("X")));
        var result = (CLanguageParserResult*)Wrap(null);
        Module1.application_XParserResultsObject(position, Key("X"), result);
        Assert.Equal(2u, Module1.GetDecimalPlaces(result));
        Assert.True(Module1.GetUseMachineUnits(result));

        // Controls use a 112-byte wrapper, processes 40 and ports 104, the same record sizes
        // DriverRecordTests builds by hand.
        var speed = (CCDControl*)Wrap(null, 112u);
        Assert.True(Module1.CutterDataHasUserGlobal(data, Key("Speed")));
        Module1.CutterDataGetUserGlobal(data, Key("Speed"), speed);
        Assert.Equal(CCDControl.MEASUREMENT_TYPE.MT_VELOCITY, Module1.application_XGetMeasurementUnit(speed));
        Assert.Equal((1.0, 80.0, 1u), (Module1.GetMinimumRange(speed), Module1.GetMaximumRange(speed), Module1.GetProcessOrder(speed)));
        Assert.True(Module1.GetVisible(speed));
        Assert.Equal(1.0, Module1.application_XGetMultiplier(speed));

        var process = (CCDProcess*)Wrap(null, 40u);
        Assert.True(Module1.CutterDataHasProcess(data, Key("Draw")) && Module1.CutterDataHasDefaultProcess(data));
        // The default process is fetched without a key. Its Blade control has one child, Offset,
        // which is reached by a second lookup on the blade wrapper.
        Module1.CutterDataGetDefaultProcess(data, process);
        Assert.Equal(1, (int)Module1.application_XGetType(process));
        Assert.True(Module1.application_XIsDefault(process));
        Assert.Equal(2u, Module1.application_XControlsSize(process));
        Assert.True(Module1.application_XControlsContains(process, Key("Blade")));
        var blade = (CCDControl*)Wrap(null, 112u);
        Module1.application_XControlsObject(process, Key("Blade"), blade);
        Assert.Equal(1u, Module1.application_XChildrenSize(blade));
        Assert.True(Module1.application_XChildrenContains(blade, Key("Offset")));
        var offset = (CCDControl*)Wrap(null, 112u);
        Module1.application_XChildrenObject(blade, Key("Offset"), offset);
        Assert.Equal(CCDControl.MEASUREMENT_TYPE.MT_LENGTH, Module1.application_XGetMeasurementUnit(offset));
        Assert.Equal(1u, Module1.application_XEventsSize(process));
        Assert.True(Module1.application_XEventsContains(process, Key("Done")));
        Module1.application_XEventsObject(process, Key("Done"), position);
        Assert.Equal("OK", ((CuttingEvent)Target((byte*)position)).String);
        Assert.True(Module1.application_XDefaultColorExists(process));
        // Blue is read through ProcessGetDefaultColorBlue while red and green use the
        // application_X accessors. All three come from the same default colour, 255, 0, 0.
        Assert.Equal((255u, 0u, 0u), (Module1.application_XDefaultColorRed(process), Module1.application_XDefaultColorGreen(process), Module1.ProcessGetDefaultColorBlue(process)));

        var port = (CCDPort*)Wrap(null, 104u);
        Assert.True(Module1.CutterDataHasPort(data, Key("File")) && Module1.CutterDataHasDefaultPort(data));
        // The default port and then the File port are fetched into the same wrapper. The second
        // fetch replaces the first, so the prompt and auto-increment checks read the File port.
        Module1.CutterDataGetDefaultPort(data, port);
        Assert.True(Module1.application_XIsDefault(port));
        Assert.Equal((9600, 8, 1), ((int)Module1.application_XBaudRate(port), (int)Module1.application_XDataBits(port), (int)Module1.application_XStopBits(port)));
        Assert.Equal((5000, 3), (Module1.application_XInitialTimeout(port), Module1.application_XRetries(port)));
        Module1.CutterDataGetPort(data, Key("File"), port);
        Assert.True(Module1.application_XPromptForFilename(port) && Module1.application_XAutoIncrementFilename(port));

        var mark = (CCDRegistrationMark*)Wrap(null);
        Assert.True(Module1.CutterDataHasRegistrationMark(data, Key("Corner")) && Module1.CutterDataHasDefaultRegistrationMark(data));
        Module1.CutterDataGetDefaultRegistrationMark(data, mark);
        Assert.True(Module1.RegistrationMarkIsDefault(mark));
        var size = (CCDInterrogationEvent*)Wrap(null);
        Assert.True(Module1.CutterDataHasInterrogationEvent(data, Key("Size")));
        Module1.CutterDataGetInterrogationEvent(data, Key("Size"), size);
        Assert.Equal((2000u, 16u), (Module1.application_XTimeout(size), Module1.application_XCharacterLength(size)));
        Assert.False(Module1.application_XPromptUser(size));
        var pause = (CCDPause*)Wrap(null);
        Assert.True(Module1.CutterDataHasPause(data, Key("LoadMedia")));
        Module1.CutterDataGetPause(data, Key("LoadMedia"), pause);
        Assert.True(Module1.application_XShowCancelBtn(pause));

        // CutterDataCopy gives an independent copy: changing the copy's device type to 9 and
        // clearing its processes leaves the original at 2 with its Cut process.
        var copy = (CCutterData*)Wrap(null, 132u);
        Module1.CutterDataCopy(copy, data);
        Module1.CutterDataSetCoreDeviceType(copy, 9u);
        ((CutterData)Target((byte*)copy)).Processes.Clear();
        Assert.Equal(2u, Module1.CutterDataGetCoreDeviceType(data));
        Assert.True(Module1.CutterDataHasProcess(data, Key("Cut")));
    }

    [Fact]
    public void UnitsWithoutANativeCounterpartReadAsNone()
    {
        var control = new Control();
        var wrapper = (CCDControl*)Wrap(control, 112u);
        var value = new Cutting.ProcessDatabase.DoubleProcessValue();
        var valueWrapper = (CProcessValue*)Wrap(value);
        // Each unit is fed to both a control and a process value, so both conversion paths are
        // checked. Area through Fahrenheit and None all give MT_NONE, while Weight maps to
        // MT_WEIGHT.
        foreach (var type in new[] { PSQueueNet.Utilities.MeasurementTypes.Area, PSQueueNet.Utilities.MeasurementTypes.Volume, PSQueueNet.Utilities.MeasurementTypes.Resolution, PSQueueNet.Utilities.MeasurementTypes.Celsius, PSQueueNet.Utilities.MeasurementTypes.Fahrenheit, PSQueueNet.Utilities.MeasurementTypes.None })
        {
            control.MeasurementType = value.MeasurementType = type;
            Assert.Equal(CCDControl.MEASUREMENT_TYPE.MT_NONE, Module1.application_XGetMeasurementUnit(wrapper));
            Assert.Equal(CCDControl.MEASUREMENT_TYPE.MT_NONE, Module1.ProcessValueGetMeasurementType(valueWrapper));
        }
        control.MeasurementType = value.MeasurementType = PSQueueNet.Utilities.MeasurementTypes.Weight;
        Assert.Equal(CCDControl.MEASUREMENT_TYPE.MT_WEIGHT, Module1.application_XGetMeasurementUnit(wrapper));
        Assert.Equal(CCDControl.MEASUREMENT_TYPE.MT_WEIGHT, Module1.ProcessValueGetMeasurementType(valueWrapper));
    }

    [Fact]
    public void ControlsSetAndCopyByKindAndOnlyCompositesHaveChildren()
    {
        var control = (CCDControl*)Wrap(new Control(), 112u);
        Module1.SetControlName(control, Key("Speed"));
        Module1.SetDisplayName(control, Key("Cutting speed"));
        Module1.SetListValues(control, Key("slow,fast"));
        // Control type 7 and variable type 3 are cast from plain numbers and must come back
        // unchanged.
        Module1.SetControlType(control, (CCDControl.CONTROL_TYPE)7);
        Module1.SetVariableType(control, (CCDControl.VARIABLE_TYPE)3);
        Module1.SetSendTerminator(control, true);
        Assert.Equal(7, (int)Module1.GetControlType(control));
        Assert.Equal(3, (int)Module1.GetVariableType(control));
        Assert.True(Module1.GetSendTerminator(control));
        // A plain Control has no children: its size is 0, Contains is false, and the children
        // lookup leaves the wrapper empty.
        Assert.Equal(0u, Module1.application_XChildrenSize(control));
        Assert.False(Module1.application_XChildrenContains(control, Key("Speed")));
        var untouched = (CCDControl*)Wrap(null, 112u);
        Module1.application_XChildrenObject(control, Key("Speed"), untouched);
        Assert.Null(Target((byte*)untouched));

        var copy = (CCDControl*)Wrap(null, 112u);
        // AssignControl copies rather than shares: the copy has the display name but is a
        // different managed object. Assigning a CompositeControl into the same wrapper gives it
        // the composite's one child, so the copy takes the source's kind.
        Module1.AssignControl(copy, control);
        Assert.Equal("Cutting speed", ((Control)Target((byte*)copy)).DisplayName);
        Assert.NotSame(Target((byte*)control), Target((byte*)copy));
        var composite = (CCDControl*)Wrap(new CompositeControl { Children = { ["Depth"] = new Control() } }, 112u);
        Module1.AssignControl(copy, composite);
        Assert.Equal(1u, Module1.application_XChildrenSize(copy));
    }

    [Fact]
    public void PortsInterrogationEventsAndMarksMoveAndMissingDefaultsReadAsAbsent()
    {
        var source = (CCDPort*)Wrap(new Port { Retries = 4 }, 104u);
        var target = (CCDPort*)Wrap(null, 104u);
        // Assign on ports and interrogation events moves the object. The source wrapper is left
        // empty, and the target holds retries 4 or timeout 5.
        Module1.Assign(target, source);
        Assert.Null(Target((byte*)source));
        Assert.Equal(4, Module1.application_XRetries(target));
        var question = (CCDInterrogationEvent*)Wrap(new InterrogationEvent { Timeout = 5 });
        var answer = (CCDInterrogationEvent*)Wrap(null);
        Module1.Assign(answer, question);
        Assert.Null(Target((byte*)question));
        Assert.Equal(5u, Module1.application_XTimeout(answer));
        var mark = (CCDRegistrationMark*)Wrap(new RegistrationMark { Default = true });
        var moved = (CCDRegistrationMark*)Wrap(null);
        Module1.RegistrationMarkMove(moved, mark);
        Assert.True(Module1.RegistrationMarkIsDefault(moved));

        // A CutterData with nothing loaded has no default process, port or registration mark.
        // Asking for the default mark anyway empties the wrapper that held the moved mark.
        var data = (CCutterData*)Wrap(new CutterData(), 132u);
        Assert.False(Module1.CutterDataHasDefaultProcess(data) || Module1.CutterDataHasDefaultPort(data) || Module1.CutterDataHasDefaultRegistrationMark(data));
        Module1.CutterDataGetDefaultRegistrationMark(data, moved);
        Assert.Null(Target((byte*)moved));
        // A process without a default colour reports it as absent and reads blue as 0.
        Assert.False(Module1.application_XDefaultColorExists((CCDProcess*)Wrap(new Process(), 40u)));
        Assert.Equal(0u, Module1.ProcessGetDefaultColorBlue((CCDProcess*)Wrap(new Process(), 40u)));
    }
}
