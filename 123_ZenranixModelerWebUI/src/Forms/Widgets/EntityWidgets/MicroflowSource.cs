/*
 * Serves an entity widget's data from a microflow, taking the entity from the microflow's return
 * type rather than storing one. Check first validates the microflow settings, then rejects 'Use
 * Schema' on a data view. It requires a list return type for list containers and an object return
 * type otherwise, and warns about client-side-effect actions in every reachable microflow.
 * DataSourceMicroflowConfig builds the expected return type and entity context. Check,
 * CollectControls and RegisterTasks all pass it to the settings helpers, so they agree on what the
 * microflow must return. Grid containers get a fixed, shared set of button types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    [UINameAttribute("Microflow")]
    [ModelClass("Forms", "MicroflowSource")]
    public class MicroflowSource : DataSource, IGridSource
    {
        /// <summary>
        /// Owned by this source and created in the constructors, so it is never null unless the
        /// setter assigns null.
        /// </summary>
        private MicroflowSettings microflowSettings;

        /// <summary>
        /// Starts with no microflow chosen; Check then stops after validating the settings and
        /// returns false.
        /// </summary>
        public MicroflowSource(EntityWidget container)
            : this(container, null)
        {
        }

        public MicroflowSource(EntityWidget container, MicroflowIdentifier microflowId)
            : base(container)
        {
            this.microflowSettings = new MicroflowSettings(this, microflowId);
        }

        [ModelProperty("MicroflowSettings", RetentionType.OwnedReference)]
        public MicroflowSettings MicroflowSettings
        {
            get { return this.microflowSettings; }
            set { this.microflowSettings = value; }
        }

        /// <summary>
        /// Resolves EntityId in this source's context; DataSourceMicroflowConfig falls back to
        /// DataType.Unknown when this yields nothing.
        /// </summary>
        private IEntity Entity
        {
            get { return EntityId.ApplyResolve(this); }
        }

        public override EntityIdentifier EntityId
        {
            // Derived on each read: resolve the microflow, then take its return type's entity, so
            // changing the microflow changes the entity.
            get { return MicroflowSettings.MicroflowId.ApplyResolve(this).Apply(mf => mf.ReturnType.EntityId); }
        }

        public override Boolean Check(IProblems problems)
        {
            // Runs before the early returns, so problems in the settings themselves are always
            // reported.
            this.microflowSettings.Check(problems, this.Container, this.DataSourceMicroflowConfig);

            if (this.MicroflowSettings.MicroflowId == null)
            {
                return false;
            }

            // This error does not end the check; the return-type checks below still run.
            if (this.Container is DataView)
            {
                var dv = ((DataView) this.Container);
                if (dv.UseSchema)
                {
                    problems.AddError("The data view cannot have the property 'Use Schema' set to true when it has a microflow source.").At(this);
                }
            }
            
            // An identifier that does not resolve leaves nothing to check against, so stop here.
            IMicroflow microflow = this.MicroflowSettings.MicroflowId.Resolve(this);
            if (microflow == null)
            {
                return false;
            }
            // The name is rendered relative to this source's module and used in both error
            // messages below.
            var microflowIdString = microflow.Identifier.ToString(GetModule());

            // For example, a list view whose microflow returns a single object fails here with
            // "does not return a list".
            if (this.Container.DataSourceIsList)
            {
                DataType dataType = microflow.ReturnType;
                if (!dataType.IsList)
                {
                    problems.AddError("Microflow '{0}' does not return a list.", microflowIdString).At(this).At(microflow);
                    return false;
                }
            }

            if (!this.Container.DataSourceIsList)
            {
                if (!microflow.ReturnType.IsObject)
                {
                    problems.AddError("Microflow '{0}' does not return an object.", microflowIdString).At(this).At(microflow);
                    return false;
                }
            }
            
            //Warn for microflows which have action activities with client side effect
            var microflows = MicroflowUtil.GetReachableMicroflows(microflow, this).Values;
            // Flattens all reachable microflows into their action activities, skips those with no
            // action, and keeps only actions with a client side effect; each one yields its own
            // warning below.
            IEnumerable<MicroflowAction> actionList = microflows.SelectMany(sourceMicroflow => sourceMicroflow.GetAll<ActionActivity>().Where(activity => activity.Action != null).Select(actionActivity => actionActivity.Action).Where(action => action.HasClientSideEffect));
            foreach (MicroflowAction action in actionList)
            {
                problems.AddWarning("Action activity that has a side effect on the client is not recommended here because the microflow is used as a data source for {0}.", Description.TypeAndName(Container)).At(action).At(this);
            }

            // Returns true even if the 'Use Schema' error or any warnings were added above.
            return true;
        }

        public override bool CheckSecurity(ISecurityCheckInfo info)
        {
            // Security problems are those of the microflow settings; this source adds none of its
            // own.
            MicroflowSettings.CheckSecurity(info);
            return false;    // let container continue
        }

        protected override string GetDescriptionDetails()
        {
            // Appended to the widget description; empty when no microflow is set.
            if (MicroflowSettings.MicroflowId != null)
                return String.Format(", by microflow '{0}'", MicroflowSettings.MicroflowId.Name);
            else
                return "";
        }

        public override void CollectControls(IGroup grp)
        {
            MicroflowSettingsUtil.CollectControls(this.microflowSettings, grp, "Microflow", this.DataSourceMicroflowConfig);
        }

        /// <summary>
        /// Built anew on every read. ReturnType is List(entity) for list containers, Object(entity)
        /// otherwise, and Unknown when the entity cannot be resolved.
        /// </summary>
        public MicroflowSettingsConfig DataSourceMicroflowConfig
        {
            get
            {
                return new MicroflowSettingsConfig("Data source")
                {
                    ReturnType = this.Entity.Apply(e => this.Container.DataSourceIsList ? DataType.List(this.Entity) : DataType.Object(this.Entity), DataType.Unknown),
                    IsMicroflowRequired = true,
                    Entity = this.Container.FindEnclosingEntity(),
                    EnclosingEntity = this.Container.FindEnclosingWidget<EntityWidget>().Apply(w => w.FindEnclosingEntity())
                };
            }
        }

        public override void RegisterTasks(TabbedEditorControl tabbedEditor, TaskRegistry registry)
        {
            // The goto-microflow task is registered before the base class registers its tasks.
            MicroflowSettingsUtil.RegisterGotoTask(this.MicroflowSettings, registry, this.DataSourceMicroflowConfig);

            base.RegisterTasks(tabbedEditor, registry);
        }

        public override object GetConnectorObject()
        {
            return null;
        }

        /// <summary>
        /// One static list shared by every instance and handed out by GetButtonTypes.
        /// </summary>
        public static readonly IList<ItemType> ButtonTypes = ListUtil.New(
            GridViewHelper.NewButton,
            GridViewHelper.EditButton,
            GridViewHelper.ActionButton,
            GridViewHelper.SelectAll,
            GridViewHelper.DeselectAll,
            GridViewHelper.ExportToCSVButton,
            GridViewHelper.ExportToExcelButton);

        public IEnumerable<ItemType> GetButtonTypes()
        {
            return ButtonTypes;
        }
    }
}
