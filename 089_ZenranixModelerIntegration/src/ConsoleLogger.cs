/*
 * Writes info and error messages to standard output, putting the details on a following line when
 * given; both levels print in exactly the same way.
 */
using System;
namespace Zenranix.Modeler.Integration
{
	internal class ConsoleLogger : ILogger
	{
		public void Info(string message, string details = null)
		{
			if (details != null)
				Console.WriteLine(message + Environment.NewLine + details);
			else
				Console.WriteLine(message);
		}

		public void Error(string message, string details = null)
		{
			if (details != null)
				Console.WriteLine(message + Environment.NewLine + details);
			else
				Console.WriteLine(message);
		}
	}
}
