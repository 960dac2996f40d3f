using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// The look of an element: its CSS class, inline style, dynamic classes and the values it gives
    /// the design properties of the theme.
    /// </summary>
    [ModelClass("Forms", "Appearance", SdkName = "Pages$Appearance")]
    public sealed class Appearance : DocumentObject<IThemable>
    {
        private readonly UndoAware<string> _class;
        private readonly UndoAware<string> _style;
        private readonly UndoAware<MicroflowExpression> _dynamicClasses;
        private readonly UndoAwareList<DesignPropertyValue> designProperties;

        public Appearance(IThemable container) : base(container)
        {
            _class = new UndoAware<string>(this, "");
            _style = new UndoAware<string>(this, "");
            _dynamicClasses = new UndoAware<MicroflowExpression>(this, null);
            designProperties = new UndoAwareList<DesignPropertyValue>(this);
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

        /// <summary>
        /// The expression that gives the element's extra classes on the client (ClassValue writes it,
        /// the retrieval schema reads the attributes it uses); null when there is none.
        /// </summary>
        [ModelProperty("DynamicClasses", RetentionType.Persistent, SdkName = "dynamicClasses", Optional = true)]
        public MicroflowExpression DynamicClasses
        {
            get { return _dynamicClasses.Value; }
            set { _dynamicClasses.Value = value; }
        }

        [ModelProperty("DesignProperties", RetentionType.Owned, SdkName = "designProperties")]
        public IList<DesignPropertyValue> DesignProperties => designProperties;

        private static IThemeSettingsManager ThemeSettingsManager => DIContainer.ServiceLocator.ObsoleteResolve<IThemeSettingsManager>();

        /// <summary>
        /// The design properties of the theme that apply to the element this appearance belongs to.
        /// </summary>
        public IEnumerable<DesignPropertyDefinition> GetApplicableDesignProperties()
        {
            return ThemeSettingsManager.GetApplicableDesignProperties(Container);
        }

        /// <summary>
        /// The applicable design properties, those of modules that exclude theirs included (they
        /// are marked IsExcluded).
        /// </summary>
        public IEnumerable<DesignPropertyDefinition> GetApplicableAndExcludedDesignProperties()
        {
            return GetApplicableDesignProperties();
        }

        public DesignPropertyValue GetDesignPropertyValue(DesignPropertyDefinition property)
        {
            return designProperties.FirstOrDefault(v => v.Key == property.Name);
        }

        /// <summary>
        /// The chosen option of a dropdown property; empty when none is chosen.
        /// </summary>
        public string GetDropdownDesignProperty(DesignPropertyDefinition property)
        {
            return GetDesignPropertyValue(property)?.Option ?? "";
        }

        /// <summary>
        /// Whether a toggle property is on (a toggle is on when it has a value).
        /// </summary>
        public bool GetToggleDesignProperty(DesignPropertyDefinition property)
        {
            return GetDesignPropertyValue(property)?.Value is ToggleDesignPropertyValue;
        }

        public void SetOptionDesignPropertyValue(DesignPropertyDefinition property, string option)
        {
            RemoveDesignPropertyValue(property.Name);
            if (string.IsNullOrEmpty(option))
                return;
            var value = new DesignPropertyValue(this) { Key = property.Name };
            value.Value = new OptionDesignPropertyValue(value) { Option = option };
            designProperties.Add(value);
        }

        public void SetToggleDesignPropertyValue(DesignPropertyDefinition property, bool isOn)
        {
            RemoveDesignPropertyValue(property.Name);
            if (!isOn)
                return;
            var value = new DesignPropertyValue(this) { Key = property.Name };
            value.Value = new ToggleDesignPropertyValue(value);
            designProperties.Add(value);
        }

        public bool HasDesignProperty(DesignPropertyDefinition property)
        {
            return GetDesignPropertyValue(property) != null;
        }

        public void AddDesignProperty(DesignPropertyValue value)
        {
            designProperties.Add(value);
        }

        /// <summary>
        /// Sets a compound property (a toggle button group, spacing) to the given values; an empty
        /// list removes it. The values are read before the old value is removed, so the list may
        /// be the old value's own.
        /// </summary>
        public void SetCompoundDesignPropertyValue(DesignPropertyDefinition property, IList<DesignPropertyValue> values)
        {
            var properties = values.ToList();
            RemoveDesignPropertyValue(property.Name);
            if (properties.Count == 0)
                return;
            var value = new DesignPropertyValue(this) { Key = property.Name };
            var compound = new CompoundDesignPropertyValue(value);
            compound.SetProperties(properties);
            value.Value = compound;
            designProperties.Add(value);
        }

        public void RemoveDesignProperty(DesignPropertyValue value)
        {
            designProperties.Remove(value);
        }

        private void RemoveDesignPropertyValue(string key)
        {
            ListUtil.RemoveAll(designProperties, v => v.Key == key);
        }

        /// <summary>
        /// Copies the class, style, dynamic classes and design property values of another
        /// appearance; a design item map renames keys on the way (old key to new key). The values
        /// that do not fit a design property of this element are not copied and are returned as
        /// errors.
        /// </summary>
        public IEnumerable<IDesignPropertyError> TryCopyFrom(Appearance source, IReadOnlyDictionary<string, string> designItemMap)
        {
            Class = source.Class;
            Style = source.Style;
            DynamicClasses = source.DynamicClasses;

            var errors = new List<IDesignPropertyError>();
            var applicable = GetApplicableDesignProperties().ToList();
            foreach (var sourceValue in source.DesignProperties)
            {
                var key = designItemMap != null && designItemMap.TryGetValue(sourceValue.Key, out var mapped) ? mapped : sourceValue.Key;
                var error = DesignPropertiesCheck.CheckProperty(sourceValue, applicable, key);
                if (error.HasValue)
                {
                    errors.Add(error.Value);
                    continue;
                }
                RemoveDesignPropertyValue(key);
                var copy = Replicator.MakeCopy(sourceValue, this);
                copy.Key = key;
                designProperties.Add(copy);
            }
            return errors;
        }

        /// <summary>
        /// The class attribute of the element: its own class followed by the classes of the design
        /// property values it has (for the native or the web platform).
        /// </summary>
        public string GetResultingClassNames(bool includeDesignProperties)
        {
            var classes = new List<string>();
            if (!string.IsNullOrWhiteSpace(Class))
                classes.Add(Class.Trim());
            if (includeDesignProperties)
            {
                var applicable = GetApplicableDesignProperties().ToList();
                foreach (var value in designProperties)
                {
                    var definition = applicable.FirstOrDefault(p => p.Name == value.Key);
                    if (definition == null)
                        continue;
                    var className = definition.GetClassName(value);
                    if (!string.IsNullOrEmpty(className))
                        classes.Add(className);
                }
            }
            return string.Join(" ", classes);
        }
    }
}
