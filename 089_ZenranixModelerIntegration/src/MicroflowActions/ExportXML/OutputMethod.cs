/*
 * Abstract base for where an Export XML action stores its result, owned by that ExportXmlAction;
 * each subclass supplies validation, variable renaming and usage, a caption, and a form part for
 * editing its settings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	[ModelClass("ExportXmlAction", "OutputMethod")]
	public abstract class OutputMethod : DocumentObject<ExportXmlAction>
	{
		/// <summary>
		/// The variable this method defines for later steps, or null when it defines none.
		/// </summary>
		public abstract VariableDefinition Variable { get; }

		protected OutputMethod(ExportXmlAction container)
			: base(container)
		{
		}

		public abstract void Check(Problems problems);

		public abstract void RenameVariable(string oldName, string newName);

		public abstract IEnumerable<string> GetUsedVariables();

		public abstract string GetCaption();

		public abstract IFormPart GetFormPart();
		
	}
}
