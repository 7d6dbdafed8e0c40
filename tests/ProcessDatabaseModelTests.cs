/*
 * Tests the managed process-database model without the bridge. Condition builds a default
 * condition named Thin vinyl with four typed values, the last a Blade composite holding an Offset
 * child; the bridge and render tests share it. The facts cover lookup by name, where missing names
 * give null, validation of a value against a control's range, list and default, equality by
 * content, and deep copying.
 */
using Cutting;
using Cutting.ProcessDatabase;
using Xunit;

public class ProcessDatabaseModelTests
{
    internal static ProcessCondition Condition()
    {
        // Blade becomes value 3 and is the only value with children.
        var blade = new CompositeProcessValue { Name = "Blade" };
        blade.Children.Add(new DoubleProcessValue { Name = "Offset", Value = "0.25" });
        var condition = new ProcessCondition { Name = "Thin vinyl", Condition = "thickness < 0.1", IsDefault = true };
        condition.ProcessValues.AddRange(new ProcessValue[]
        {
            new LongProcessValue { Name = "Force", Value = "120" },
            new BooleanProcessValue { Name = "Overcut", Value = "True" },
            new StringListProcessValue { Name = "Blade type", Value = "45" },
            blade,
        });
        return condition;
    }

    [Fact]
    public void ADatabaseFindsItsRecordsConditionsAndValues()
    {
        var database = new CutProcessDatabase();
        var record = new CutProcessDatabaseRecord { Name = "Plotter" };
        record.Conditions.Add(Condition());
        database.Add(record.Name, record);

        var found = database.HasRecord("Plotter").HasCondition("Thin vinyl");
        Assert.Equal(4, found.ProcessValues.Count);
        Assert.True(found.ProcessValues.ContainsKey("Overcut"));
        // Overcut was given as True and reads back as true, so the boolean value rewrites its
        // text.
        Assert.Equal("true", found.ProcessValues[1].Value);
        var blade = (CompositeProcessValue)found.ProcessValues[found.ProcessValues.IndexOf("Blade")];
        Assert.Equal("0.25", blade.Children[blade.Children.IndexOf("Offset")].Value);
        Assert.Null(database.HasRecord("Other"));
        Assert.Null(record.HasCondition("Thick"));
        Assert.True(database.Remove("Plotter"));
    }

    [Fact]
    public void ValidateResetsAValueOutsideTheControlsRules()
    {
        var condition = Condition();
        // 120 lies within 10 to 400 and passes; against 10 to 100 it fails and takes the default
        // 80.
        Assert.True(condition.Validate(new Control { Name = "Force", MinimumRange = 10, MaximumRange = 400 }));
        Assert.False(condition.Validate(new Control { Name = "Force", MinimumRange = 10, MaximumRange = 100, DefaultValue = "80" }));
        Assert.Equal("80", condition.ProcessValues[0].Value);
        // With no default on the control, a failing check leaves 80 as it was.
        Assert.False(condition.Validate(new Control { Name = "Force", MinimumRange = 10, MaximumRange = 50 }));
        Assert.Equal("80", condition.ProcessValues[0].Value);
        // 45 is found in a list written with spaces after the commas; against 30,60 it fails and
        // takes the default 30.
        Assert.True(condition.Validate(new Control { Name = "Blade type", ListValues = "30, 45, 60" }));
        Assert.False(condition.Validate(new Control { Name = "Blade type", ListValues = "30,60", DefaultValue = "30" }));
        Assert.Equal("30", condition.ProcessValues[2].Value);
        // A control whose name matches no value fails.
        Assert.False(condition.Validate(new Control { Name = "Speed" }));
        // A long value throws FormatException when given non-numeric text.
        Assert.Throws<System.FormatException>(() => new LongProcessValue { Value = "fast" });
    }

    [Fact]
    public void ConditionsAndValuesCompareByWhatTheyHoldAndCopyIndependently()
    {
        var condition = Condition();
        // The copy starts equal, but changing its child leaves the original at 0.25, so the copy
        // is deep.
        var copy = new ProcessCondition(condition);
        Assert.Equal(condition, copy);
        ((CompositeProcessValue)copy.ProcessValues[3]).Children[0].Value = "0.5";
        Assert.NotEqual(condition, copy);
        Assert.Equal("0.25", ((CompositeProcessValue)condition.ProcessValues[3]).Children[0].Value);

        // Copying keeps MaximumRange 3, yet equality ignores it and treats 1.5 and 1.50 as equal,
        // while a string value of 1.5 differs.
        var value = new DoubleProcessValue(new DoubleProcessValue { Name = "Offset", Value = "1.5", MaximumRange = 3 });
        Assert.Equal(3, value.MaximumRange);
        Assert.Equal(new DoubleProcessValue { Name = "Offset", Value = "1.50" }, value);
        Assert.NotEqual<ProcessValue>(new StringProcessValue { Name = "Offset", Value = "1.5" }, value);
        // Clearing the copy leaves the original's four values.
        copy.Clear();
        Assert.Equal(4, condition.ProcessValues.Count);
    }
}
