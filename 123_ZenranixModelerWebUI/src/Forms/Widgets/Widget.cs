using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// Base of every widget placed on a page, layout or snippet: it has a name unique in its
    /// document, a CSS class and style, a tab index and design properties (Appearance).
    /// </summary>
    [ModelClass("Forms", "Widget", SdkName = "Pages$Widget")]
    public abstract class Widget : FormsElement<IWidgetContainer>, IWidget, ITabIndex, IThemable, IWriteWidget
    {
        public const string DEFAULT_CLASS = "";
        public const string DEFAULT_STYLE = "";
        public const int DEFAULT_TAB_INDEX = 0;

        /// <summary>
        /// The rules the names of widgets (and of the other named elements of a page) follow.
        /// </summary>
        public static readonly NameConfig NameConfig = NameConfig.Strict;

        private readonly UndoAware<string> _name;
        private readonly UndoAware<string> _class;
        private readonly UndoAware<string> _style;
        private readonly UndoAware<int> _tabIndex;
        private readonly UndoAware<Appearance> _appearance;

        protected Widget(IWidgetContainer container) :
            base(container)
        {
            _name = new UndoAware<string>(this, "");
            _class = new UndoAware<string>(this, DEFAULT_CLASS);
            _style = new UndoAware<string>(this, DEFAULT_STYLE);
            _tabIndex = new UndoAware<int>(this, DEFAULT_TAB_INDEX);
            _appearance = new UndoAware<Appearance>(this, null);
            Appearance = new Appearance(this);
        }

        [ModelProperty("Name", RetentionType.Model, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("Class", RetentionType.Persistent, SdkName = "class", IsPublic = true)]
        public string Class
        {
            get { return _class.Value; }
            set { _class.Value = value; }
        }

        [ModelProperty("Style", RetentionType.Persistent, SdkName = "style", IsPublic = true)]
        public string Style
        {
            get { return _style.Value; }
            set { _style.Value = value; }
        }

        [ModelProperty("TabIndex", RetentionType.Persistent, SdkName = "tabIndex", IsPublic = true)]
        public int TabIndex
        {
            get { return _tabIndex.Value; }
            set { _tabIndex.Value = value; }
        }

        [ModelProperty("Appearance", RetentionType.Owned, SdkName = "appearance")]
        public Appearance Appearance
        {
            get { return _appearance.Value; }
            set
            {
                _appearance.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Widgets that only arrange other widgets (containers, rows) are layout widgets.
        /// </summary>
        public virtual bool IsLayoutWidget => false;

        /// <summary>
        /// Whether the widget takes part in the keyboard tab order (TabIndex is shown and exported).
        /// </summary>
        public virtual bool HasTabIndex => true;

        /// <summary>
        /// Default names are the prefix followed by a number: "textBox1".
        /// </summary>
        public virtual string GetNamePrefix()
        {
            var typeName = GetType().Name;
            return char.ToLowerInvariant(typeName[0]) + typeName.Substring(1);
        }

        public IWidgetContainer WidgetContainer => Container;

        public virtual void Check(IProblems problems)
        {
            if (string.IsNullOrEmpty(Name))
                problems.LegacyAddError("The name of this widget is empty.").At(this);
        }

        /// <summary>
        /// The IFormsElementContainer that is a document, found by walking up the containers.
        /// </summary>
        public IFormsElementContainer GetForm()
        {
            return GetDocument() as IFormsElementContainer;
        }

        public IEntity FindEnclosingEntity()
        {
            return FormsExtensions.FindEnclosingEntity(this);
        }

        /// <summary>
        /// The nearest widget of the type that contains this one (this one itself is not checked);
        /// null when there is none.
        /// </summary>
        public T FindEnclosingWidget<T>() where T : Widget
        {
            return this.FindAllContaining<T>().FirstOrDefault();
        }

        #region Export

        /// <summary>
        /// The element name the widget is written with.
        /// </summary>
        protected virtual string ExportTag => "div";

        /// <summary>
        /// The client-side widget type, e.g. "zenranix.ui.TextBox".
        /// </summary>
        protected virtual string GetClientWidgetType()
        {
            return "zenranix.ui." + GetType().Name;
        }

        public virtual string GetExportClass()
        {
            return Class ?? "";
        }

        public virtual string GetExportClass(IExportContext context)
        {
            var designClasses = Appearance?.GetResultingClassNames(context.Platform == ExportPlatform.Native) ?? "";
            return (GetExportClass() + " " + designClasses).Trim();
        }

        /// <summary>
        /// The roles that may see the widget; null when everyone may.
        /// </summary>
        public virtual IEnumerable<UserRoleIdentifier> GetExportRoles()
        {
            return null;
        }

        public virtual void WriteWidget(IFormWriter formWriter, IWebExportContext context)
        {
            WriteWidget(formWriter, (IExportContext)context);
        }

        public virtual void WriteWidget(IFormWriter formWriter, IExportContext context)
        {
            formWriter.WriteWidgetStartElement(context, this, GetClientWidgetType(), FormWriter.GetWidgetProperties(w => WriteWidgetProperties(w, context)),
                GetExportClass(context), Style, HasTabIndex ? TabIndex : -100, GetExportRoles(), false, ExportTag);
            WriteWidgetContents(formWriter, context);
            formWriter.WriteWidgetEndElement();
        }

        public virtual void WriteWidget(FormWriter formWriter, IExportContext context)
        {
            WriteWidget((IFormWriter)formWriter, context);
        }

        protected virtual void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
        }

        protected virtual void WriteWidgetProperties(JsonWriter writer, string languageCode)
        {
        }

        protected virtual void WriteWidgetContents(IFormWriter formWriter, IExportContext context)
        {
        }

        #endregion

        #region SDK

        protected virtual string GetSdkTypeName()
        {
            return "Pages$" + GetType().Name;
        }

        protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer)
        {
            WriteSdkProperties(typeCache, writer, false);
        }

        protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
        {
            writer.WriteProperty("name", Name);
            writer.WriteProperty("class", Class);
            writer.WriteProperty("style", Style);
            writer.WriteProperty("tabIndex", TabIndex);
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
