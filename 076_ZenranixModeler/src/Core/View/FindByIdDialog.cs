/*
 * Dialog that looks up a stored object in the current project by GUID and shows its name and
 * container, with a button to navigate to it. The OK button, captioned Find, runs the search and
 * fills the read-only fields but returns false, so the dialog stays open for further searches. The
 * text box validation parses the GUID into validatedId, which OnOKPressed then searches for.
 * location is set only when the object has a navigable target.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View;

internal class FindByIdDialog(IProject? currentProject) : DefaultFormSpec
{
    private const string ELEMENT_NOT_FOUND_TEXT = "< Element not found  :( >";
    private const string LOCATION_UNKNOWN = "< Location information is not available >";
    private string elementId = null!;
    private Guid validatedId;

    private IStorageObject? discoveredObject;
    private string storageUnitName = null!;
    private string locationText = null!;
    private ILocation? location;

    public override LocalizableString Title => "Find Element by ID";
    public override LocalizableString OkButtonCaption => "Find";
    public override LocalizableString CancelButtonCaption => "Close";

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        // The parse inside Validate stores its result in validatedId as a side effect, and that is
        // the value OnOKPressed looks for, not elementId.
        grp.AddTextBox("GUID", focused: true)
            .Get(() => elementId)
            .Set(v => elementId = v)
            .Validate(() => Guid.TryParse(elementId, out validatedId) ? null : Validation.BlockingError("ID must be a GUID"))
            .Focused();

        var group = grp.AddGroupBox("Element info:");
        group.AddTextBox("Name:", readOnly: true)
            .Get(() => storageUnitName);

        group.AddTextBoxAndButton("Location:", "Navigate", NavigateToDocument, location != null, readOnly: true)
            .Get(() => locationText);
    }

    public override bool OnOKPressed()
    {
        // SingleOrDefault throws if two objects share the ID; with no current project the result
        // is null and the not-found texts are shown.
        discoveredObject = currentProject?.GetAllStorageObjects().SingleOrDefault(e => e.ID == validatedId);

        if(discoveredObject is null)
        {
            storageUnitName = ELEMENT_NOT_FOUND_TEXT;
            locationText = LOCATION_UNKNOWN;
            location = null;
            return false;
        }

        storageUnitName = discoveredObject.DebuggerDisplay;

        switch(discoveredObject)
        {
            case IDocumentObject docObject:
                locationText = docObject.GetDocument().StorageContainer.DebuggerDisplay;
                // Conversion objects get no location, so their container is shown but they cannot
                // be navigated to.
                location = docObject is Projects.Conversions.ProjectConversion or Projects.Conversions.OneTimeConversionMarker ? 
                    null : new DocumentLocation(docObject);
                break;
            case IStorageUnit storageUnit:
                locationText = storageUnit.StorageContainer.DebuggerDisplay;
                location = new ProjectLocation(storageUnit);
                break;
            default:
                locationText = LOCATION_UNKNOWN;
                location = null;
                break;
        }

        return false;
    }

    private void NavigateToDocument()
    {
        location!.GoTo();
    }
}
