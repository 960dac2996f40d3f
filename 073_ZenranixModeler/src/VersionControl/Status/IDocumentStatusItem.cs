using Zenranix.Modeler.Storage.Mpr;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
	/// <summary>
	/// Represents a change to a document in a local repository
	/// </summary>
	public interface IDocumentStatusItem
	{
		/// <summary>
		/// The model object whose change this item describes.
		/// </summary>
		MprObject Object { get; }

		/// <summary>
		/// The resulting new status of the object
		/// </summary>
		DocumentStatusKind NewStatus { get; }

		/// <summary>
		/// Icon of the element and its text in the diff tree
		/// </summary>
		Eto.Drawing.Image ElementEtoIcon { get; }
		string ElementText { get; }
		/// <summary>
		/// Per-object changes within this document, listed beneath it in the diff tree.
		/// </summary>
		List<ObjectStatusItem> ObjectStatusItems { get; }

		/// <summary>
		/// Status icons on the left hand side of the element
		/// </summary>
		Eto.Drawing.Image NewStatusEtoIcon { get; }
		/// <summary>
		/// Head and mine icons reflect HeadStatus and MineStatus, shown beside the new status icon.
		/// </summary>
		Eto.Drawing.Image HeadStatusEtoIcon { get; }
		Eto.Drawing.Image MineStatusEtoIcon { get; }

		/// <summary>
		/// Internal checkout status or type
		/// </summary>
		DocumentStatusKind HeadStatus { get; }
		/// <summary>
		/// Status of the document on the local side, compared with HeadStatus.
		/// </summary>
		DocumentStatusKind MineStatus { get; }
	}
}
