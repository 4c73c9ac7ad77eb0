/*
 * Defines a workflow activity whose body is built on demand: a sequence holding one UiPath log
 * step that writes a random 10-letter string at Info level. The constructor first registers the
 * namespaces and assemblies that the step's Visual Basic expression text is resolved against. It
 * then hands the runtime the builder delegate and a compiled-expression root. Each node the
 * builder creates passes through Init, which records it against a string id in a shared dictionary
 * before returning it.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Activities.Statements;
using System.Reflection;
using Microsoft.VisualBasic.Activities;
using UiPath.Core.Activities;

namespace RandomStringGenerator
{
    /// <summary>
    /// Shown in the designer under the RandomStringGenerator category.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.CategoryAttribute("RandomStringGenerator")]
    public class Main : System.Activities.Activity
    {
        public Main()
        {
            // The expression text relies on these imports, for example Enumerable from System.Linq
            // and Convert from System, so dropping an entry can leave that text unresolved.
            TextExpression.SetNamespacesForImplementation(this, new string[]
            {
                "System.Activities",
                "System.Activities.Statements",
                "System.Activities.Expressions",
                "System.Activities.Validation",
                "System.Activities.XamlIntegration",
                "Microsoft.VisualBasic",
                "Microsoft.VisualBasic.Activities",
                "System",
                "System.Collections",
                "System.Collections.Generic",
                "System.Data",
                "System.Diagnostics",
                "System.Drawing",
                "System.IO",
                "System.Linq",
                "System.Net.Mail",
                "System.Xml",
                "System.Xml.Linq",
                "UiPath.Core",
                "UiPath.Core.Activities",
                "System.Windows.Markup",
                "GlobalVariablesNamespace",
                "GlobalConstantsNamespace",
                "System.Reflection",
            });
            // Assemblies that the imported namespaces are looked up in when the text expressions
            // are processed.
            TextExpression.SetReferencesForImplementation(this, new AssemblyReference[]
            {
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Activities") },
                new AssemblyReference() { AssemblyName = new AssemblyName("Microsoft.VisualBasic") },
                new AssemblyReference() { AssemblyName = new AssemblyName("mscorlib") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Data") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Drawing") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Core") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Xml") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Xml.Linq") },
                new AssemblyReference() { AssemblyName = new AssemblyName("PresentationFramework") },
                new AssemblyReference() { AssemblyName = new AssemblyName("WindowsBase") },
                new AssemblyReference() { AssemblyName = new AssemblyName("PresentationCore") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Xaml") },
                new AssemblyReference() { AssemblyName = new AssemblyName("UiPath.System.Activities") },
                new AssemblyReference() { AssemblyName = new AssemblyName("UiPath.UiAutomation.Activities") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Data.DataSetExtensions") },
                new AssemblyReference() { AssemblyName = new AssemblyName("UiPath.Studio.Constants") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Reflection.DispatchProxy") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Reflection.TypeExtensions") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Private.CoreLib") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.ObjectModel") },
                new AssemblyReference() { AssemblyName = new AssemblyName("System.Reflection.Metadata") },
            });
            // Only a delegate is stored here; the runtime calls it when it needs the activity
            // tree, so nothing below is built during construction.
            Implementation = GetImplementation;
            // Main_Expressions is given this instance as the compiled expression root.
            CompiledExpressionInvoker.SetCompiledExpressionRootForImplementation(this, new Main_Expressions(this));
        }

        /// <summary>
        /// Builds a new node tree on each call and registers each node with Init.
        /// </summary>
        private System.Activities.Activity GetImplementation()
        {
            // The log message is the sequence's only child.
            var mainSequence = new Sequence()
            {
                Activities = 
                {
                    Init(new UiPath.Core.Activities.LogMessage()
                    {
                        DisplayName = "Log random 10 chars string",
                        Level = new InArgument<LogLevel>()
                        {
                            Expression = new Literal<LogLevel>()
                            {
                                Result = null,
                                DisplayName = "Literal<LogLevel>",
                                Value = LogLevel.Info,
                            },
                            EvaluationOrder = -1,
                        },
                        Message = new InArgument<object>(new VisualBasicValue<object>("String.Join(String.Empty, Enumerable.Range(0, 10).Select(Function(i) Convert.ToChar(new Random().Next(65,90))))")),
                    }, "LogMessage_1"),
                },
                DisplayName = "Main Sequence",
            };
            // The sequence is registered as well, after its child has been created and registered.
            return Init(mainSequence, "Sequence_1");
        }

        /// <summary>
        /// Maps each created node to its id string and is shared by every Init call on this
        /// instance. It keeps growing if the implementation is built more than once.
        /// </summary>
        internal System.Collections.Generic.Dictionary<System.Object, System.String> IdRefDictionary { get; set; } = new System.Collections.Generic.Dictionary<System.Object, System.String>();

        /// <summary>
        /// Returns the same node unchanged, so it can wrap an object initializer inline.
        /// </summary>
        private T Init<T>(T node, System.String idRef)
        {
            // Dictionary.Add throws if the same node object is registered twice.
            IdRefDictionary.Add(node, idRef);
            return node;
        }
    }
}
