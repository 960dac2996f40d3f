using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.DataTypes;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    /// <summary>
    /// The value of a property of a pluggable widget. Which of its fields is used depends on the
    /// kind of the property (WidgetValueTypeEnum): a primitive value as text, an attribute or
    /// entity path, an expression, an action, a data source, a page, a flow, an image, an icon, a
    /// translatable text, a text template, child widgets, or a list of objects.
    /// </summary>
    [ModelClass("CustomWidgets", "WidgetValue", SdkName = "CustomWidgets$WidgetValue")]
    public sealed class WidgetValue : DocumentObject<WidgetProperty>, IWidgetContainer, IActionContainer, IDataSourceContainer, IIconProvider, ISourceVariableContainer
    {
        private readonly UndoAware<Guid> _typePointer;
        private readonly UndoAware<string> _primitiveValue;
        private readonly UndoAware<AttributePath> _attributePath;
        private readonly UndoAware<EntityPath> _entityPath;
        private readonly UndoAware<MicroflowExpression> _expression;
        private readonly UndoAware<ClientAction> _action;
        private readonly UndoAware<DataSource> _dataSource;
        private readonly UndoAware<PageIdentifier> _pageId;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<NanoflowIdentifier> _nanoflowId;
        private readonly UndoAware<ImageIdentifier> _imageId;
        private readonly UndoAware<Icon> _icon;
        private readonly UndoAware<Text> _translatableValue;
        private readonly UndoAware<ClientTemplate> _textTemplate;
        private readonly UndoAware<string> _xPathConstraint;
        private readonly UndoAware<CustomWidgetSelectionType> _selection;
        private readonly UndoAwareList<Widget> widgets;
        private readonly UndoAwareList<WidgetObject> objects;
        private readonly UndoAware<PageVariable> _sourceVariable;

        /// <summary>
        /// Derived cache of the variable the path starts from; rebuilt on postprocess and insert,
        /// unlike the undo-tracked storage.
        /// </summary>
        [CanBeNull]
        private PageVariable sourceVariable;

        public WidgetValue(WidgetProperty container, WidgetValueType type) : base(container)
        {
            _typePointer = new UndoAware<Guid>(this, type?.ID ?? Guid.Empty);
            _primitiveValue = new UndoAware<string>(this, type?.DefaultValue ?? "");
            _attributePath = new UndoAware<AttributePath>(this, null);
            _entityPath = new UndoAware<EntityPath>(this, null);
            _expression = new UndoAware<MicroflowExpression>(this, null);
            _action = new UndoAware<ClientAction>(this, null);
            _dataSource = new UndoAware<DataSource>(this, null);
            _pageId = new UndoAware<PageIdentifier>(this, null);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
            _nanoflowId = new UndoAware<NanoflowIdentifier>(this, null);
            _imageId = new UndoAware<ImageIdentifier>(this, null);
            _icon = new UndoAware<Icon>(this, null);
            _translatableValue = new UndoAware<Text>(this, null);
            _textTemplate = new UndoAware<ClientTemplate>(this, null);
            _xPathConstraint = new UndoAware<string>(this, "");
            _selection = new UndoAware<CustomWidgetSelectionType>(this, default(CustomWidgetSelectionType));
            widgets = new UndoAwareList<Widget>(this);
            objects = new UndoAwareList<WidgetObject>(this);
            _sourceVariable = new UndoAware<PageVariable>(this, null, false);
        }

        [UsedImplicitly]
        private WidgetValue(WidgetProperty container) : this(container, null)
        {
        }

        [ModelProperty("Type", RetentionType.Persistent, SdkName = "type")]
        public Guid TypePointer
        {
            get { return _typePointer.Value; }
            set { _typePointer.Value = value; }
        }

        public WidgetValueType Type => CustomWidgetTypeUtil.FindType<WidgetValueType>(this, TypePointer);

        /// <summary>
        /// A boolean, integer, decimal, string or enumeration value, as text ("true", "12").
        /// </summary>
        [ModelProperty("PrimitiveValue", RetentionType.Persistent, SdkName = "primitiveValue")]
        public string PrimitiveValue
        {
            get { return _primitiveValue.Value; }
            set { _primitiveValue.Value = value; }
        }

        [ModelProperty("AttributePath", RetentionType.Model, SdkName = "attributeRef", Optional = true)]
        public AttributePath AttributePath
        {
            get { return _attributePath.Value; }
            set { _attributePath.Value = value; }
        }

        [ModelProperty("EntityPath", RetentionType.Model, SdkName = "entityRef", Optional = true)]
        public EntityPath EntityPath
        {
            get { return _entityPath.Value; }
            set { _entityPath.Value = value; }
        }

        /// <summary>
        /// The page variable (a parameter, or the object of an enclosing widget) the attribute or
        /// entity path starts from; null when there is none or it is ambiguous.
        /// </summary>
        [CanBeNull]
        public PageVariable SourceVariable
        {
            get { return sourceVariable; }
            set { this.SetSourceVariable(value, v => sourceVariable = v); }
        }

        /// <summary>
        /// The chosen variable as stored; a default variable is not stored.
        /// </summary>
        [ModelProperty("SourceVariable", RetentionType.ContainerElement, SdkName = "sourceVariable", Optional = true)]
        private PageVariable SourceVariableStorage
        {
            get { return _sourceVariable.Value; }
            set
            {
                _sourceVariable.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        PageVariable ISourceVariableContainer.SourceVariableStorage
        {
            get { return SourceVariableStorage; }
            set { SourceVariableStorage = value; }
        }

        /// <summary>
        /// Only a value that holds an attribute or entity path starts from a variable.
        /// </summary>
        public bool ContainsPageVariable => AttributePath != null || EntityPath != null;

        bool ISourceVariableContainer.RequiresPath => true;

        IPath ISourceVariableContainer.SelectedPath => (IPath)AttributePath ?? EntityPath;

        /// <summary>
        /// The path starts at one object, so only a variable that holds one object can be its start.
        /// </summary>
        bool IPageVariableContainer.CanUseVariable(PageVariable variable)
        {
            return variable.Type.IsObject;
        }

        void IPostprocess.Postprocess()
        {
            // Only the storage is persisted; the variable in use is derived from it after loading.
            sourceVariable = this.DeriveSourceVariable();
        }

        void Zenranix.Modeler.Common.IPostInsert.OnPostInsert()
        {
            this.UpdateVariableStorage();
        }

        [ModelProperty("Expression", RetentionType.Persistent, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        [ModelProperty("Action", RetentionType.Owned, SdkName = "action", Optional = true)]
        public ClientAction Action
        {
            get { return _action.Value; }
            set
            {
                _action.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("DataSource", RetentionType.Owned, SdkName = "dataSource", Optional = true)]
        public DataSource DataSource
        {
            get { return _dataSource.Value; }
            set
            {
                _dataSource.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Form", RetentionType.Model, SdkName = "page", Optional = true)]
        public PageIdentifier PageId
        {
            get { return _pageId.Value; }
            set { _pageId.Value = value; }
        }

        /// <summary>
        /// The page the value names, null when it names none or it can't be found.
        /// </summary>
        public Page Page => PageId.ApplyResolve(this);

        [ModelProperty("Microflow", RetentionType.Model, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        /// <summary>
        /// The microflow the value names, null when it names none or it can't be found.
        /// </summary>
        public Microflow Microflow => MicroflowId.ApplyResolve(this) as Microflow;

        [ModelProperty("Nanoflow", RetentionType.Model, SdkName = "nanoflow", Optional = true)]
        public NanoflowIdentifier NanoflowId
        {
            get { return _nanoflowId.Value; }
            set { _nanoflowId.Value = value; }
        }

        [ModelProperty("Image", RetentionType.Model, SdkName = "image", Optional = true)]
        public ImageIdentifier ImageId
        {
            get { return _imageId.Value; }
            set { _imageId.Value = value; }
        }

        /// <summary>
        /// The static image the value names, null when it names none or it can't be found.
        /// </summary>
        public MxImage Image => ImageId.ApplyResolve(this);

        [ModelProperty("Icon", RetentionType.Owned, SdkName = "icon", Optional = true)]
        public Icon Icon
        {
            get { return _icon.Value; }
            set
            {
                _icon.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("TranslatableValue", RetentionType.Owned, SdkName = "translatableValue", Optional = true)]
        public Text TranslatableValue
        {
            get { return _translatableValue.Value; }
            set
            {
                _translatableValue.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("TextTemplate", RetentionType.Owned, SdkName = "textTemplate", Optional = true)]
        public ClientTemplate TextTemplate
        {
            get { return _textTemplate.Value; }
            set
            {
                _textTemplate.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("XPathConstraint", RetentionType.Persistent, SdkName = "xPathConstraint")]
        public string XPathConstraint
        {
            get { return _xPathConstraint.Value; }
            set { _xPathConstraint.Value = value; }
        }

        [ModelProperty("Selection", RetentionType.Persistent, SdkName = "selection")]
        public CustomWidgetSelectionType Selection
        {
            get { return _selection.Value; }
            set { _selection.Value = value; }
        }

        /// <summary>
        /// The variable (and path from it) an attribute or entity value is taken from; derived from
        /// the stored paths when the page is read, not stored itself.
        /// </summary>
        [CanBeNull]
        public TargetOfVariable SourceTarget { get; set; }

        public AttributeOfVariable AttributeTarget => SourceTarget as AttributeOfVariable;

        public EntityOfVariable EntityTarget => SourceTarget as EntityOfVariable;

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true)]
        public IList<Widget> Widgets => widgets;

        [ModelProperty("Objects", RetentionType.Owned, SdkName = "objects", Mergeable = true)]
        public IList<WidgetObject> Objects => objects;

        /// <summary>
        /// The object the value's property belongs to.
        /// </summary>
        public WidgetObject ContainingObject => Container?.Container;

        public CustomWidget GetContainingWidget() => this.FindContaining<CustomWidget>();

        /// <summary>
        /// Empties the value: no text, reference, expression, action, data source, widgets or
        /// objects. The texts it owns (translatable value, text template) stay.
        /// </summary>
        public void Reset()
        {
            PrimitiveValue = "";
            AttributePath = null;
            EntityPath = null;
            Expression = null;
            Action = null;
            DataSource = null;
            PageId = null;
            MicroflowId = null;
            NanoflowId = null;
            ImageId = null;
            Icon = null;
            XPathConstraint = "";
            Selection = default(CustomWidgetSelectionType);
            widgets.Clear();
            objects.Clear();
        }

        /// <summary>
        /// Gives the value the default its type declares: the default text of a primitive value
        /// and the default selection kind.
        /// </summary>
        public void SetToDefault()
        {
            if (Type == null)
                return;
            PrimitiveValue = Type.DefaultValue ?? "";
            if (Type.Type == WidgetValueTypeEnum.Selection)
                Selection = Type.GetDefaultSelectionType();
        }

        /// <summary>
        /// A hidden property may keep its value when that value sets nothing beyond the type's
        /// default: the default (or no) text, and no reference, expression, action, data source,
        /// widgets or objects.
        /// </summary>
        public bool IsValidHiddenValue()
        {
            var defaultText = Type?.DefaultValue ?? "";
            return (PrimitiveValue == "" || PrimitiveValue == defaultText)
                && AttributePath == null
                && EntityPath == null
                && Expression == null
                && (Action == null || Action is DoNothingClientAction)
                && DataSource == null
                && PageId == null
                && MicroflowId == null
                && NanoflowId == null
                && ImageId == null
                && Icon == null
                && string.IsNullOrEmpty(XPathConstraint)
                && !widgets.Any()
                && !objects.Any();
        }

        /// <summary>
        /// A value that holds widgets that are repeated per object of a data source (the content of
        /// a list or a column).
        /// </summary>
        public bool IsRepeatableContainer()
        {
            var type = Type;
            return type != null && type.Type == WidgetValueTypeEnum.Widgets && !string.IsNullOrEmpty(type.DataSourceProperty);
        }

        /// <summary>
        /// The caption of the property, prefixed by those of the object list properties it is in,
        /// e.g. "Columns / Caption".
        /// </summary>
        public LocalizableString GetFullCaption()
        {
            var captions = new List<string>();
            for (IDocumentObject element = this; element != null && !(element is CustomWidget); element = element.GetUntypedContainer())
            {
                if (element is WidgetProperty property && property.Type != null)
                    captions.Insert(0, property.Type.Caption);
            }
            return Localizations.NotI18n(string.Join(" / ", captions));
        }

        /// <summary>
        /// The data source of the property the value's type links to (its DataSourceProperty);
        /// null when it links to none.
        /// </summary>
        public DataSource ResolveLinkedDataSource()
        {
            var type = Type;
            if (type == null || string.IsNullOrEmpty(type.DataSourceProperty))
                return null;
            return ContainingObject?.ResolveProperty(type.DataSourceProperty)?.Value?.DataSource;
        }

        /// <summary>
        /// The entity the value's paths start from: that of the data source the value is linked to,
        /// else the enclosing entity of the widget.
        /// </summary>
        public IEntity GetSourceEntity()
        {
            var type = Type;
            if (type != null && !string.IsNullOrEmpty(type.DataSourceProperty))
            {
                var dataSource = ContainingObject?.ResolveProperty(type.DataSourceProperty)?.Value?.DataSource;
                if (dataSource != null)
                    return dataSource.Entity;
            }
            return GetContainingWidget()?.FindEnclosingEntity();
        }

        /// <summary>
        /// A value its type links to no data source takes its attribute from a variable in scope
        /// (SourceTarget); a linked one takes a path from the data source's entity (AttributePath).
        /// </summary>
        public bool UsesVariableAttributes() => ResolveLinkedDataSource() == null;

        MemberTreeConfig AttributeTreeConfig() => new MemberTreeConfig
        {
            IncludeAttributes = true,
            AllowedAttributeTypes = Type?.GetAllowedAttributeTypes()
        };

        /// <summary>
        /// The attributes of the allowed types of the entity the value's paths start from.
        /// </summary>
        public List<Controls.Tree.Node> GetDirectAttributeNodes()
        {
            var entity = GetSourceEntity();
            return entity == null ? new List<Controls.Tree.Node>() : new List<Controls.Tree.Node> { entity.GetMemberTree(AttributePath, AttributeTreeConfig()) };
        }

        /// <summary>
        /// Per object variable in scope, the attributes of its entity, each selected as that
        /// variable's attribute.
        /// </summary>
        public List<Controls.Tree.Node> GetVariableAttributeNodes()
        {
            var nodes = new List<Controls.Tree.Node>();
            foreach (var variable in PageVariable.GetAvailableFor(this))
            {
                var entity = variable.Type.EntityId?.Resolve(this);
                if (entity == null)
                    continue;
                var variableNode = new Controls.Tree.Node(variable, variable.ToString(), null, isHeader: true);
                variableNode.Add(ToVariableNode(variable, entity.GetMemberTree(AttributeTarget?.Path, AttributeTreeConfig())));
                nodes.Add(variableNode);
            }
            return nodes;
        }

        static Controls.Tree.INode ToVariableNode(PageVariable variable, Controls.Tree.INode node)
        {
            var element = node.Object is AttributePath path ? AttributeOfVariable.Create(variable, path) : node.Object;
            var copy = new Controls.Tree.Node(element, node.Label, node.Icon);
            copy.MakeLazy(() => node.GetChildren().Select(child => ToVariableNode(variable, child)).ToList(), () => node.HasChildren());
            return copy;
        }

        #region IWidgetContainer

        public void RemoveChild(IFormsElement child)
        {
            if (child is Widget widget)
                widgets.Remove(widget);
        }

        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            ElementUtil.ReplaceChild(this, widgets, child, replacements);
        }

        #endregion

        /// <summary>
        /// The path of this value's property in its widget: "prop" at top level, or "list/2/prop"
        /// when the object holding it sits at index 2 of the object list property "list".
        /// </summary>
        public string GetPropertyPath()
        {
            var propertyPath = Container.Type.Key;
            if (Container.Container.Container is WidgetValue parentValue)
            {
                propertyPath = $"{parentValue.Container.Type.Key}/{parentValue.Objects.IndexOf(Container.Container)}/{propertyPath}";
            }
            return propertyPath;
        }

        #region IDataSourceContainer

        public IEnumerable<Type> GetAllowedDataSources()
        {
            return new[] { typeof(CustomWidgetXPathSource), typeof(MicroflowSource), typeof(NanoflowSource), typeof(EntityWidgets.DataSources.AssociationSource) };
        }

        public bool DataSourceIsList => Type?.IsList ?? true;

        public bool UsesPartialObjects => false;

        public bool AllowForceFullObjects => false;

        public IDocumentObject GetVariableScope() => GetContainingWidget();

        #endregion

        public ActionConfig GetActionConfig(ClientAction clientAction)
        {
            return new ActionConfig(GetSourceEntity(), Type?.Container?.Caption ?? "Action");
        }
    }
}
