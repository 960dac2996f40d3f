using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.CommandLine
{
	/// <summary>
	/// 	Provides options for an application that are specified by command-line arguments.
	/// </summary>
	public interface IOptionProvider
	{
		/// <summary>
		/// 	Gets the options for the application..
		/// </summary>
		/// <value>The options</value>
		[NotNull] IOptions Options { get; }

		/// <summary>
		/// 	Gets the exception that happened when parsing command-line options or null if there was no exception during parsing or 
		/// 	when command-line options have not been provided.
		/// </summary>
		/// <value>the exception</value>
		[CanBeNull] Exception Exception { get; }

		/// <summary>
		/// 	Gets the command-line options description for the application.
		/// </summary>
		/// <returns>A command-line options description string</returns>
		string GetOptionsDescription();
	}
}
