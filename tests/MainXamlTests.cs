/*
 * Checks that only the exact name Main.xaml maps to Main, that running it logs ten capitals, and
 * that the expression root refuses other text.
 */
using System;
using System.Activities;
using System.IO;
using RandomStringGenerator;
using UiPath;
using Xunit;

public class MainXamlTests
{
    [Fact]
    public void MapsOnlyMainXamlToMain()
    {
        Assert.IsType<RandomStringGenerator.Main>(MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity("Main.xaml"));
        Assert.Null(MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity("main.xaml"));
    }

    [Fact]
    public void RunningMainXamlLogsTenRandomCapitals()
    {
        var output = new StringWriter();
        var standardOutput = Console.Out;
        // LogMessage writes to Console.Out; the finally restores it even if the run throws.
        Console.SetOut(output);
        try
        {
            WorkflowInvoker.Invoke(MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity("Main.xaml"));
        }
        finally
        {
            Console.SetOut(standardOutput);
        }

        // Next(65, 90) excludes 90, so there is no Z; $ allows WriteLine's trailing newline.
        Assert.Matches("^Info: [A-Y]{10}$", output.ToString());
    }

    [Fact]
    public void ExpressionRootTurnsDownTextItDoesNotHold()
    {
        // The constructor ignores its activity, so null suffices.
        Assert.False(new Main_Expressions(null).CanExecuteExpression("Convert.ToChar(65)", out _));
    }
}
