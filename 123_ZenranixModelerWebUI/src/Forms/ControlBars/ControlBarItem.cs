using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars
{
    /// <summary>
    /// An item of the control bar of a data view or grid: it has a name, a CSS class and style,
    /// design properties, and can be hidden by a condition or for user roles.
    /// </summary>
    [ModelClass("Forms", "ControlBarItem", SdkName = "Pages$ControlBarItem")]
    public abstract class ControlBarItem : FormsElement<IControlBar>, INamedElement, IThemable, IConditionallyVisible, IPageVariableScope
    {
        private readonly UndoAware<string> _name;
        private readonly UndoAware<string> _class;
        private readonly UndoAware<string> _style;
        private readonly UndoAware<Appearance> _appearance;
        private readonly UndoAware<ConditionalVisibilitySettings> _conditionalVisibilitySettings;

        protected ControlBarItem(IControlBar container) : base(container)
        {
            _name = new UndoAware<string>(this, "");
            _class = new UndoAware<string>(this, "");
            _style = new UndoAware<string>(this, "");
            _appearance = new UndoAware<Appearance>(this, null);
            _conditionalVisibilitySettings = new UndoAware<ConditionalVisibilitySettings>(this, null);
            Appearance = new Appearance(this);
        }

        [ModelProperty("Name", RetentionType.Model, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("Class", RetentionType.Persistent, SdkName = "class")]
        public string Class
        {
            get { return _class.Value; }
            set { _class.Value = value; }
        }

        [ModelProperty("Style", RetentionType.Persistent, SdkName = "style")]
        public string Style
        {
            get { return _style.Value; }
            set { _style.Value = value; }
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

        [ModelProperty("ConditionalVisibilitySettings", RetentionType.Owned, SdkName = "conditionalVisibilitySettings", Optional = true)]
        public ConditionalVisibilitySettings ConditionalVisibilitySettings
        {
            get { return _conditionalVisibilitySettings.Value; }
            set
            {
                _conditionalVisibilitySettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public virtual bool HasRolesRestrictions => ConditionalVisibilitySettings != null && !ConditionalVisibilitySettings.IgnoreSecurity && ConditionalVisibilitySettings.ModuleRoleIds.Any();

        public virtual IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            return ConditionalVisibilitySettings?.GetAllowedRoles() ?? Enumerable.Empty<UserRoleIdentifier>();
        }

        public virtual bool NeedsNamedUser => HasRolesRestrictions;

        public virtual Option<MicroflowExpression> AdditionalVisibilityConstraint => Option.None;

        public virtual string GetNamePrefix() => "controlBarItem";

        public virtual IDocumentObject GetVariableScope() => Container;

        /// <summary>
        /// The entity a visibility condition of this item is about; the buttons of a bar that
        /// stands in an entity widget (a data view's) give that widget's entity.
        /// </summary>
        public virtual IEntity FindConditionEntity() => null;

        /// <summary>
        /// Whether the role of the check may use the item; the items that call a microflow also
        /// check its allowed roles.
        /// </summary>
        public virtual bool CheckSecurity(ISecurityCheckInfo info) => true;

        public virtual void Check(IProblems problems)
        {
            ConditionalVisibilitySettings?.Check(problems);
        }
    }

    /// <summary>
    /// A button of a control bar: a caption, a tooltip, an icon and a button style.
    /// </summary>
    [ModelClass("Forms", "ControlBarButton", SdkName = "Pages$ControlBarButton")]
    public abstract class ControlBarButton : ControlBarItem, IIconProvider, IHasTexts
    {
        private readonly UndoAware<Text> _caption;
        private readonly UndoAware<Text> _tooltipText;
        private readonly UndoAware<Icon> _icon;
        private readonly UndoAware<ImageIdentifier> _oldImageId;
        private readonly UndoAware<ButtonStyle> _buttonStyle;

        /// <summary>
        /// The condition settings of models saved before conditional visibility settings; read
        /// once by the conversion that turns them into ConditionalVisibilitySettings.
        /// </summary>
        [ModelProperty("ConditionSettings", RetentionType.StoreInDatabase)]
        public OldConditionSettings OldConditionSettings { get; set; }

        protected ControlBarButton(IControlBar container) : this(container, "", "", false)
        {
        }

        /// <summary>
        /// With init, the caption starts with the given English and Dutch texts.
        /// </summary>
        protected ControlBarButton(IControlBar container, string englishCaption, string dutchCaption, bool init) : base(container)
        {
            _caption = new UndoAware<Text>(this, null);
            _tooltipText = new UndoAware<Text>(this, null);
            _icon = new UndoAware<Icon>(this, null);
            _oldImageId = new UndoAware<ImageIdentifier>(this, null);
            _buttonStyle = new UndoAware<ButtonStyle>(this, ButtonStyle.Default);
            Caption = new Text(this);
            if (init)
            {
                Caption.Set("en_US", englishCaption);
                Caption.Set("nl_NL", dutchCaption);
            }
            TooltipText = new Text(this);
        }

        [ModelProperty("Caption", RetentionType.Owned, SdkName = "caption", IsPublic = true)]
        public Text Caption
        {
            get { return _caption.Value; }
            set
            {
                _caption.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Tooltip", RetentionType.Owned, SdkName = "tooltip")]
        public Text TooltipText
        {
            get { return _tooltipText.Value; }
            set
            {
                _tooltipText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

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

        /// <summary>
        /// The image of the button before buttons had icons; the conversion turns it into an icon.
        /// </summary>
        [ModelProperty("Image", RetentionType.Model, Optional = true)]
        public ImageIdentifier OldImageId
        {
            get { return _oldImageId.Value; }
            set { _oldImageId.Value = value; }
        }

        [ModelProperty("ButtonStyle", RetentionType.Persistent, SdkName = "buttonStyle")]
        public ButtonStyle ButtonStyle
        {
            get { return _buttonStyle.Value; }
            set { _buttonStyle.Value = value; }
        }

        public override string GetNamePrefix() => "controlBarButton";

        public virtual void CollectTexts(TextOccurrences occurrences)
        {
            occurrences.AddOccurrence(this, Caption);
            occurrences.AddOccurrence(this, TooltipText);
        }
    }
}
