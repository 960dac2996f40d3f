using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility.CommandLine
{
	/// <summary>
	/// 	Represents provided command-line options.
	/// </summary>
	public interface IOptions
	{
		/// <summary>
		/// 	Gets a value stating whether an option is specified on the command-line.
		/// </summary>
		/// <typeparam name="TOption"></typeparam>
		/// <returns>True if the option is specified on the command-line, otherwise false.</returns>
		bool IsOptionSpecified<TOption>() where TOption : class, IOptionDefinition;

		/// <summary>
		/// 	Gets a value stating whether an option is specified on the command-line.
		/// </summary>
		/// <returns>True if the option is specified on the command-line, otherwise false.</returns>
		bool IsOptionSpecified(System.Type optionType);

		/// <summary>
		/// 	Returns an option from the command-line, null if not specified
		/// </summary>
		/// <returns>
		/// 	<para>the option's value, or null if not specified</para>
		/// 	<para>
		/// 		NOTE: If the option only consist of a flag (eg. no short-option or long-option are set on the parser), that can only be true or false, 
		/// 		the return value will be the same as IsOptionSpecified, if the option is present, the value will be "True", if not present "False"
		/// 	</para>
		/// </returns>
		string GetOptionValue<TOption>() where TOption : class, IOptionDefinition;

		/// <summary>
		/// 	Gets a collection of extra, positional arguments specified on the command-line.
		/// </summary>
		/// <value>The collection of extra arguments</value>
		IList<string> Extra { get; }
	}
}
