using Generic.DI.Attributes;

namespace Zenranix.Modeler.Utility.CommandLine
{
	/// <summary>
	/// 	Represents an option.
	/// </summary>
	[RegisterAll]
	public interface IOptionDefinition
	{
		/// <summary>
		/// 	Gets the name of the option.
		/// </summary>
		/// <value>The name of the option</value>
		string Name { get; }

		/// <summary>
		/// 	Gets the description of the option.
		/// </summary>
		/// <value>The description</value>
		string Description { get; }

		/// <summary>
		/// 	Gets a value indicating whether the option takes a value.
		/// 	
		/// 	If this value is <c>True</c>, the option needs to be followed by a value, for instance:
		/// 		torretix --source &lt;value&gt;
		/// </summary>
		bool TakesValue { get; }

		/// <summary>
		/// 	Gets a value indicating whether the option is hidden, and whether it should therefore be excluded
		/// 	from the documentation and the interactive completion.
		/// 
		/// 	This is mainly used for developer-only or internal-only options. Those will be considered "non-production ready" options,
		/// 	and therefore are allowed to change API or being dropped without notice.
		/// </summary>
		bool IsHidden { get; }
	}
}
