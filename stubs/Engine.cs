// Stand-in for the workflow engine, which no registry here serves: only the members that this
// project calls. It runs an activity tree in order on the calling thread and evaluates each
// expression through the compiled expression root of its root activity; it compiles no Visual Basic.
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Activities
{
    public abstract class Activity
    {
        public string DisplayName { get; set; }

        protected Func<Activity> Implementation { get; set; }

        /// <summary>
        /// Runs the tree that Implementation builds, with this activity as the root whose compiled
        /// expression root that tree's expressions use.
        /// </summary>
        internal virtual void Run(Activity root)
        {
            Implementation?.Invoke().Run(this);
        }
    }

    public abstract class Activity<T> : Activity
    {
        public object Result { get; set; }

        internal abstract T Evaluate(Activity root);
    }

    public sealed class InArgument<T>
    {
        public InArgument()
        {
        }

        public InArgument(Activity<T> expression)
        {
            Expression = expression;
        }

        public Activity<T> Expression { get; set; }

        public int EvaluationOrder { get; set; }

        internal T Get(Activity root)
        {
            return Expression.Evaluate(root);
        }
    }

    public static class WorkflowInvoker
    {
        /// <summary>
        /// Runs the activity to its end on the calling thread.
        /// </summary>
        public static void Invoke(Activity workflow)
        {
            workflow.Run(workflow);
        }
    }
}

namespace System.Activities.Statements
{
    public class Sequence : Activity
    {
        public Collection<Activity> Activities { get; } = new Collection<Activity>();

        internal override void Run(Activity root)
        {
            foreach (var activity in Activities)
            {
                activity.Run(root);
            }
        }
    }
}

namespace System.Activities.Expressions
{
    public sealed class Literal<T> : Activity<T>
    {
        public T Value { get; set; }

        internal override T Evaluate(Activity root)
        {
            return Value;
        }
    }

    /// <summary>
    /// What a text compiler would bind expression text against; with no compiler here, nothing is kept.
    /// </summary>
    public static class TextExpression
    {
        public static void SetNamespacesForImplementation(object target, IList<string> namespaces)
        {
        }

        public static void SetReferencesForImplementation(object target, IList<AssemblyReference> references)
        {
        }
    }

    public class AssemblyReference
    {
        public AssemblyName AssemblyName { get; set; }
    }

    /// <summary>
    /// Runs expression text that was compiled ahead of time.
    /// </summary>
    public interface ICompiledExpressionRoot
    {
        bool CanExecuteExpression(string expressionText, out int expressionId);

        object InvokeExpression(int expressionId);
    }

    public static class CompiledExpressionInvoker
    {
        private static readonly ConditionalWeakTable<Activity, ICompiledExpressionRoot> roots = new ConditionalWeakTable<Activity, ICompiledExpressionRoot>();

        public static void SetCompiledExpressionRootForImplementation(Activity target, ICompiledExpressionRoot compiledExpressionRoot)
        {
            roots.AddOrUpdate(target, compiledExpressionRoot);
        }

        internal static T Invoke<T>(Activity root, string expressionText)
        {
            if (!roots.TryGetValue(root, out var compiledRoot) || !compiledRoot.CanExecuteExpression(expressionText, out var expressionId))
            {
                throw new NotSupportedException("No compiled expression root runs: " + expressionText);
            }

            return (T)compiledRoot.InvokeExpression(expressionId);
        }
    }
}

namespace Microsoft.VisualBasic.Activities
{
    public sealed class VisualBasicValue<T> : Activity<T>
    {
        public VisualBasicValue(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; }

        internal override T Evaluate(Activity root)
        {
            return CompiledExpressionInvoker.Invoke<T>(root, ExpressionText);
        }
    }
}
