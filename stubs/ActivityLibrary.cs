// Stand-in for the activity library's LogMessage, which no registry here serves: it writes the
// level and the message as one line on standard output.
using System;
using System.Activities;

namespace UiPath.Core.Activities
{
    public enum LogLevel
    {
        Info,
    }

    public class LogMessage : Activity
    {
        public InArgument<LogLevel> Level { get; set; }

        public InArgument<object> Message { get; set; }

        internal override void Run(Activity root)
        {
            Console.WriteLine(Level.Get(root) + ": " + Message.Get(root));
        }
    }
}
