/*
 * Decides whether a variable reference on a microflow object is highlighted: only when the object
 * is outside the selection and the name is among the used variables.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Microflows
{
	public class HighlightInfo
	{
		private readonly ISet<MicroflowObject> selectedObjects;
		private readonly ISet<string> usedVariables;

		public HighlightInfo(ISet<MicroflowObject> selectedObjects, ISet<string> usedVariables)
		{
			this.selectedObjects = selectedObjects;
			this.usedVariables = usedVariables;
		}

		public bool ShouldHighlightVariable(MicroflowObject obj, string variableName)
		{
			return !selectedObjects.Contains(obj) && usedVariables.Contains(variableName);
		}
	}
}
