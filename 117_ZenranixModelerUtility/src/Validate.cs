/*
 * Guard helpers that throw when a condition fails. Argument checks throw ArgumentException or
 * ArgumentNullException, and state checks throw InvalidOperationException. The ContractAnnotation
 * attributes tell code analysis that a call does not return on the bad input.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Zenranix.Modeler.Utility
{
    public static class Validate
    {
        /// <summary>
        /// When argumentName is omitted, the compiler fills it with the caller's argument
        /// expression, e.g. "enumValue".
        /// </summary>
        [ContractAnnotation("halt <= argument: null")]
        public static void ArgumentNotNull(object argument, [InvokerParameterName, System.Runtime.CompilerServices.CallerArgumentExpression(nameof(argument))] string argumentName = null)
        {
            if(argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// The message carries no parameter name; the three-argument overload sets one.
        /// </summary>
        [ContractAnnotation("halt <= condition: false")]
        public static void Argument(bool condition, string errorIfFalse)
        {
            if(!condition)
            {
                throw new ArgumentException(errorIfFalse);
            }
        }

        /// <exception cref="ArgumentException">The condition is false.</exception>
        [ContractAnnotation("halt <= condition: false")]
        public static void Argument(bool condition, [InvokerParameterName] string argumentName, string errorIfFalse)
        {
            if(!condition)
            {
                throw new ArgumentException(errorIfFalse, argumentName);
            }
        }

        /// <summary>
        /// Both null and "" fail, with the message "&lt;name&gt; not specified"; whitespace-only
        /// text passes.
        /// </summary>
        [ContractAnnotation("halt <= value: null")]
        public static void StringArgument(string value, [InvokerParameterName] string argumentName)
        {
            Argument(!string.IsNullOrEmpty(value), argumentName + " not specified");
        }

        [ContractAnnotation("halt <= value: null")]
        public static void StringArgument(string value, [InvokerParameterName] string argumentName, string errorIfFalse)
        {
            Argument(!string.IsNullOrEmpty(value), argumentName, errorIfFalse);
        }

        /// <summary>
        /// Conditional("DEBUG") removes each call, including the evaluation of its arguments, from
        /// builds without the DEBUG symbol.
        /// </summary>
        [ContractAnnotation("halt <= condition: false")]
        [Conditional("DEBUG")]
        public static void Assert(bool condition, string errorIfFalse)
        {
            if(!condition)
            {
                throw new InvalidOperationException(errorIfFalse);
            }
        }

        /// <summary>
        /// Unlike Assert, this check stays in every build.
        /// </summary>
        [ContractAnnotation("halt <= condition: false")]
        public static void Precondition(bool condition, string errorIfFalse)
        {
            if(!condition)
            {
                throw new InvalidOperationException(errorIfFalse);
            }
        }

        [ContractAnnotation("halt <= enumerable: null")]
        public static void ListArgument(IEnumerable enumerable, string argumentName)
        {
            ArgumentNotNull(enumerable, argumentName);

            // The whole sequence is enumerated here, so a one-pass sequence is used up; a null
            // item throws ArgumentException without a parameter name.
            foreach(object item in enumerable)
            {
                if(item == null)
                {
                    throw new ArgumentException( argumentName + " should not contain items that are null" );
                }
            }
        }
    }
}
