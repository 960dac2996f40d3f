/*
 * A document object that owns an ordered list of local variables.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Pages
{
	using Zenranix.Modeler.Undo;

	public interface IHasLocalVariables : IDocumentObject
	{
		/// <summary>
		/// Gets the local variables.
		/// </summary>
		IList<LocalVariable> Variables { get; }
	}
}
