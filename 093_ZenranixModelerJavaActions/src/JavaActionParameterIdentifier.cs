using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Represents the identifier of a <see cref="JavaActionParameter"/>, which consists of
	/// a parent <see cref="JavaActions.JavaActionIdentifier"/> and a name.
	/// </summary>
	[UINameAttribute("Java action parameter")]
	public class JavaActionParameterIdentifier :
		IdentifierWithParent
			<JavaActionParameterIdentifier, JavaActionParameter, 
			JavaAction>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JavaActionParameterIdentifier"/> class.
		/// </summary>
		/// <param name="javaActionIdentifier">The java action identifier.</param>
		/// <param name="name">The name of the operation parameter identity.</param>
		public JavaActionParameterIdentifier(JavaActionIdentifier javaActionIdentifier, string name)
			: base(javaActionIdentifier, name)
		{
		}


		/// <inheritdoc />
		protected override IEnumerable<JavaActionParameter> GetObjectsInSameScope(JavaAction parent)
		{
			// Parameters of the parent action form the scope in which this identifier's name must
			// resolve; every element is expected to be a JavaActionParameter, or the cast throws.
			return parent.Parameters.Cast<JavaActionParameter>();
		}


		/// <summary>
		/// Parses a string back into a <see cref="JavaActionParameterIdentifier"/>.
		/// </summary>
		/// <param name="text">A textual representation of a <see cref="JavaActionParameterIdentifier"/>.</param>
		/// <returns>The parsed identifier.</returns>
		[FromStorage]
		public static new JavaActionParameterIdentifier FromString(string text)
		{
			// The text is parsed as a module, then a Java action, then the parameter name, in that
			// order; changing the type list breaks stored identifiers.
			return Identifier.FromString<JavaActionParameterIdentifier>(
				text,
				new Type[] { typeof(ModuleIdentifier), typeof(JavaActionIdentifier) });
		}
	}
			
}
