/*
 * Models a list view in the page model: item widgets, templates for specializations of the entity,
 * a click action, an editable flag and a page size, each kept in a field created with the list
 * view as owner. The list view owns its widgets, templates and click action. The setters for the
 * single widget and the click action point the new child's Container back at the list view.
 * RemoveChild and ReplaceChild detach or swap children. Check adds the base checks, then the click
 * action's checks, then an error when an editable list shows an entity that cannot be written.
 * ListViewTemplate holds a specialization identifier and its own widget list, and handles its
 * children the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews
{
    using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;
    /// <summary>
    /// Shows a list of objects, each with the same widgets (or, for a specialization, those of its
    /// template); clicking an item runs the click action.
    /// </summary>
    [ModelClass("Forms", "ListView", SdkName = "Pages$ListView")]
    public sealed class ListView : EntityWidget, IWidgetContainer, IActionContainer, IListWidget, IEntityContext
    {
        public const string ACTIVE_TEMPLATE_STATE_KEY = "ListView.ActiveTemplate";
        /// <summary>
        /// Page size a new list view starts with.
        /// </summary>
        public const int DEFAULT_PAGE_SIZE = 10;

        /// <summary>
        /// Each field is created with this list view as owner and is reached only through the
        /// properties below.
        /// </summary>
        private readonly UndoAwareList<Widget> widgets;
        private readonly UndoAwareList<ListViewTemplate> templates;
        private readonly UndoAware<bool> _editable;
        private readonly UndoAware<ClientAction> _clickAction;
        private readonly UndoAware<int> _pageSize;

        public ListView(IWidgetContainer container) : base(container)
        {
            widgets = new UndoAwareList<Widget>(this);
            templates = new UndoAwareList<ListViewTemplate>(this);
            _editable = new UndoAware<bool>(this, false);
            _clickAction = new UndoAware<ClientAction>(this, null);
            _pageSize = new UndoAware<int>(this, DEFAULT_PAGE_SIZE);
            // This goes through the setter, not the field, so the default do-nothing action gets
            // this list view as its container; a new list view never starts without a click
            // action.
            ClickAction = new DoNothingClientAction(this);
        }

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true, IsPublic = true)]
        public IList<Widget> Widgets => widgets;

        /// <summary>
        /// The one widget of the item template; setting it replaces all widgets.
        /// </summary>
        public Widget Widget
        {
            // Null when there are no item widgets.
            get { return widgets.FirstOrDefault(); }
            set
            {
                // Clearing first means the setter leaves at most one widget; setting null just
                // empties the list.
                widgets.Clear();
                if (value != null)
                {
                    widgets.Add(value);
                    // Gives the new widget this list view as its parent.
                    value.Container = this;
                }
            }
        }

        /// <summary>
        /// The item templates for specializations of the entity.
        /// </summary>
        [ModelProperty("Templates", RetentionType.Owned, SdkName = "templates")]
        public IList<ListViewTemplate> Templates => templates;

        [ModelProperty("Editable", RetentionType.Persistent, SdkName = "editable", IsPublic = true)]
        public bool Editable
        {
            get { return _editable.Value; }
            set { _editable.Value = value; }
        }

        [ModelProperty("ClickAction", RetentionType.Owned, SdkName = "clickAction", IsPublic = true)]
        public ClientAction ClickAction
        {
            get { return _clickAction.Value; }
            set
            {
                // The value is stored before it is reparented; a null action is stored as it is,
                // and Check then skips it.
                _clickAction.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("PageSize", RetentionType.Persistent, SdkName = "pageSize", IsPublic = true)]
        public int PageSize
        {
            get { return _pageSize.Value; }
            set { _pageSize.Value = value; }
        }

        /// <summary>
        /// Only these data source kinds may be chosen; a new array is built on each read.
        /// </summary>
        public override IList<Type> AllowedDataSources => new[] { typeof(ListViewDatabaseSource), typeof(ListViewXPathSource), typeof(MicroflowSource), typeof(NanoflowSource), typeof(DataSources.AssociationSource) };

        /// <summary>
        /// The data source yields a list of objects rather than a single object.
        /// </summary>
        public override bool DataSourceIsList => true;

        public override void GenerateContents(IEntity entity)
        {
            // Generates the item contents for the entity, with texts in the project's default
            // language.
            ListViewGenerator.GenerateContentOf(this, entity, this.GetProject().Settings.LanguageSettings.DefaultLanguageCode);
        }

        /// <summary>
        /// Used as the data source when none has been chosen: a database source over this list
        /// view.
        /// </summary>
        protected override DataSource GetDefaultDataSource() => new ListViewDatabaseSource(this);

        public override bool HasTabIndex => false;

        public override string GetNamePrefix() => "listView";

        /// <summary>
        /// The same config comes back for any action passed: the list's entity as context and the
        /// caption "On click".
        /// </summary>
        public ActionConfig GetActionConfig(ClientAction clientAction)
        {
            return new ActionConfig(Entity, "On click");
        }

        public void RemoveChild(IFormsElement child)
        {
            // Any other kind of child is left alone.
            if (child is Widget widget)
                widgets.Remove(widget);
            else if (child is ListViewTemplate template)
                templates.Remove(template);
        }

        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // Only item widgets are searched for the child, not the widgets inside templates.
            ElementUtil.ReplaceChild(this, widgets, child, replacements);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // The click action may have been set to null, so it is only checked when present.
            ClickAction?.Check(problems);
            // The check only applies to editable lists and is skipped with no entity; for example,
            // Editable true on an entity whose CanWrite result is not successful puts the error on
            // the Editable property.
            if (Editable && Entity != null && !Entity.Capabilities.CanWrite.Successful)
                problems.LegacyAddError("The list view is editable, but objects of entity '{0}' cannot be changed.", Entity.Name).AtProperty(this, "Editable");
        }

        public override string GetHelpPageName() => "list-view";

        /// <summary>
        /// Whether the list view's XPath constraint (of its database or XPath source) refers to
        /// variables, such as a page parameter or the enclosing object.
        /// </summary>
        public bool UsesXPathVariables()
        {
            // Only the XPath and database sources carry a constraint; any other source gives null
            // and so false.
            var constraint = DataSource switch
            {
                ListViewXPathSource xpathSource => xpathSource.XPathConstraint,
                ListViewDatabaseSource databaseSource => databaseSource.XPathConstraint,
                _ => null
            };
            // True only when a constraint exists and refers to at least one variable.
            return constraint != null && constraint.GetReferredVariables().Any();
        }

        /// <summary>
        /// Reports the custom widgets that control this list view, which may not be combined with
        /// a list view whose constraint uses XPath variables.
        /// </summary>
        public void ReportXPathVariablesNotAllowed(IEnumerable<CustomWidgets.CustomWidget> controllingWidgets, IProblems problems)
        {
            // Joins the distinct type names, skipping widgets without a type; for example, two
            // widgets of type A and one of type B give "A, B".
            var widgetTypes = string.Join(", ", controllingWidgets.Select(w => w.Type?.Name).Where(n => n != null).Distinct());
            // The error is placed on this list view, not on the custom widgets.
            problems.AddError(ProblemDescriptions.CE6728__THE_FOLLOWING_WIDGETS_ARE_NOT_ALLOWED_IN_COMBINATION_WITH_LIST_VIEW_WITH_XPATH_VARIABLE(widgetTypes)).At(this);
        }

        /// <summary>
        /// Each object of the list view is the entity context of the widgets of its template.
        /// </summary>
        bool IEntityContext.SkipContext => false;
    }

    /// <summary>
    /// The widgets a list view shows for the objects of one specialization of its entity.
    /// </summary>
    [ModelClass("Forms", "ListViewTemplate", SdkName = "Pages$ListViewTemplate")]
    public sealed class ListViewTemplate : FormsElement<ListView>, IWidgetContainer
    {
        /// <summary>
        /// Identifies the specialization this template is for; it is null until set.
        /// </summary>
        private readonly UndoAware<EntityIdentifier> _specializationId;
        private readonly UndoAwareList<Widget> widgets;

        public ListViewTemplate(ListView container) : base(container)
        {
            _specializationId = new UndoAware<EntityIdentifier>(this, null);
            widgets = new UndoAwareList<Widget>(this);
        }

        [ModelProperty("Specialization", RetentionType.Model, SdkName = "specialization")]
        public EntityIdentifier SpecializationId
        {
            get { return _specializationId.Value; }
            set { _specializationId.Value = value; }
        }

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true)]
        public IList<Widget> Widgets => widgets;

        public void RemoveChild(IFormsElement child)
        {
            // Only widgets are children; anything else is ignored.
            if (child is Widget widget)
                widgets.Remove(widget);
        }

        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            ElementUtil.ReplaceChild(this, widgets, child, replacements);
        }
    }
}
