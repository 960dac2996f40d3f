/*
 * Builds the contents of a modal properties dialog for a published OData service. The General tab
 * binds the service name, with URI-path validation, and shows the example location. The Resources
 * tab shows a resizable grid of the service's resources. A Settings tab with namespace, export and
 * role controls is added only when the object is an IPublishedOdataService. Each change to
 * resources runs through UndoManager, so it can be undone as one step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	internal partial class PublishedOdataServiceSpec : DefaultModalPropertiesSpec
	{
		/// <summary>
		/// FocusElement rebuilds this grid after adding a resource; the null-conditional call there
		/// tolerates it being unset.
		/// </summary>
		private Grid resourcesGrid;
		/// <summary>
		/// Passed to the Resources tab page so the dialog can open on that tab.
		/// </summary>
		private readonly bool resourcesTabSelected;

		private readonly IPublishedOdataServiceBase publishedOdataServiceBase;

		/// <summary>
		/// resourcesTabSelected defaults to false, so the General tab is shown first unless the
		/// caller asks otherwise.
		/// </summary>
		public PublishedOdataServiceSpec(IPublishedOdataServiceBase publishedOdataServiceBase, bool resourcesTabSelected = false)
		{
			this.publishedOdataServiceBase = publishedOdataServiceBase;
			this.resourcesTabSelected = resourcesTabSelected;
		}

		/// <summary>
		/// Only PublishedOdataResource instances are handled; any other object, including null,
		/// returns with no change. The resource is added to the service as an undoable step before
		/// the grid is rebuilt.
		/// </summary>
		public override void FocusElement(Object obj)
		{
			var publishedOdataResource = obj as PublishedOdataResource;
			if (publishedOdataResource == null)
				return;
			CreatePublishedOdataResource(publishedOdataResource);
			this.resourcesGrid?.Rebuild();
		}

		/// <summary>
		/// Tabs are added in the order General, Resources, Settings; base-only services stop after
		/// Resources and so get two tabs.
		/// </summary>
		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			var tabs = GroupUtil.AddTabControl(grp);

			var general = tabs.AddTabPage("General");
			GroupUtil.AddTextBox(general, "Service name", null, true)
				.Get(() => publishedOdataServiceBase.Path)
				.Set(v => publishedOdataServiceBase.Path = v)
				.Validate(ValidateServiceName);
			// Read-only, since only a getter is bound.
			GroupUtil.AddTextBox(general, "Example of location", null, true)
				.Get(() => publishedOdataServiceBase.ExampleUri);

			var resources = tabs.AddTabPage("Resources", resourcesTabSelected);
			var resourcesGrid = GroupUtil.AddGrid(resources, "Resources", () => publishedOdataServiceBase.Resources,
				InitGrid, 200);
			resourcesGrid.Resizable(true);

			// The pattern match both tests the type and binds service for the closures below.
			if (!(publishedOdataServiceBase is IPublishedOdataService service))
				return;

			var settings = tabs.AddTabPage("Settings");
			GroupUtil.AddTextBox(GroupUtil.AddGroupBox(settings, "Configuration"), "Namespace", null, true)
				.Get(() => service.NamespaceName)
				.Set(v => service.NamespaceName = v)
				.Validate(ValidateNamespaceName);

			var export = GroupUtil.AddGroupBox(settings, "Export");
			GroupUtil.AddTextBoxAndButton(export, "Service feed", "Export...", ExportServiceFeed)
				.Get(() => service.ExampleUri);
			// The metadata location is the example URI with "$metadata" appended, e.g. "odata/"
			// becomes "odata/$metadata".
			GroupUtil.AddTextBoxAndButton(export, "Metadata", "Export...", ExportMetadata)
				.Get(() => service.ExampleUri + "$metadata");

			var security = GroupUtil.AddGroupBox(settings, "Security");
			// Role names are joined with comma and space, e.g. roles A and B display as "A, B"; no
			// roles give an empty string.
			GroupUtil.AddTextBoxAndButton(security, "Allowed roles", "Select...", SelectSecurity)
				.Get(() => string.Join(", ", service.AllowedRoleIds.Select(uid => uid.Name)));
			GroupUtil.AddLabel(security, "Entity access defined in the domain model is also applied for entities exposed through OData.");
		}

		/// <summary>
		/// A null return means no message; an invalid path yields an error.
		/// </summary>
		private Validation ValidateServiceName()
		{
			if (ODataValidation.IsValidUriPath(this.publishedOdataServiceBase.Path))
				return null;
			const string message = "The service name should be a well-formed uri string.";
			return new Validation(ValidationType.Error, message);
		}

		/// <summary>
		/// Base-only services have no namespace, so they always pass this check.
		/// </summary>
		private Validation ValidateNamespaceName()
		{
			if (!(this.publishedOdataServiceBase is IPublishedOdataService service))
				return null;
			if (ODataValidation.IsValidNamespaceName(service.NamespaceName))
				return null;
			const string message =
				"The namespace name should start with a letter followed by letters, digits, or dots with a maximum length of 512 characters.";
			return new Validation(ValidationType.Error, message);
		}

		private void ExportServiceFeed()
		{
			if (!(this.publishedOdataServiceBase is IPublishedOdataService service))
				return;

			// A null or empty filename skips the save.
			string filename = Dialogs.SaveFile("Export Service Feed", "XML Files (*.xml)|*.xml", "services.xml");
			if (!string.IsNullOrEmpty(filename)) service.SaveServiceFeed(filename);
		}

		private void ExportMetadata()
		{
			if (!(this.publishedOdataServiceBase is IPublishedOdataService service))
				return;

            string filename = Dialogs.SaveFile("Export oData Metadata", "XML Files (*.xml)|*.xml", "$metadata.xml");
			if (!string.IsNullOrEmpty(filename)) service.SaveMetadata(filename);
		}

		/// <summary>
		/// The role selector is editable only when the module is; roles are replaced only when the
		/// dialog returns OK, and the form is disposed afterwards.
		/// </summary>
		private void SelectSecurity()
		{
			if (!(publishedOdataServiceBase is IPublishedOdataService service))
				return;

			var module = this.publishedOdataServiceBase.GetModule();
			using (var form = new ModuleRoleSelectorForm(module, service.AllowedRoleIds, module.IsEditable))
				if (form.ShowDialog() == DialogResult.OK)
					service.SetAllowedRoles(form.Selection);
		}

		/// <summary>
		/// Records the resource's own Edit as an undo step against that resource.
		/// </summary>
		void EditPublishedOdataResource(IPublishedOdataResource publishedOdataResource)
		{
			UndoManager.Do(publishedOdataResource, "Edit published resource", () => { publishedOdataResource.Edit(); });
		}

		/// <summary>
		/// The undo step is recorded against the service, because the resource is added to it.
		/// </summary>
		void CreatePublishedOdataResource(PublishedOdataResource resource)
		{
			UndoManager.Do(this.publishedOdataServiceBase, "Create new published resource", 
				() => { this.publishedOdataServiceBase.CreateOdataResource(resource); }
			);
		}

		/// <summary>
		/// Uses the same undo label as CreatePublishedOdataResource, but the service builds the
		/// resource itself from a boolean argument.
		/// </summary>
		void CreateNewPublishedOdataResource()
		{
			UndoManager.Do(
				this.publishedOdataServiceBase,
				"Create new published resource",
				() => this.publishedOdataServiceBase.CreateOdataResource(true)
			);
		}

		/// <summary>
		/// Ignores the list argument and creates one new resource.
		/// </summary>
		void NewClick(List<IPublishedOdataResource> a)
		{
			CreateNewPublishedOdataResource();
		}

		/// <summary>
		/// Resolves the entity id in the service's context; an unresolved id gives an empty string
		/// rather than null.
		/// </summary>
		string GetEntityName(IPublishedOdataResource r)
		{
			var e = IdentifierUtil.Resolve(r.DataEntity.EntityId, this.publishedOdataServiceBase);
			return e != null ? e.FullName : "";
		}
	}
}
