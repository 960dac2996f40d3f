using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    /// <summary>
    /// The values of an object of a pluggable widget: the widget's own properties, or one item of
    /// an object list property (a column of a data grid). Its type is found by TypePointer (the id
    /// of the WidgetObjectType in the widget's own copy of its type).
    /// </summary>
    [ModelClass("CustomWidgets", "WidgetObject", SdkName = "CustomWidgets$WidgetObject")]
    public sealed class WidgetObject : DocumentObject<IDocumentObject>
    {
        private readonly UndoAware<Guid> _typePointer;
        private readonly UndoAwareList<WidgetProperty> properties;

        public WidgetObject(IDocumentObject container, WidgetObjectType type) : base(container)
        {
            _typePointer = new UndoAware<Guid>(this, type?.ID ?? Guid.Empty);
            properties = new UndoAwareList<WidgetProperty>(this);
        }

        [UsedImplicitly]
        private WidgetObject(IDocumentObject container) : this(container, null)
        {
        }

        [ModelProperty("Type", RetentionType.Persistent, SdkName = "type")]
        public Guid TypePointer
        {
            get { return _typePointer.Value; }
            set { _typePointer.Value = value; }
        }

        /// <summary>
        /// The type of the object in the containing widget's copy of its type; null when it is not
        /// there.
        /// </summary>
        public WidgetObjectType Type => CustomWidgetTypeUtil.FindType<WidgetObjectType>(this, TypePointer);

        [ModelProperty("Properties", RetentionType.Owned, SdkName = "properties")]
        public IList<WidgetProperty> Properties => properties;

        /// <summary>
        /// The property with the given key; null when the object has none.
        /// </summary>
        [CanBeNull]
        public WidgetProperty ResolveProperty(string key)
        {
            return properties.FirstOrDefault(property => property.Type?.Key == key);
        }

        public void AddProperty(WidgetProperty property)
        {
            properties.Add(property);
            property.Container = this;
        }

        public void RemoveProperty(WidgetProperty property)
        {
            properties.Remove(property);
        }

        public CustomWidget GetContainingWidget() => this.FindContaining<CustomWidget>();
    }

    /// <summary>
    /// One property of a widget object: its type (by TypePointer) and its value.
    /// </summary>
    [ModelClass("CustomWidgets", "WidgetProperty", SdkName = "CustomWidgets$WidgetProperty")]
    public sealed class WidgetProperty : DocumentObject<WidgetObject>
    {
        private readonly UndoAware<Guid> _typePointer;
        private readonly UndoAware<WidgetValue> _value;

        public WidgetProperty(WidgetObject container, WidgetPropertyType type) : base(container)
        {
            _typePointer = new UndoAware<Guid>(this, type?.ID ?? Guid.Empty);
            _value = new UndoAware<WidgetValue>(this, null);
        }

        [UsedImplicitly]
        private WidgetProperty(WidgetObject container) : this(container, null)
        {
        }

        [ModelProperty("Type", RetentionType.Persistent, SdkName = "type")]
        public Guid TypePointer
        {
            get { return _typePointer.Value; }
            set { _typePointer.Value = value; }
        }

        public WidgetPropertyType Type => CustomWidgetTypeUtil.FindType<WidgetPropertyType>(this, TypePointer);

        [ModelProperty("Value", RetentionType.Owned, SdkName = "value")]
        public WidgetValue Value
        {
            get { return _value.Value; }
            set
            {
                _value.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public CustomWidget GetContainingWidget() => this.FindContaining<CustomWidget>();

        /// <summary>
        /// The caption of the property, prefixed by those of the object list properties it is in,
        /// e.g. "Columns / Caption".
        /// </summary>
        public string GetFullCaption()
        {
            var captions = new List<string>();
            for (IDocumentObject element = this; element != null && !(element is CustomWidget); element = element.GetUntypedContainer())
            {
                if (element is WidgetProperty property && property.Type != null)
                    captions.Insert(0, property.Type.Caption);
            }
            return string.Join(" / ", captions);
        }

        /// <summary>
        /// A property is hidden when the widget's visible properties leave it out.
        /// </summary>
        public bool IsHiddenProperty(IEnumerable<string> visibleProperties)
        {
            return Type != null && !visibleProperties.Contains(Type.Key);
        }

        /// <summary>
        /// A property is hidden when neither editor shows it; without visibility information
        /// (no visibility script, or an outdated widget) nothing counts as hidden.
        /// </summary>
        public bool IsHiddenProperty(Option<CustomWidgetPropertyVisibility> visibleProperties)
        {
            return visibleProperties.HasValue
                && IsHiddenProperty(visibleProperties.Value.VisiblePropertyKeys(GetContainingWidget()?.Object, Container));
        }
    }

    /// <summary>
    /// Finds the type element a widget object, property or value points at by id, in the copy of
    /// its type the containing widget keeps.
    /// </summary>
    internal static class CustomWidgetTypeUtil
    {
        public static T FindType<T>(IDocumentObject element, Guid typePointer) where T : class, IStorageObject
        {
            if (typePointer == Guid.Empty)
                return null;
            var widget = element.FindContaining<CustomWidget>();
            return widget?.Type == null ? null : widget.Type.GetAllStorageObjects<T>().FirstOrDefault(type => type.ID == typePointer);
        }
    }
}
