// The host's part: gets the activity for a workflow file (Main.xaml when none is given) from the
// mapper and runs it.
using System;
using System.Activities;
using UiPath;

var path = args.Length > 0 ? args[0] : "Main.xaml";
var activity = MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity(path);
if (activity == null)
{
    Console.Error.WriteLine("No workflow for " + path);
    return 1;
}

WorkflowInvoker.Invoke(activity);
return 0;
