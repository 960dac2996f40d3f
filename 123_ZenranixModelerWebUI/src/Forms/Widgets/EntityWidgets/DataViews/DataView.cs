/*
 * Models a data view as an element that owns two widget lists, one for the body and one for the
 * footer, plus undo-aware settings for the footer, editing, label layout, the empty-object
 * message, schema use and three legacy control bar values. Every property reads and writes an
 * UndoAware field that the constructor creates with this view as its owner. Owned children (the
 * message Text, the old control bar and footer widgets added here) get their Container set to this
 * view when they are assigned. RenderHorizontal is computed from LabelWidth rather than stored.
 * Child removal and replacement look in both widget lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews
{
    using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;
    /// <summary>
    /// Shows one object: its widgets (text boxes for its attributes, ...) and a footer with buttons
    /// (save, cancel). Labels are placed beside the widgets (horizontal, LabelWidth columns of 12)
    /// or above them.
    /// </summary>
    [ModelClass("Forms", "DataView", SdkName = "Pages$DataView")]
    public sealed class DataView : EntityWidget, IWidgetContainer, IEntityContext
    {
        /// <summary>
        /// Label width used when horizontal rendering is switched on through RenderHorizontal, and
        /// the initial LabelWidth of a new view.
        /// </summary>
        public const int DEFAULT_LABEL_WIDTH = 3;

        /// <summary>
        /// Body widgets, owned by the view; RemoveChild and ReplaceChild treat this list and
        /// footerWidgets as the only places a child widget can be.
        /// </summary>
        private readonly UndoAwareList<Widget> widgets;
        private readonly UndoAwareList<Widget> footerWidgets;
        private readonly UndoAware<bool> _showFooter;
        private readonly UndoAware<bool> _editable;
        private readonly UndoAware<DataViewReadOnlyStyle> _readOnlyStyle;
        private readonly UndoAware<int> _labelWidth;
        private readonly UndoAware<Text> _noEntityMessageText;
        private readonly UndoAware<bool> _useSchema;
        private readonly UndoAware<DataViewControlBar> _oldControlBar;
        private readonly UndoAware<bool> _oldShowControlBar;
        private readonly UndoAware<bool> _oldCloseOnSaveOrCancel;

        /// <summary>
        /// Each UndoAware field is created with this view as owner and its starting value: footer
        /// shown, editable, control read-only style, labels three columns wide, no schema.
        /// </summary>
        public DataView(IWidgetContainer container) : base(container)
        {
            widgets = new UndoAwareList<Widget>(this);
            footerWidgets = new UndoAwareList<Widget>(this);
            _showFooter = new UndoAware<bool>(this, true);
            _editable = new UndoAware<bool>(this, true);
            _readOnlyStyle = new UndoAware<DataViewReadOnlyStyle>(this, DataViewReadOnlyStyle.Control);
            _labelWidth = new UndoAware<int>(this, DEFAULT_LABEL_WIDTH);
            _noEntityMessageText = new UndoAware<Text>(this, null);
            _useSchema = new UndoAware<bool>(this, false);
            // The three old* fields carry the legacy control bar settings; a new view has no
            // control bar, a hidden one, and close-on-save-or-cancel on.
            _oldControlBar = new UndoAware<DataViewControlBar>(this, null);
            _oldShowControlBar = new UndoAware<bool>(this, false);
            _oldCloseOnSaveOrCancel = new UndoAware<bool>(this, true);
            // Assigned through the property after the field exists, so the setter can make this
            // view the new Text's Container.
            NoEntityMessageText = new Text(this);
        }

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true, IsPublic = true)]
        public IList<Widget> Widgets => widgets;

        [ModelProperty("FooterWidgets", RetentionType.Owned, SdkName = "footerWidgets", Mergeable = true, IsPublic = true)]
        public IList<Widget> FooterWidgets => footerWidgets;

        [ModelProperty("ShowFooter", RetentionType.Persistent, SdkName = "showFooter", IsPublic = true)]
        public bool ShowFooter
        {
            get { return _showFooter.Value; }
            set { _showFooter.Value = value; }
        }

        [ModelProperty("Editable", RetentionType.Persistent, SdkName = "editable", IsPublic = true)]
        public bool Editable
        {
            get { return _editable.Value; }
            set { _editable.Value = value; }
        }

        [ModelProperty("ReadOnlyStyle", RetentionType.Persistent, SdkName = "readOnlyStyle", IsPublic = true)]
        public DataViewReadOnlyStyle ReadOnlyStyle
        {
            get { return _readOnlyStyle.Value; }
            set { _readOnlyStyle.Value = value; }
        }

        /// <summary>
        /// The grid columns (of 12) the labels take; 0 places the labels above the widgets.
        /// </summary>
        [ModelProperty("LabelWidth", RetentionType.Persistent, SdkName = "labelWidth", IsPublic = true)]
        public int LabelWidth
        {
            get { return _labelWidth.Value; }
            set { _labelWidth.Value = value; }
        }

        /// <summary>
        /// Not stored: any LabelWidth above 0 reads as horizontal, and 0 or a negative width reads
        /// as labels above the widgets.
        /// </summary>
        public bool RenderHorizontal
        {
            get { return LabelWidth > 0; }
            set
            {
                // Only a real change writes. Setting true on a view whose LabelWidth is 5 keeps 5.
                // Switching on from 0 gives DEFAULT_LABEL_WIDTH, 3, and switching off gives 0.
                if (value != RenderHorizontal)
                    LabelWidth = value ? DEFAULT_LABEL_WIDTH : 0;
            }
        }

        /// <summary>
        /// The text shown when there is no object.
        /// </summary>
        [ModelProperty("NoEntityMessage", RetentionType.Owned, SdkName = "noEntityMessage")]
        public Text NoEntityMessageText
        {
            get { return _noEntityMessageText.Value; }
            set
            {
                // The value is stored first and then adopted; a null value is stored without any
                // container change.
                _noEntityMessageText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Whether only the attributes the data view shows are retrieved (a retrieval schema).
        /// </summary>
        [ModelProperty("UseSchema", RetentionType.Persistent, SdkName = "useSchema")]
        public bool UseSchema
        {
            get { return _useSchema.Value; }
            set { _useSchema.Value = value; }
        }

        /// <summary>
        /// The control bar from before data views had a footer; the conversion moves its buttons.
        /// </summary>
        [ModelProperty("ControlBar", RetentionType.Owned, Optional = true)]
        public DataViewControlBar OldControlBar
        {
            get { return _oldControlBar.Value; }
            set
            {
                // Same adoption rule as NoEntityMessageText: non-null values get this view as
                // Container.
                _oldControlBar.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("ShowControlBar", RetentionType.Persistent)]
        public bool OldShowControlBar
        {
            get { return _oldShowControlBar.Value; }
            set { _oldShowControlBar.Value = value; }
        }

        [ModelProperty("CloseOnSaveOrCancel", RetentionType.Persistent)]
        public bool OldCloseOnSaveOrCancel
        {
            get { return _oldCloseOnSaveOrCancel.Value; }
            set { _oldCloseOnSaveOrCancel.Value = value; }
        }

        /// <summary>
        /// A footer is for data views on a page or snippet, not for those nested in a list.
        /// </summary>
        public bool IsFooterAllowed => this.FindContaining<ListViews.ListView>() == null;

        /// <summary>
        /// Appends the widget and makes this view its container. Fix runs unless the caller passes
        /// fix as false. The method adds the widget whatever IsFooterAllowed returns.
        /// </summary>
        public void AddFooterWidget(Widget widget, bool fix = true)
        {
            footerWidgets.Add(widget);
            widget.Container = this;
            if (fix)
                widget.Fix();
        }

        /// <summary>
        /// A new array is built on each read, so callers can't alter the allowed set through it.
        /// </summary>
        public override IList<Type> AllowedDataSources => new[] { typeof(DataViewSource), typeof(MicroflowSource), typeof(NanoflowSource) };

        /// <summary>
        /// The view's source yields one object, not a list.
        /// </summary>
        public override bool DataSourceIsList => false;

        /// <summary>
        /// Content generation is delegated to DataViewGenerator, with the project's default
        /// language code for any texts it creates.
        /// </summary>
        public override void GenerateContents(Zenranix.Modeler.DomainModels.IEntity entity)
        {
            DataViewGenerator.GenerateContentOf(this, entity, this.GetProject().Settings.LanguageSettings.DefaultLanguageCode);
        }

        /// <summary>
        /// The default source is a DataViewSource with no further setting (null second argument).
        /// </summary>
        protected override DataSource GetDefaultDataSource() => new DataViewSource(this, null);

        public override bool HasTabIndex => false;

        public override string GetNamePrefix() => "dataView";

        /// <summary>
        /// A widget sits in one of the two lists, so removing it from both clears it from whichever
        /// holds it, and the other Remove call finds nothing. Non-widget children such as the
        /// message Text are ignored here.
        /// </summary>
        public void RemoveChild(IFormsElement child)
        {
            if (child is Widget widget)
            {
                widgets.Remove(widget);
                footerWidgets.Remove(widget);
            }
        }

        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // The body list is chosen when it holds the child, and the footer list otherwise. The
            // cast throws when child is an IWidget that is not a Widget.
            ElementUtil.ReplaceChild(this, widgets.Contains((Widget)child) ? widgets : footerWidgets, child, replacements);
        }

        public override string GetHelpPageName() => "data-view";

        /// <summary>
        /// The data view's object is the entity context of the widgets it contains.
        /// </summary>
        bool IEntityContext.SkipContext => false;
    }
}
