/*
 * Abstract base for one argument of a TypedTemplate, owned by that template. Subclasses supply
 * variable renaming and lookup, plus display strings for the value and the type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.CodeActions.CallActions
{
	[ModelClass("Microflows", "TypedTemplateArgument", SdkName = "Microflows$TypedTemplateArgument")]
	public abstract class TypedTemplateArgument : DocumentObject<TypedTemplate>, IUseVariable, IUseVariableBase
	{
		public abstract void RenameVariable(string oldName, string newName);

		public abstract IList<string> GetUsedVariables();

		public abstract string GetValueDisplayString();

		public abstract string GetTypeDisplayString();

		/// <summary>
		/// Checking is optional: by default it adds no problems. TypedTemplate.Check calls it once
		/// for each argument.
		/// </summary>
		public virtual void Check(IProblems problems)
		{
		}

		protected TypedTemplateArgument(TypedTemplate container)
			: base(container)
		{
		}
	}
}
