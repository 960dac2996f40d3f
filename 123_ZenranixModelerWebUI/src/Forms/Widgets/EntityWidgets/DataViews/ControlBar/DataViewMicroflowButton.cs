/*
 * Models the microflow button that sits in a data view's control bar and connects it to the
 * editor. The model class stores on-click MicroflowSettings, validates them, and takes its
 * security from the resolved microflow. It can also turn itself into a standalone MicroflowButton.
 * The form and view show the on-click controls, register tasks and accept dropped microflows.
 * Every consumer gets the microflow options from OnClickMicroflowConfig, which builds a fresh
 * config on each read from the enclosing data view's entity.
 */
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
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.MicroflowButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using DataViewWidgets = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
    [ModelClass("Forms", "DataViewMicroflowButton"), UIName("Microflow button")]
    public class DataViewMicroflowButton : DataViewControlBarButton
    {
		/// <summary>
		/// Created in the constructor; the OnClickMicroflowSettings setter can replace it, and
		/// Check, security and conversion all read this field.
		/// </summary>
		private MicroflowSettings onClick;

		public DataViewMicroflowButton(DataViewControlBar container, bool init) : base(container, "Microflow", "Microflow", init)
		{
			onClick = new MicroflowSettings(this);
		}

        [StorageConstructor]
        public new static IStorageObject Construct(IStorageObject container)
        {
            return new DataViewMicroflowButton((DataViewControlBar)container, false);
        }

		[ModelProperty("OnClickMicroflowSettings", RetentionType.Required)]
		public MicroflowSettings OnClickMicroflowSettings
		{
		    get { return onClick; }
			set { onClick = value; }
		}

	    /// <summary>
	    /// Write-only retained property. When a stored Visible value of None is assigned, the
	    /// button gets conditional visibility settings with IgnoreSecurity set. Any other value
	    /// leaves visibility unchanged.
	    /// </summary>
	    [ModelProperty("Visible", RetentionType.Retained)]
	    public OldButtonVisibleEnum OldVisible
	    {
	        set
	        {
	            if (value == OldButtonVisibleEnum.None)
	                ConditionalVisibilitySettings = new ConditionalVisibilitySettings(this) { IgnoreSecurity = true };
	        }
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
		/// A new config is built on every read, so Entity and EnclosingEntity follow the data view
		/// (Container.Container) the control bar currently belongs to. Changes made to a returned
		/// config are not kept. Unlike the grid config, this one sets SupportsValidation.
		/// </summary>
		public MicroflowSettingsConfig OnClickMicroflowConfig
		{
			get { return new MicroflowSettingsConfig("On click") { IsMicroflowRequired = true, SupportsValidation = true, SupportsProgress = true, SupportsAsynchronous = true, SupportsConfirmation = true, Entity = EntityContainerUtil.GetEntity(Container.Container), EnclosingEntity = Container.Container.FindEnclosingEntity() }; }
		}

        public override string GetHelpPageName()
        {
            return "Data+View+Microflow+Button";
        }

        /// <summary>
        /// Returns false when the base check fails or the on-click microflow does not resolve.
        /// Otherwise the result is true only when the microflow's roles overlap the user role in
        /// info.
        /// </summary>
        public override bool CheckSecurity(ISecurityCheckInfo info)
        {
            if (!base.CheckSecurity(info))
                return false;

            var microflow = OnClickMicroflowSettings.MicroflowId.Resolve(this);
            if (microflow == null)
                return false;

            return microflow.OverlapsWithUserRole(info.UserRole);
        }

        public override bool HasRolesRestrictions
        {
            get { return true; }
        }

        /// <summary>
        /// Common properties are copied first and Transition is then forced to None. The on-click
        /// settings are cloned through Replicator.MakeClone with the new button as owner, rather
        /// than being assigned directly.
        /// </summary>
        public override Forms.Widgets.Buttons.Button ToNormalButton()
        {
            MicroflowButton button = new MicroflowButton(UIContainer, false);
            CopyCommonProperties(button);
            button.Transition = TransitionDirection.None;
            button.OnClickMicroflowSettings = Replicator.MakeClone(OnClickMicroflowSettings, button);
            return button;
        }
    }


    internal class DataViewMicroflowButtonForm : DataViewControlBarButtonForm<DataViewMicroflowButton>
	{
		public DataViewMicroflowButtonForm(DataViewMicroflowButtonView view) : base(view)
		{
		}

        /// <summary>
        /// Unlike the page-level form, this override does not call the base, so the events group
        /// holds only the on-click microflow controls.
        /// </summary>
        protected override void CollectEventsControls(Zenranix.Modeler.UIFramework.IGroup grp)
		{
		    Element.OnClickMicroflowSettings.CollectControls(grp, "On click", Element.OnClickMicroflowConfig);
		}
	}

	internal class DataViewMicroflowButtonView : DataViewControlBarButtonView<DataViewMicroflowButton>, IConnectorTarget, IDragDropTarget
	{
		public DataViewMicroflowButtonView(DataViewControlBarView container, DataViewMicroflowButton button) : base(container, button)
		{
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
			// A non-microflow object is ignored here rather than cast.
			Microflow microflow = obj as Microflow;
			if (microflow != null)
			{
				Element.OnClickMicroflowSettings.SetMicroflowAndFixParameters(Element.OnClickMicroflowConfig, microflow);
			}
		}

        protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DataViewMicroflowButtonForm(this);
		}


		public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
		    // Registration order: the on-click category first, then the settings' tasks, then the
		    // base tasks.
		    registry.RegisterCategory(Element.OnClickMicroflowConfig.PropertyName, 20);
            Element.OnClickMicroflowSettings.RegisterTasks(registry, Element.OnClickMicroflowConfig);
			base.RegisterTasks(registry, tabbedEditor, location);
		}
	}
}
