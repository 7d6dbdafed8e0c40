/*
 * Drives the managed process-database model through Module1's bridge functions, where each native
 * object is a block from Wrap around a managed object and Target reads that object back. The first
 * fact walks from database to record, condition, values and child values, changing them through
 * the bridge and checking the managed objects. The second fact shows that assigning conditions
 * copies, while assigning records, databases and auto roots moves the object and leaves the source
 * wrapper empty.
 */
using Cutting;
using Cutting.ProcessDatabase;
using Xunit;
using static Native;

public unsafe class ProcessDatabaseBridgeTests
{
    [Fact]
    public void TheHostKeepsRecordsConditionsAndValuesThroughTheBridge()
    {
        var database = (CCutProcessDatabase*)Wrap(new CutProcessDatabase());
        Assert.True(Module1.DatabaseAddRecord(database, Key("Plotter")));
        Assert.True(Module1.DatabaseAddRecord(database, Key("Spare")));
        Assert.True(Module1.DatabaseRemoveRecord(database, Key("Spare")));
        // Removing a record succeeds once; removing the same name again returns false.
        Assert.False(Module1.DatabaseRemoveRecord(database, Key("Spare")));
        Assert.Equal(1u, Module1.DatabaseGetRecordCount(database));
        Assert.True(Module1.DatabaseHasRecord(database, Key("Plotter")));
        // An empty wrapper that DatabaseGetRecord fills with the record found by name.
        var record = (CCutProcessDatabaseRecord*)Wrap(null);
        Module1.DatabaseGetRecord(database, Key("Plotter"), record);
        ((CutProcessDatabaseRecord)Target((byte*)record)).Conditions.Add(ProcessDatabaseModelTests.Condition());
        // The condition was added straight to the managed record, and the bridge still counts and
        // finds it by name.
        Assert.Equal(1u, Module1.RecordGetConditionCount(record));
        Assert.True(Module1.RecordHasCondition(record, Key("Thin vinyl")));

        var condition = (CProcessCondition*)Wrap(null);
        Module1.RecordGetCondition(record, 0u, condition);
        Assert.True(Module1.ConditionIsDefault(condition));
        // Changing the condition text leaves the four values of Condition() in place.
        Module1.ConditionSetCondition(condition, Key("thickness < 0.2"));
        Assert.Equal(4u, Module1.ConditionGetValueCount(condition));
        Assert.True(Module1.ConditionHasValue(condition, Key("Force")));
        var copy = (CProcessCondition*)Wrap(null);
        // Looked up by name, the copy equals the first wrapper; renaming it makes them unequal
        // while the record still has Thin vinyl, so the copy is a separate object.
        Module1.RecordGetCondition(record, Key("Thin vinyl"), copy);
        Assert.True(Module1.ProcessConditionEquals(copy, condition));
        Module1.ConditionSetName(copy, Key("Thick vinyl"));
        Assert.True(Module1.ProcessConditionNotEquals(copy, condition));
        Assert.True(Module1.RecordHasCondition(record, Key("Thin vinyl")));

        var force = (CProcessValue*)Wrap(null);
        Module1.ConditionGetValue(condition, 0u, force);
        Module1.ProcessValueSetValue(force, Key("150"));
        Module1.ProcessValueSetMinimumRange(force, 10);
        Module1.ProcessValueSetMaximumRange(force, 100);
        Module1.ProcessValueSetDefaultValue(force, Key("90"));
        Module1.ProcessValueSetVisible(force, true);
        Assert.Equal((10.0, 100.0), (Module1.ProcessValueGetMinimumRange(force), Module1.ProcessValueGetMaximumRange(force)));
        Assert.True(Module1.ProcessValueGetVisible(force));
        // The Force value itself, cast to a control, supplies range 10 to 100 and default 90, so
        // validation resets 150 to 90.
        Module1.ValidateProcessCondition(condition, (CCDControl*)force);
        Assert.Equal("90", ((ProcessValue)Target((byte*)force)).Value);

        var blade = (CProcessValue*)Wrap(null);
        // Index 3 is the Blade composite, whose one child Offset holds 0.25.
        Module1.ConditionGetValue(condition, 3u, blade);
        Assert.Equal(1u, Module1.ProcessValueGetChildCount(blade));
        Assert.True(Module1.ProcessValueHasChild(blade, Key("Offset")));
        var offset = (CProcessValue*)Wrap(null);
        Module1.ProcessValueGetChild(blade, Key("Offset"), offset);
        Assert.Equal("0.25", ((ProcessValue)Target((byte*)offset)).Value);
        Module1.ProcessValueGetChild(blade, 0u, offset);
        var offsetCopy = (CProcessValue*)Wrap(null);
        // The assigned copy keeps the concrete DoubleProcessValue type, and changing its value
        // makes it unequal to offset, so the two are separate.
        Module1.AssignProcessValue(offsetCopy, offset);
        Assert.IsType<DoubleProcessValue>(Target((byte*)offsetCopy));
        Assert.True(Module1.ProcessValueEquals(offsetCopy, offset));
        Module1.ProcessValueSetValue(offsetCopy, Key("0.5"));
        Assert.True(Module1.ProcessValueNotEquals(offsetCopy, offset));
        // Force has no children, so a lookup by name on it fails.
        Assert.Equal(0u, Module1.ProcessValueGetChildCount(force));
        Assert.False(Module1.ProcessValueHasChild(force, Key("Offset")));

        Module1.ClearProcessCondition(condition);
        Assert.Equal(0u, Module1.ConditionGetValueCount(condition));
        Module1.RecordClearConditions(record);
        Assert.Equal(0u, Module1.RecordGetConditionCount(record));
    }

