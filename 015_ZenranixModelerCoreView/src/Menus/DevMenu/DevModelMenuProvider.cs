/*
 * Implements the developer model actions and the dialog that looks up an element by its ID.
 * ShowElementsInModel checks each concrete type in the database type cache against the types
 * actually present in a chosen module or in the whole project. SaveMetaModelInJson writes every
 * cached type and its load-time properties to a JSON file. FindElementById opens FindByIdDialog on
 * the current project. In that dialog, the validator parses the GUID into a field, OnOKPressed
 * searches with that field and fills the fields shown in the info boxes, and Navigate uses the
 * stored location.
 */
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Core.View.Menus.DevMenu
{
    [Service]
    internal class DevModelMenuProvider : IDevModelMenuProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IIconManager iconManager;

        public DevModelMenuProvider(IProjectManager projectManager, IIconManager iconManager)
        {
            this.projectManager = projectManager;
            this.iconManager = iconManager;
        }

        public void ShowElementsInModel()
        {
            var project = projectManager.Project;
            // Without an open project there is nothing to inspect, so the user is told and no
            // selector opens.
            if (project == null)
            {
                Dialogs.Info("Please open a project first.");
                return;
            }

            // Each node holds the module itself, so the selected value is the IModule.
            var moduleResult = CommonSelectors.Select<IModule>(
                "Select Module (or 'None' for project)",
                project.GetModules()
                    .Select(m => new Node(
                        m,
                        m.Name,
                        iconManager.GetLegacyIcon(m),
                        false,
                        true,
                        null,
                        false,
                        iconManager.GetIcon(m),
                        null))
                    .ToList(),
                null,
                true,
                null,
                null);

            // Without a value nothing is shown; a value that is present but null is the 'None'
            // choice, handled below.
            if (!moduleResult.HasValue)
            {
                return;
            }
            // A null module falls back to the project, so 'None' lists objects from the whole
            // project.
            IStorageObject scope = (IStorageObject)moduleResult.Value ?? project;
            var storageObjects = scope.GetAllStorageObjects<IStorageObject>();

            var typeCache = Database.TypeCache;
            // Builds the reference list: qualified names of non-abstract cached types, sorted so
            // the report comes out alphabetical.
            var knownTypes = typeCache.Types
                .Where(t => !t.IsAbstract)
                .Select(t => typeCache.FindCachedType(t).Attribute.QualifiedName)
                .OrderBy(n => n)
                .ToList();

            // Distinct runtime types are taken first, so the cache is queried once per type rather
            // than once per object.
            var modelQNs = storageObjects
                .Select(o => o.GetType()).Distinct()
                .Select(t => typeCache.FindCachedType(t).Attribute.QualifiedName)
                .ToSet();

            // Writes one line per known type, for example 'DONE X' when at least one object of
            // type X is in scope and '---- X' otherwise. Types found in scope but missing from the
            // known list do not appear.
            var elementsText = knownTypes.Select(n => (modelQNs.Contains(n) ? "DONE" : "----") + " " + n)
                .NewlineSeparated();

            Dialogs.Info("Model elements for " + scope.TypeAndName(), elementsText);
        }

        public void SaveMetaModelInJson()
        {
            var fileName = Dialogs.SaveFile("Save JSON File", "JSON Files (*.json)|*.json", "metamodel.json");
            // Null means the save dialog returned no file name, so nothing is written.
            if (fileName == null)
            {
                return;
            }

            // Sorting by qualified name gives the file's top-level keys a stable alphabetical
            // order.
            var types = Database.TypeCache.GetAllTypes()
                .OrderBy(ct => ct.Attribute.QualifiedName);

            var b = new StringBuilder();
            using (var writer = new JsonTextWriter(new StringWriter(b)))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartObject();
                foreach (var type in types)
                {
                    writer.WritePropertyName(type.Attribute.QualifiedName);
                    WriteType(writer, type);
                }
                writer.WriteEndObject();
            }

            // This runs after the using block, so the writer is closed and all the JSON is in the
            // builder. An existing file is overwritten.
            System.IO.File.WriteAllText(fileName, b.ToString());
        }

        public void FindElementById()
        {
            DialogUtils.ShowEtoDialog(new FindByIdDialog(projectManager.Project));
        }

        private static void WriteType(JsonWriter writer, ICachedType type)
        {
            writer.WriteStartObject();
            // IsInterface is tested first because reflection also reports interfaces as abstract;
            // otherwise an interface would be labelled 'abstract class'.
            writer.WriteProperty("type", type.Type.IsInterface ? "interface" : type.Type.IsAbstract ? "abstract class" : "class");
            writer.WritePropertyName("properties");
            writer.WriteStartObject();
            // Properties as they are loaded.
            foreach (var property in type.GetProperties(StoragePropertyType.All, StorageMoment.Load, false))
            {
                writer.WritePropertyName(property.Attribute.Name);
                WriteProperty(writer, property);
            }
            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        private static void WriteProperty(JsonWriter writer, ICachedProperty property)
        {
            writer.WriteStartObject();
            // Only the property's full CLR type name is recorded, for example 'System.String'.
            writer.WriteProperty("type", property.Property.PropertyType.FullName);
            writer.WriteEndObject();
        }
    }

    public class FindByIdDialog : DefaultFormSpec
    {
        private const string ELEMENT_NOT_FOUND_TEXT = "< Element not found  :( >";
        private const string LOCATION_UNKNOWN = "< Location information is not available >";

        public override string Title => "Find Element by ID";
        public override string OkButtonCaption => "Find";
        public override string CancelButtonCaption => "Close";

        private readonly IProject currentProject;

        private string elementId;
        /// <summary>
        /// Filled as a side effect of the GUID box's validator and read by OnOKPressed.
        /// </summary>
        private System.Guid validatedId;

        private IStorageObject discoveredObject;
        private string storageUnitName;
        private string locationText;
        private ILocation location;

        public FindByIdDialog(IProject currentProject)
        {
            this.currentProject = currentProject;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The validator also does the parsing: a failed parse gives a blocking error, and a
            // successful one stores the value in validatedId.
            grp.AddTextBox("GUID", null, true)
                .Get(() => this.elementId).Set(v => this.elementId = v)
                .Validate(() => System.Guid.TryParse(elementId, out validatedId) ? null : Validation.BlockingError("ID must be a GUID"))
                .Focused();

            var elementInfo = grp.AddGroupBox("Element info:");
            elementInfo.AddTextBox("Name:", null, true)
                .Get(() => storageUnitName);
            // The button runs NavigateToDocument, which calls GoTo on the location stored by the
            // last search.
            elementInfo.AddTextBoxAndButton("Location:", "Navigate", NavigateToDocument, location != null, true)
                .Get(() => locationText);
        }

        public override bool OnOKPressed()
        {
            // With no open project the null-conditional yields null and the not-found path runs.
            // SingleOrDefault throws if two objects share the ID.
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
                // Document objects take their location text from the storage container of their
                // document. Conversion records get that text but no location to navigate to.
                case IDocumentObject documentObject:
                    locationText = documentObject.GetDocument()?.StorageContainer?.DebuggerDisplay;
                    if (!(documentObject is ProjectConversion || documentObject is OneTimeConversionMarker))
                    {
                        location = new DocumentLocation(documentObject);
                    }
                    break;
                // Storage units name their own container and navigate through a project location.
                case IStorageUnit storageUnit:
                    locationText = storageUnit.StorageContainer?.DebuggerDisplay;
                    location = new ProjectLocation(storageUnit);
                    break;
                default:
                    locationText = LOCATION_UNKNOWN;
                    location = null;
                    break;
            }

            // Returns false on both paths; the result is shown in the dialog's fields.
            return false;
        }

        private void NavigateToDocument() => location.GoTo();
    }
}
