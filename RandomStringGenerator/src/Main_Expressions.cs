using System;
using System.Activities.Expressions;
using System.Linq;

namespace RandomStringGenerator
{
    /// <summary>
    /// Compiled expression root of Main.xaml: runs the expression text of Main's activities as
    /// compiled code instead of parsing it at run time.
    /// </summary>
    public class Main_Expressions : ICompiledExpressionRoot
    {
        private const System.String MessageExpressionText = "String.Join(String.Empty, Enumerable.Range(0, 10).Select(Function(i) Convert.ToChar(new Random().Next(65,90))))";

        /// <summary>
        /// Takes the root activity whose expressions this root runs; the one expression it holds
        /// reads no variables of that activity.
        /// </summary>
        public Main_Expressions(System.Activities.Activity rootActivity)
        {
        }

        /// <summary>
        /// Only the LogMessage message text, as id 0, is held; any other text can't be run here.
        /// </summary>
        public bool CanExecuteExpression(System.String expressionText, out int expressionId)
        {
            expressionId = expressionText == MessageExpressionText ? 0 : -1;
            return expressionId == 0;
        }

        /// <summary>
        /// Ten characters, each Convert.ToChar(new Random().Next(65, 90)), that is 'A' through 'Y'.
        /// </summary>
        public object InvokeExpression(int expressionId)
        {
            if (expressionId != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(expressionId));
            }

            return String.Join(String.Empty, Enumerable.Range(0, 10).Select(i => Convert.ToChar(new Random().Next(65, 90))));
        }
    }
}