    [Fact]
    public void CopiesOfConditionsAreIndependentAndRecordsMoveBetweenWrappers()
    {
        // The copy is assigned, assigned to itself and cleared, and the source still holds four
        // values.
        var condition = (CProcessCondition*)Wrap(ProcessDatabaseModelTests.Condition());
        var copy = (CProcessCondition*)Wrap(null);
        Module1.AssignProcessCondition(copy, condition);
        Module1.AssignProcessCondition(copy, copy);
        Module1.ClearProcessCondition(copy);
        Assert.Equal(4u, Module1.ConditionGetValueCount(condition));

        var record = (CCutProcessDatabaseRecord*)Wrap(new CutProcessDatabaseRecord());
        Module1.RecordSetName(record, Key("Plotter"));
        var moved = (CCutProcessDatabaseRecord*)Wrap(null);
        // Record assignment moves: the source wrapper's target becomes null and the destination
        // holds the Plotter record.
        Module1.AssignProcessDatabaseRecord(moved, record);
        Assert.Null(Target((byte*)record));
        Assert.Equal("Plotter", ((CutProcessDatabaseRecord)Target((byte*)moved)).Name);
        var database = (CCutProcessDatabase*)Wrap(new CutProcessDatabase());
        var movedDatabase = (CCutProcessDatabase*)Wrap(null);
        Module1.AssignProcessDatabase(movedDatabase, database);
        Assert.Null(Target((byte*)database));
        // Database assignment moves the same way; the moved database has no records.
        Assert.Equal(0u, Module1.DatabaseGetRecordCount(movedDatabase));
        // Index 0x80000000 on a record that has no conditions throws.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => Module1.RecordGetCondition(moved, 0x80000000u, condition));

        // Each auto root type goes through the same helper, with the handle addresses cast to that
        // root type.
        MovesIntoItsOwnHandle(new CutProcessDatabaseRecord(), new CutProcessDatabaseRecord(), (root, right) => Module1.AssignRoot((msclr.AutoRootRecord*)root, (msclr.AutoRootRecord*)right));
        MovesIntoItsOwnHandle(new CutProcessDatabase(), new CutProcessDatabase(), (root, right) => Module1.AssignRoot((msclr.AutoRootDatabase*)root, (msclr.AutoRootDatabase*)right));
        MovesIntoItsOwnHandle(new Global(), new Global(), (root, right) => Module1.AssignRoot((msclr.AutoRootGlobal*)root, (msclr.AutoRootGlobal*)right));
    }

    delegate void RootAssign(void* root, void* right);

    /// <summary>A root moved into keeps its own handle, retargeted to the moved object.</summary>
    static void MovesIntoItsOwnHandle(object previous, object moved, RootAssign assign)
    {
        // Offset 4 of each wrapper holds the int handle, and assign receives those two addresses.
        byte* held = Wrap(previous), right = Wrap(moved);
        int handle = *(int*)(held + 4);
        assign(held + 4, right + 4);
        // held keeps its handle number but now reaches the moved object, and right reaches
        // nothing.
        Assert.Equal(handle, *(int*)(held + 4));
        Assert.Same(moved, Target(held));
        Assert.Null(Target(right));
    }
}
