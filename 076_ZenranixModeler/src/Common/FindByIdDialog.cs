/*
 * Looks up a single storage object in the open project by its GUID and shows its name and where it
 * lives. OK runs the lookup and fills the read-only fields. It then returns false, so the dialog
 * stays open for further lookups and the Cancel button, labelled Close, ends it. A found document
 * object or storage unit also gets a location that the Navigate button goes to.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Guid = System.Guid;
using Zenranix.Common;

namespace Zenranix.Modeler.Common
{
	public class FindByIdDialog : DefaultFormSpec
	{
		private const string ELEMENT_NOT_FOUND_TEXT = "< Element not found  :( >";
		private const string LOCATION_UNKNOWN = "< Location information is not available >";

		private readonly IProject currentProject;
		private string elementId;
		private Guid validatedId;
		private IStorageObject discoveredObject;
		private string storageUnitName;
		private string locationText;
		private ILocation location;

		public override string Title => "Find Element by ID";

		public override string OkButtonCaption => "Find";

		public override string CancelButtonCaption => "Close";

		public FindByIdDialog(IProject currentProject)
		{
			this.currentProject = currentProject;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddTextBox("GUID")
				.Get(() => elementId)
				.Set(v => elementId = v)
				.Validate(() => Guid.TryParse(elementId, out validatedId) ? null : Validation.BlockingError(new ProblemDescription(string.Empty, "ID must be a GUID")))
				.Focused();
			var gb = grp.AddGroupBox("Element info:");
			gb.AddTextBox("Name:")
				.Get(() => storageUnitName);
			// The button's enabled flag is whether location is non-null at the moment the controls
			// are collected.
			gb.AddTextBoxAndButton("Location:", "Navigate", NavigateToDocument, location != null)
				.Get(() => locationText);
		}

		public override bool OnOKPressed()
		{
			// SingleOrDefault throws if two objects share the ID. With no project, the result is
			// null and the not-found path runs.
			discoveredObject = currentProject?.GetAllStorageObjects<IStorageObject>().SingleOrDefault(e => e.ID == validatedId);
			if (discoveredObject == null)
			{
				storageUnitName = ELEMENT_NOT_FOUND_TEXT;
				locationText = LOCATION_UNKNOWN;
				location = null;
				return false;
			}
			storageUnitName = discoveredObject.DebuggerDisplay;
			switch (discoveredObject)
			{
				case IDocumentObject docObj:
					locationText = docObj.GetDocument()?.StorageContainer?.DebuggerDisplay;
					// Conversion objects get a location text but no new DocumentLocation for
					// navigation.
					if (!(docObj is Projects.Conversions.ProjectConversion || docObj is Projects.Conversions.OneTimeConversionMarker))
					{
						location = new DocumentLocation(docObj);
					}
					break;
				case IStorageUnit storageUnit:
					locationText = storageUnit.StorageContainer?.DebuggerDisplay;
					location = new ProjectLocation(storageUnit);
					break;
				default:
					locationText = LOCATION_UNKNOWN;
					location = null;
					break;
			}
			// False is returned on success as well, so the dialog stays open and shows the found
			// element.
			return false;
		}

		private void NavigateToDocument()
		{
			location.GoTo();
		}
	}
}
