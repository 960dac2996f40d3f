using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    /// <summary>
    /// A pluggable widget placed on a page: a copy of its type as the package defined it when it was
    /// placed or last updated, and the values of its properties (Object).
    /// </summary>
    [ModelClass("CustomWidgets", "CustomWidget", SdkName = "CustomWidgets$CustomWidget")]
    public sealed class CustomWidget : ConditionallyEditableWidget
    {
        private readonly UndoAware<CustomWidgetType> _type;
        private readonly UndoAware<WidgetObject> _object;
        private readonly UndoAware<ClientTemplate> _labelTemplate;

        public CustomWidget(IWidgetContainer container) : base(container)
        {
            _type = new UndoAware<CustomWidgetType>(this, null);
            _object = new UndoAware<WidgetObject>(this, null);
            _labelTemplate = new UndoAware<ClientTemplate>(this, null);
        }

        [ModelProperty("Type", RetentionType.Owned, SdkName = "type")]
        public CustomWidgetType Type
        {
            get { return _type.Value; }
            set
            {
                _type.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Object", RetentionType.Owned, SdkName = "object")]
        public WidgetObject Object
        {
            get { return _object.Value; }
            set
            {
                _object.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The label of a widget whose type has the Label system property; null otherwise.
        /// </summary>
        [ModelProperty("LabelTemplate", RetentionType.Owned, SdkName = "labelTemplate", Optional = true)]
        public ClientTemplate LabelTemplate
        {
            get { return _labelTemplate.Value; }
            set
            {
                _labelTemplate.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public override bool HasTabIndex => HasSystemProperty(SystemPropertyEnum.TabIndex);

        public override bool CanBeEditable => HasSystemProperty(SystemPropertyEnum.Editability);

        public override string GetNamePrefix()
        {
            var widgetName = Type?.Name;
            if (string.IsNullOrEmpty(widgetName))
                return "customWidget";
            var prefix = new string(widgetName.Where(char.IsLetterOrDigit).ToArray());
            return prefix.Length == 0 ? "customWidget" : char.ToLowerInvariant(prefix[0]) + prefix.Substring(1);
        }

        /// <summary>
        /// Whether the widget's type declares the given system property (label, name, tab index,
        /// editability, visibility).
        /// </summary>
        public bool HasSystemProperty(SystemPropertyEnum systemProperty)
        {
            return Type?.ObjectType?.PropertyTypes.Any(p => p.ValueType?.Type == WidgetValueTypeEnum.System && p.Key == systemProperty.ToString()) ?? false;
        }

        /// <summary>
        /// The properties of the widget, those of the objects in its object lists included.
        /// </summary>
        public IEnumerable<WidgetProperty> GetAllWidgetProperties()
        {
            return GetAllStorageObjects<WidgetProperty>();
        }

        /// <summary>
        /// The type of the widget in the app's widget packages now; null when no package declares it.
        /// </summary>
        [CanBeNull]
        public CustomWidgetType FindDeclaredWidgetType()
        {
            return DIContainer.ServiceLocator.ObsoleteResolve<IWidgetPackageManager>().FindWidgetType(Type?.WidgetId);
        }

        /// <summary>
        /// Whether the widget's copy of its type is the same as the declared one.
        /// </summary>
        public bool IsWidgetTypeUpToDate(CustomWidgetType declaredWidgetType)
        {
            return declaredWidgetType != null && Type != null && Type.IsEqualTo(declaredWidgetType);
        }

        public bool IsWidgetUpToDate(CustomWidgetType declaredWidgetType) => IsWidgetTypeUpToDate(declaredWidgetType);

        /// <summary>
        /// Takes over the declared type, keeping the values of the properties that remain.
        /// </summary>
        public void UpdateDefinition(CustomWidgetType declaredWidgetType)
        {
            if (declaredWidgetType == null)
                return;
            WidgetInstantiator.UpdateWidget(this, declaredWidgetType);
        }

        /// <summary>
        /// Updates every widget of the project whose type differs from the declared one.
        /// </summary>
        public static void UpdateAllWidgets(IProject project)
        {
            foreach (var widget in project.GetAllStorageObjects<CustomWidget>().ToList())
            {
                var declaredWidgetType = widget.FindDeclaredWidgetType();
                if (declaredWidgetType != null && !widget.IsWidgetTypeUpToDate(declaredWidgetType))
                    widget.UpdateDefinition(declaredWidgetType);
            }
        }

        /// <summary>
        /// Whether a property that neither editor shows holds more than the type's default (its
        /// value is then to be cleared), or, of the nullable properties given, a hidden one holds
        /// no value at all (its hidden default is then to be set).
        /// </summary>
        public bool HasInvalidPropertyValues(Option<CustomWidgetPropertyVisibility> visibleProperties, System.Func<IEnumerable<WidgetProperty>> nullableProperties = null)
        {
            if (GetAllWidgetProperties().Any(p => p.Value != null && p.IsHiddenProperty(visibleProperties) && !p.Value.IsValidHiddenValue()))
                return true;
            return nullableProperties != null && nullableProperties().Any(p =>
                p.Value != null && p.IsHiddenProperty(visibleProperties)
                && string.IsNullOrEmpty(p.Value.PrimitiveValue) && p.Value.Icon == null && p.Value.ImageId == null);
        }

        /// <summary>
        /// The widget has a label while its type declares the Label system property and an editor
        /// shows it: a widget that gets one starts with the type's name (in languageCode) as its
        /// label, a widget that loses it drops its label.
        /// </summary>
        public void UpdateLabels(Option<CustomWidgetPropertyVisibility> visibleProperties, string languageCode)
        {
            var labelProperty = Object?.ResolveProperty(SystemPropertyEnum.Label.ToString());
            var hasLabel = HasSystemProperty(SystemPropertyEnum.Label) && (labelProperty == null || !labelProperty.IsHiddenProperty(visibleProperties));
            if (!hasLabel)
            {
                LabelTemplate = null;
            }
            else if (LabelTemplate == null)
            {
                var labelTemplate = new ClientTemplate(this);
                labelTemplate.TemplateText.Set(languageCode, Type?.Name ?? "");
                LabelTemplate = labelTemplate;
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            if (Type == null || Object == null)
            {
                problems.LegacyAddError("The widget definition of '{0}' is missing.", Name).At(this);
                return;
            }
            var declaredWidgetType = FindDeclaredWidgetType();
            if (declaredWidgetType == null)
                problems.LegacyAddError("The widget '{0}' ({1}) is not available in the app's widgets.", Type.Name, Type.WidgetId).At(this);
            else if (!IsWidgetTypeUpToDate(declaredWidgetType))
                problems.LegacyAddError("The definition of widget '{0}' has changed. Update this widget to its latest definition.", Type.Name).At(this);
            else
                // The problems the widget's configuration script reports (its check function).
                DIContainer.ServiceLocator.ObsoleteResolve<IWidgetJsExtensionManager>().Check(this, problems);
        }

        public override string GetHelpPageName() => "pluggable-widgets";
    }
}
