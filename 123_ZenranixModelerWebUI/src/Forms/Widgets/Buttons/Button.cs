using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons
{
    /// <summary>
    /// Base of the buttons on a page: a caption (a text template), a tooltip, an icon, a button
    /// style, and whether it shows as a button or a link.
    /// </summary>
    [ModelClass("Forms", "Button", SdkName = "Pages$Button")]
    public abstract class Button : ConditionallyVisibleWidget, IIconProvider, IHasTexts, IAttributePathContextProvider
    {
        private readonly UndoAware<ClientTemplate> _caption;
        private readonly UndoAware<Text> _tooltipText;
        private readonly UndoAware<Icon> _icon;
        private readonly UndoAware<ButtonStyle> _buttonStyle;
        private readonly UndoAware<RenderType> _renderType;
        private readonly UndoAware<ImageIdentifier> _oldImageId;
        private readonly UndoAware<StaticOrDynamicText> _oldCaption;
        private readonly UndoAware<Text> _oldCaptionText;

        protected Button(IWidgetContainer container) : this(container, "", "", false)
        {
        }

        /// <summary>
        /// With init, the caption starts with the given English and Dutch texts.
        /// </summary>
        protected Button(IWidgetContainer container, string englishCaption, string dutchCaption, bool init) : base(container)
        {
            _caption = new UndoAware<ClientTemplate>(this, null);
            _tooltipText = new UndoAware<Text>(this, null);
            _icon = new UndoAware<Icon>(this, null);
            _buttonStyle = new UndoAware<ButtonStyle>(this, ButtonStyle.Default);
            _renderType = new UndoAware<RenderType>(this, RenderType.Button);
            _oldImageId = new UndoAware<ImageIdentifier>(this, null);
            _oldCaption = new UndoAware<StaticOrDynamicText>(this, null);
            _oldCaptionText = new UndoAware<Text>(this, null);
            Caption = new ClientTemplate(this);
            if (init)
            {
                Caption.TemplateText.Set("en_US", englishCaption);
                Caption.TemplateText.Set("nl_NL", dutchCaption);
            }
            TooltipText = new Text(this);
        }

        /// <summary>
        /// The condition settings of models saved before conditional visibility settings; read
        /// once by the conversion that turns them into ConditionalVisibilitySettings.
        /// </summary>
        [ModelProperty("ConditionSettings", RetentionType.StoreInDatabase)]
        public ConditionSettings.OldConditionSettings OldConditionSettings { get; set; }

        [ModelProperty("CaptionTemplate", RetentionType.Owned, SdkName = "caption", IsPublic = true)]
        public ClientTemplate Caption
        {
            get { return _caption.Value; }
            set
            {
                _caption.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Tooltip", RetentionType.Owned, SdkName = "tooltip", IsPublic = true)]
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

        [ModelProperty("Icon", RetentionType.Owned, SdkName = "icon", Optional = true, IsPublic = true)]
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

        [ModelProperty("ButtonStyle", RetentionType.Persistent, SdkName = "buttonStyle", IsPublic = true)]
        public ButtonStyle ButtonStyle
        {
            get { return _buttonStyle.Value; }
            set { _buttonStyle.Value = value; }
        }

        [ModelProperty("RenderType", RetentionType.Persistent, SdkName = "renderType", IsPublic = true)]
        public RenderType RenderType
        {
            get { return _renderType.Value; }
            set { _renderType.Value = value; }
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

        /// <summary>
        /// The caption before captions were text templates; the conversion turns it into one.
        /// </summary>
        [ModelProperty("Caption", RetentionType.Owned, Optional = true)]
        public StaticOrDynamicText OldCaption
        {
            get { return _oldCaption.Value; }
            set
            {
                _oldCaption.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("CaptionText", RetentionType.Owned, Optional = true)]
        public Text OldCaptionText
        {
            get { return _oldCaptionText.Value; }
            set
            {
                _oldCaptionText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public override string GetNamePrefix() => "button";

        /// <summary>
        /// Whether the role of the check may use what the button calls; the problems go to info.
        /// </summary>
        public virtual bool CheckSecurity(ISecurityCheckInfo info)
        {
            return true;
        }

        public virtual void CollectTexts(TextOccurrences occurrences)
        {
            Caption?.CollectTexts(occurrences);
            if (TooltipText != null)
                occurrences.AddOccurrence(this, TooltipText);
        }

        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);
            writer.WritePropertyName("caption");
            context.WriteTranslatable(writer, languageCode => writer.WriteValue(Caption?.TemplateText?.Get(languageCode) ?? ""));
            writer.WriteProperty("renderType", RenderType == RenderType.Link ? "link" : "button");
        }

        /// <summary>
        /// The texts of a button (the old caption, a link button's address) can come from a string
        /// attribute of the object around the button, over references.
        /// </summary>
        /// <summary>
        /// Gives the caption its English and Dutch texts, as a new button gets them.
        /// </summary>
        protected void InitCaption(string englishCaption, string dutchCaption)
        {
            Caption.TemplateText.Set("en_US", englishCaption);
            Caption.TemplateText.Set("nl_NL", dutchCaption);
        }

        IEntity IAttributePathContextProvider.ContextEntity => this.FindEnclosingEntity();

        IAttributePathConfig IAttributePathContextProvider.AttributePathConfig =>
            new AttributePathConfigFromLegacy(new LegacyAttributePathConfig { PathType = PathAssociationType.Ref, AllowedTypes = new[] { typeof(StringAttributeType) } });
    }
}
