/*
 * Exception for an exceeded error count whose ToString shows only the message, without the stack
 * trace.
 */
using System;

namespace Zenranix.Modeler.Common
{
	public class TooManyErrorsException : ApplicationException
	{
        public TooManyErrorsException() : base("More than " + 1336 + " errors.")
		{
		}

		public override string ToString()
		{
			return this.Message;
		}
	}
}
