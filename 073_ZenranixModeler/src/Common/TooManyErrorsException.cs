/*
 * Thrown once errors pass Problems.MAX_PROBLEM_COUNT. ToString gives only the message, with no
 * stack trace.
 */
using System;

namespace Zenranix.Modeler.Common
{
    public class TooManyErrorsException : ApplicationException
    {
        public TooManyErrorsException() : base("More than " + Problems.MAX_PROBLEM_COUNT + " errors.")
        {
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
