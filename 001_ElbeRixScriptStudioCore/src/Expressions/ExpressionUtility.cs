/*
 * Evaluates expression strings with the Flee library, given a set of named variables. Each call
 * builds a fresh ExpressionContext, copies every variable's name and current value into it,
 * compiles the text for the requested result type and evaluates it once. The non-generic entry
 * point maps a runtime Type onto one of the generic calls, so callers that only know a type at
 * runtime get the same compile-time typing. Nothing is cached: each call compiles again.
 */
using System;

using Flee.PublicTypes;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
    public static class ExpressionUtility
    {
        /// <summary>
        /// T fixes the result type at compile time; if the expression cannot produce a T, Flee's
        /// compile step throws ExpressionCompileException, which Variable relies on to test
        /// assignments.
        /// </summary>
        public static T EvaluateExpression<T>(string expression, VariableCollection variables)
        {
            return EvaluateExpressionPrivate<T>(expression, variables); 
        }

        /// <summary>
        /// Use this overload when the target type is only known at runtime, as with a variable's
        /// DataTypeAsIntegralType.
        /// </summary>
        public static object EvaluateExpression(Type type, string expression, VariableCollection variables)
        {
            return EvaluateExpressionPrivate(type, expression, variables);            
        }

        private static T EvaluateExpressionPrivate<T>(string expression, VariableCollection variables)
        {
            var context = new ExpressionContext();
            // Variables are added under their exact Name, and the expression refers to them by
            // that name; their values are read here, so later changes to a Variable do not affect
            // this context.
            foreach (var variable in variables)
            {
                context.Variables.Add(variable.Name, variable.Value);
            }
            // Compilation checks both the syntax and the conversion of the expression's type to T
            // before anything is evaluated.
            IGenericExpression<T> e = context.CompileGeneric<T>(expression);
            T result = e.Evaluate();
            
            return result;
        }

        /// <summary>
        /// Picks the generic call by exact Type equality, so a type not listed here, or a subclass
        /// of a listed type, falls to the Object branch; for example typeof(int) goes to Int32,
        /// while typeof(decimal) compiles as Object.
        /// </summary>
        private static object EvaluateExpressionPrivate(Type type, string expression, VariableCollection variables)
        {
            object result = null;
            if (type == typeof(System.Boolean))
            {
                result = EvaluateExpression<System.Boolean>(expression, variables);
            }
            else if (type == typeof(System.Byte))
            {
                result = EvaluateExpression<System.Byte>(expression, variables);
            }
            else if (type == typeof(System.Char))
            {
                result = EvaluateExpression<System.Char>(expression, variables);
            }
            else if (type == typeof(System.DateTime))
            {
                result = EvaluateExpression<System.DateTime>(expression, variables);
            }
            else if (type == typeof(System.DBNull))
            {
                result = EvaluateExpression<System.DBNull>(expression, variables);
            }
            else if (type == typeof(System.Double))
            {
                result = EvaluateExpression<System.Double>(expression, variables);
            }
            else if (type == typeof(System.Int16))
            {
                result = EvaluateExpression<System.Int16>(expression, variables);
            }
            else if (type == typeof(System.Int32))
            {
                result = EvaluateExpression<System.Int32>(expression, variables);
            }
            else if (type == typeof(System.Int64))
            {
                result = EvaluateExpression<System.Int64>(expression, variables);
            }
            else if (type == typeof(System.SByte))
            {
                result = EvaluateExpression<System.SByte>(expression, variables);
            }
            else if (type == typeof(System.Single))
            {
                result = EvaluateExpression<System.Single>(expression, variables);
            }
            else if (type == typeof(System.String))
            {
                result = EvaluateExpression<System.String>(expression, variables);
            }
            else if (type == typeof(System.UInt32))
            {
                result = EvaluateExpression<System.UInt32>(expression, variables);
            }
            else if (type == typeof(System.UInt64))
            {
                result = EvaluateExpression<System.UInt64>(expression, variables);
            }
            else
            {
                // The fallback compiles to Object, which accepts any expression result, so for
                // unlisted types no type check on the result takes place.
                result = EvaluateExpression<System.Object>(expression, variables);
            }
            return result;
        }
    }
}
