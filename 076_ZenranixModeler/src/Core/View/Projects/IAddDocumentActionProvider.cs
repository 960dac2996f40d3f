/*
 * Gives add-document items grouped into named categories, as a read-only list of tuples.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Core.View.Projects
{
	public interface IAddDocumentActionProvider
	{
		IReadOnlyList<(string CategoryName, IReadOnlyList<AddDocumentItem> AddDocumentItems)> GetAddDocumentItems();
	}
}
