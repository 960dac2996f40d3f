/*
 * Models the microflow button in a grid's control bar. The model class holds on-click
 * MicroflowSettings and an undo-aware flag for keeping the selection. It checks the settings,
 * takes its security and allowed roles from the resolved microflow, and exports a grid action
 * under the InvokeMicroflow function. OnClickMicroflow and OnClickMicroflowSettings return the
 * same field. The form and task registration use OnClickMicroflow, while storage, drops and export
 * use OnClickMicroflowSettings. The config is rebuilt on each read from the grid
 * (Container.Container), whose MultiSelect sets EntityIsList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using GridWidgets = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.MicroflowButtons
{
    [ModelClass("Forms", "GridMicroflowButton"), UIName("Microflow button")]
    public class GridMicroflowButton : GridControlBarButton
    {
        private MicroflowSettings onClick;
        /// <summary>
        /// Starts as false, is exposed through MaintainSelectionAfterMicroflow, and is exported as
        /// maintainSelection.
        /// </summary>
        private readonly UndoAware<bool> _maintainSelectionAfterMicroflow;

        public GridMicroflowButton(GridControlBar container, bool init)
            : base(container, "Microflow", "Microflow", init)
		{
            onClick = new MicroflowSettings(this);
		    _maintainSelectionAfterMicroflow = new UndoAware<bool>(this, false);
        }

        [StorageConstructor]
        public new static IStorageObject Construct(IStorageObject container)
        {
            return new GridMicroflowButton((GridControlBar)container, false);
        }

		/// <summary>
		/// Read-only alias of the same field as OnClickMicroflowSettings, but without the storage
		/// attribute.
		/// </summary>
		public MicroflowSettings OnClickMicroflow
		{
		    get { return onClick; }
		}

		[ModelProperty("OnClickMicroflowSettings", RetentionType.Required)]
		public MicroflowSettings OnClickMicroflowSettings
		{
		    get { return onClick; }
			set { onClick = value; }
		}

	    [ModelProperty("MaintainSelectionAfterMicroflow", RetentionType.Optional)]
	    public bool MaintainSelectionAfterMicroflow
	    {
	        get { return _maintainSelectionAfterMicroflow.Value; }
	        set { _maintainSelectionAfterMicroflow.Value = value; }
	    }

        public override bool HasRolesRestrictions
        {
            get { return true; }
        }

        public override string GetNamePrefix()
        {
            return "microflowButton";
        }

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			onClick.Check(problems, this, OnClickMicroflowConfig);
		}

	    /// <summary>
	    /// The button counts as operating on the selection only when the microflow is passed the
	    /// selected entity; None and AllPages do not count.
	    /// </summary>
	    protected override bool ButtonOperatesOnSelection()
	    {
	        return OnClickMicroflowSettings.PassEntity == PassEntityType.Entity;
	    }

	    /// <summary>
	    /// Built anew on each read. EntityIsList mirrors the grid's MultiSelect, and AllowAllPages
	    /// is set. Unlike the data view config, SupportsValidation is not set.
	    /// </summary>
	    public MicroflowSettingsConfig OnClickMicroflowConfig
		{
			get { return new MicroflowSettingsConfig("On click") { IsMicroflowRequired = true, SupportsProgress = true, 
                SupportsAsynchronous = true, SupportsConfirmation = true, Entity = EntityContainerUtil.GetEntity(Container.Container),
                EnclosingEntity = FormsExtensions.FindEnclosingEntity(Container.Container),
                EntityIsList = Container.Container.MultiSelect,
                AllowAllPages = true}; }
		}

        public override string GetHelpPageName()
        {
            return "Grid+Microflow+Button";
        }

        public override bool CheckSecurity(ISecurityCheckInfo info)
        {
            if (!base.CheckSecurity(info))
                return false;

            // OverlapsWithUserRole is false for a microflow that does not resolve, so the check fails.
            var microflow = OnClickMicroflowSettings.MicroflowId.Resolve(this);
            return microflow.OverlapsWithUserRole(info.UserRole);
        }

		/// <summary>
		/// An unresolved microflow yields an empty array, so no role is listed. Otherwise the
		/// microflow's own allowed role ids are returned.
		/// </summary>
		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			var microflow = OnClickMicroflowSettings.MicroflowId.Resolve(this);
			return microflow == null ? new UserRoleIdentifier[0] : microflow.GetAllowedUserRoleIds();
		}

        protected override string GridFunction { get { return "InvokeMicroflow"; } }
        /// <summary>
        /// Writes params as an object keyed by the grid entity id, holding the microflow
        /// properties, applyTo and maintainSelection. For example: params: { &lt;entityId&gt;: {
        /// ...microflow..., applyTo: "selection", maintainSelection: false } }. The two
        /// WriteEndObject calls close the entity object and then params, matching the two
        /// WriteStartObjectProperty calls.
        /// </summary>
        protected override void WriteActionElements(Newtonsoft.Json.JsonWriter writer, Zenranix.Modeler.WebUI.Forms.Exporter.IExportContext context)
        {
            writer.WriteStartObjectProperty("params");
            {
                writer.WriteStartObjectProperty(Container.Container.EntityId.ToString());
                {
                    OnClickMicroflowSettings.WritePropertiesObject(writer, context.LanguageCode, "microflow");
                    writer.WriteProperty("applyTo", GetApplyToValue(OnClickMicroflowSettings.PassEntity));
                    writer.WriteProperty("maintainSelection", MaintainSelectionAfterMicroflow);
                    writer.WriteEndObject();
                }
                writer.WriteEndObject();
            }
        }

	    /// <summary>
	    /// Maps the pass mode to the applyTo string, using the set-based names when the grid's data
	    /// source is a GridBaseSource. For example, Entity gives "selectionset" with a
	    /// GridBaseSource and "selection" otherwise. AllPages gives "set" or "all". Any value not
	    /// listed in the switch throws InvalidOperationException.
	    /// </summary>
	    private string GetApplyToValue(PassEntityType passEntity)
	    {
            switch (passEntity)
            {
                case PassEntityType.None:
                    return "none";

                case PassEntityType.Entity:
                    return (Container.Container.DataSource is GridBaseSource) ? "selectionset" : "selection";

                case PassEntityType.AllPages:
                    return (Container.Container.DataSource is GridBaseSource) ? "set" : "all";
            }
            throw new InvalidOperationException();
        }
    }

    internal class GridMicroflowButtonForm : GridControlBarButtonForm<GridMicroflowButton>
	{
        public GridMicroflowButtonForm(GridMicroflowButtonView view)
            : base(view)
        {
        }

        protected override void CollectEventsControls(Zenranix.Modeler.UIFramework.IGroup grp)
	    {
	        // The base is not called, so only the on-click controls are added; they are read
	        // through the OnClickMicroflow alias.
	        Element.OnClickMicroflow.CollectControls(grp, "On click", Element.OnClickMicroflowConfig);
	    }
	}

	internal class GridMicroflowButtonView : GridControlBarButtonView<GridMicroflowButton>, IConnectorTarget, IDragDropTarget
	{
		public GridMicroflowButtonView(GridControlBarView container, GridMicroflowButton element) : base(container, element)
		{
		}

        protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new GridMicroflowButtonForm(this);
		}

        public List<Node> GetConnectorNodes(ref string disableReason)
		{
			return Trees.GetDocumentNodes<Microflow>(Element, true);
		}

        public Result Accepts(object obj)
		{
			return Result.Conditional(obj is Microflow, "Microflow button only accepts microflows.");
		}

        public void Drop(object obj, Point location)
        {
            // A non-microflow object is ignored rather than cast.
            Microflow microflow = obj as Microflow;
            if (microflow != null) {
                Element.OnClickMicroflowSettings.SetMicroflowAndFixParameters(Element.OnClickMicroflowConfig, microflow);
            }
        }

		public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
		    // The on-click category is registered first, then the settings' tasks through the
		    // OnClickMicroflow alias, then the base tasks.
		    registry.RegisterCategory(Element.OnClickMicroflowConfig.PropertyName, 20);
            Element.OnClickMicroflow.RegisterTasks(registry, Element.OnClickMicroflowConfig);
            base.RegisterTasks(registry, tabbedEditor, location);
		}
	}
}
