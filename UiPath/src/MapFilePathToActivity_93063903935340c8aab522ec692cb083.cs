/*
 * Turns a relative file path into a new activity instance, matching only Main.xaml exactly and
 * returning null for any other path.
 */
using System;
using System.Activities;

namespace UiPath
{
    public static class MapFilePathToActivity_93063903935340c8aab522ec692cb083
    {
        public static Activity MapFilePathToActivity(string relativePath)
        {
            if (relativePath == "Main.xaml")
            {
                // Unwrap takes the created object out of the handle returned for the named
                // assembly and type.
                return (Activity)Activator.CreateInstance("RandomStringGenerator_Main", "RandomStringGenerator.Main").Unwrap();
            }

            return null;
        }
    }
}
