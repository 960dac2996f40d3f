/*
 * Extension methods that turn widget model data into JsParameter trees for script functions to
 * receive as arguments. A widget object becomes a dictionary keyed by property key, with each
 * value converted by its declared value type. Attribute properties get an extra "$$metadata"
 * entry, and nested objects, data sources, actions, icons and child widget lists each have their
 * own converter. A second family converts a custom widget properties view into nested arrays and
 * dictionaries of groups, properties and objects, recursing back into itself for object
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Types = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;

namespace Zenranix.Modeler.WebUI.JSEngine.Values
{
    public static class WidgetJsValues
    {
        public static JsParameter ToJsParameter(this WidgetObject widgetObject)
        {
            // Keys must be unique: a property key that repeats, or that clashes with another key's
            // "$$metadata" name, makes ToDictionary throw.
            return new DictionaryParameter(widgetObject.Properties
                .SelectMany(p =>
                {
                    var parameters = new List<(string, JsParameter)>()
                    {
                        (p.Type.Key, ToJsParameter(p.Value))
                    };

                    // An attribute property with key "value" yields both a "value" entry and a
                    // "value$$metadata" entry.
                    if (NeedsMetaParameter(p.Value, out var metaParameter))
                    {
                        parameters.Add(($"{p.Type.Key}$$metadata", metaParameter));
                    }

                    return parameters;
                })
                .ToDictionary(p => p.Item1, p => p.Item2));
        }
        
        private static JsParameter ToJsParameter(WidgetValue value)
        {
            // References such as attribute paths, entity paths, page ids and flow ids become
            // strings, with an empty string when the reference is null.
            switch (value.Type.Type)
            {
                case Types.WidgetValueTypeEnum.Action:
                    return ToJsParameter(value.Action);
                case Types.WidgetValueTypeEnum.Attribute:
                    return PrimitiveParameter.String(value.AttributePath?.GetClientPath(null) ?? "");
                case Types.WidgetValueTypeEnum.Boolean:
                    // Only the exact text "true" gives true; "True", "" or null give false.
                    return PrimitiveParameter.Boolean(value.PrimitiveValue == "true");
                case Types.WidgetValueTypeEnum.DataSource:
                    return ToJsParameter(value.DataSource);
                case Types.WidgetValueTypeEnum.Entity:
                    return PrimitiveParameter.String(value.EntityPath?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.Expression:
                    return PrimitiveParameter.String(value.Expression?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.ObjectList:
                    return PrimitiveParameter.String(value.EntityPath?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.EntityConstraint:
                    return PrimitiveParameter.String(value.XPathConstraint?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.Enumeration:
                    return PrimitiveParameter.String(value.PrimitiveValue);
                case Types.WidgetValueTypeEnum.Form:
                    return PrimitiveParameter.String(value.PageId?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.Icon:
                    return ToJsParameter(value.Icon);
                case Types.WidgetValueTypeEnum.Image:
                    return PrimitiveParameter.String(value.ImageId?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.Integer:
                    // An empty or null integer becomes JS null; otherwise Convert.ToInt64 parses
                    // it, throwing on non-numeric text or on values beyond the range of long.
                    if (string.IsNullOrEmpty(value.PrimitiveValue))
                        return PrimitiveParameter.Null;
                    return PrimitiveParameter.Long(Convert.ToInt64(value.PrimitiveValue));
                case Types.WidgetValueTypeEnum.Decimal:
                    if (string.IsNullOrEmpty(value.PrimitiveValue))
                        return PrimitiveParameter.Null;
                    // Invariant culture makes "1.5" parse as 1.5 whatever the current locale.
                    return PrimitiveParameter.Double(Convert.ToDouble(value.PrimitiveValue, CultureInfo.InvariantCulture));
                case Types.WidgetValueTypeEnum.Microflow:
                    return PrimitiveParameter.String(value.MicroflowId?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.Nanoflow:
                    return PrimitiveParameter.String(value.NanoflowId?.ToString() ?? "");
                case Types.WidgetValueTypeEnum.Object:
                    // Each nested object is converted with the WidgetObject overload, giving an
                    // array of property dictionaries.
                    return new ArrayLikeParameter(value.Objects.Select(ToJsParameter));
                case Types.WidgetValueTypeEnum.Selection:
                    return PrimitiveParameter.String(value.PrimitiveValue);
                case Types.WidgetValueTypeEnum.String:
                    return PrimitiveParameter.String(value.TranslatableValue?.CurrentText ?? "");
                case Types.WidgetValueTypeEnum.TextTemplate:
                    return PrimitiveParameter.String(value.TextTemplate?.Template ?? "");
                case Types.WidgetValueTypeEnum.Widgets:
                    // The property path is passed so the child-widget placeholder can carry it as
                    // metadata.
                    return ToJsParameter(value.Widgets, value.GetPropertyPath());
                default:
                    // Raised for any value type not listed above.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
        
        private static JsParameter ToJsParameter(DataSource dataSource)
        {
            // A missing data source is reported with the literal type "null"; otherwise the type
            // is the SdkName from the ModelClassAttribute on the data source's runtime class.
            var type = dataSource == null
                ? "null"
                : ((ModelClassAttribute)dataSource.GetType().GetCustomAttribute(typeof(ModelClassAttribute))).SdkName;

            var metaParameter = new DictionaryParameter();
            metaParameter["type"] = PrimitiveParameter.String(type);

            var meta = new Dictionary<string, JsParameter>();
            // True only when the data source has an entity whose capabilities report it countable;
            // a null data source or entity gives false.
            meta["receivesTotalCount"] = PrimitiveParameter.Boolean(dataSource?.Entity?.Capabilities.IsCountable == true);
            
            return metaParameter.AddMetaData(meta);
        }

        private static JsParameter ToJsParameter(ClientAction action)
        {
            // Only a do-nothing action maps to null; every other action becomes an empty
            // dictionary, so scripts can test whether an action is set but see none of its
            // details.
            if (action is DoNothingClientAction)
                return PrimitiveParameter.Null;

            return new DictionaryParameter();
        }

        private static JsParameter ToJsParameter(Icon icon)
        {
            // Type patterns never match null, so a null icon also falls through to the default and
            // becomes JS null.
            switch (icon)
            {
                case GlyphIcon glyphIcon:
                    return new DictionaryParameter
                    {
                        ["type"] = PrimitiveParameter.String("glyph"),
                        ["iconClass"] = PrimitiveParameter.String(glyphIcon.GetIconClass())
                    };
                case ImageIcon imageIcon:
                    return new DictionaryParameter
                    {
                        ["type"] = PrimitiveParameter.String("image"),
                        ["imageUrl"] = PrimitiveParameter.String(imageIcon.ImageId.ToString())
                    };
                default:
                    return PrimitiveParameter.Null;
            }
        }
        
        private static JsParameter ToJsParameter(IList<Widget> widgets, string propertyPath)
        {
            // Only the number of child widgets is exposed, with the property path added through
            // AddMetaData.
            return new DictionaryParameter
            {
                ["widgetCount"] = PrimitiveParameter.Long(widgets.Count),
                // Rendering of widgets is not possible during design time, so a function is not able to provide anything.
                ["renderer"] = PrimitiveParameter.Undefined
            }
            .AddMetaData("propertyPath", PrimitiveParameter.String(propertyPath));
        }
        
        private static bool NeedsMetaParameter(WidgetValue value, out JsParameter metaParameter)
        {
            metaParameter = null;
            // Only attribute values get metadata; for every other type the method returns false
            // and leaves metaParameter null.
            if (value.Type.Type == Types.WidgetValueTypeEnum.Attribute)
            {
                // Null when the attribute path is missing or the id does not resolve; then canSort
                // and canFilter become false and attributeType becomes "".
                var attribute = value.AttributePath?.AttributeId
                    .Resolve(value);

                // attributeType holds the CLR class name of the attribute's type object, and the
                // two flags come from the Successful state of the sortable and filterable
                // capabilities.
                metaParameter = new DictionaryParameter
                {
                    ["canSort"] = PrimitiveParameter.Boolean(attribute?.Capabilities.IsSortable.Successful ?? false),
                    ["canFilter"] = PrimitiveParameter.Boolean(attribute?.Capabilities.IsFilterable.Successful ?? false),
                    ["attributeType"] = PrimitiveParameter.String(attribute?.Type.GetType().Name ?? "")
                };
                return true;
            }

            return false;
        }

        /// <summary>
        /// The properties view in the shape the scripts return it (and ToPropertyGroupViews reads
        /// back): an array of groups with their caption, properties and subgroups; each property with
        /// its caption, description, key, objects and object headers.
        /// </summary>
        public static JsParameter ToJsParameter(this CustomWidgetPropertiesView properties)
        {
            // Group order is kept, giving a JS array with one dictionary per group.
            return new ArrayLikeParameter(properties.PropertyGroups.Select(ToJsParameter));
        }

        private static JsParameter ToJsParameter(CustomWidgetPropertyGroupView propertyGroup)
        {
            // Subgroups recurse through this same overload, so nesting of any depth is kept.
            return new DictionaryParameter
            {
                ["caption"] = PrimitiveParameter.String(propertyGroup.Caption),
                ["properties"] = new ArrayLikeParameter(propertyGroup.Properties.Select(ToJsParameter)),
                ["propertyGroups"] = new ArrayLikeParameter(propertyGroup.PropertyGroups.Select(ToJsParameter))
            };
        }

        private static JsParameter ToJsParameter(CustomWidgetPropertyView propertyView)
        {
            // Object properties recurse through the object converter, which calls back into the
            // properties-view extension, so nested object lists take the same shape at each level.
            return new DictionaryParameter
            {
                ["caption"] = PrimitiveParameter.String(propertyView.Caption),
                ["description"] = PrimitiveParameter.String(propertyView.Description),
                ["key"] = PrimitiveParameter.String(propertyView.Key),
                ["objects"] = new ArrayLikeParameter(propertyView.ObjectProperties.Select(ToJsParameter)),
                ["objectHeaders"] = new ArrayLikeParameter(propertyView.ObjectCaptions.Select(PrimitiveParameter.String))
            };
        }

        private static JsParameter ToJsParameter(CustomWidgetObjectPropertiesView objectPropertiesView)
        {
            // Null captions become an empty array; Properties goes through the public
            // properties-view extension to continue the recursion.
            return new DictionaryParameter
            {
                ["captions"] = new ArrayLikeParameter((objectPropertiesView.Captions ?? new List<string>()).Select(PrimitiveParameter.String)),
                ["properties"] = objectPropertiesView.Properties.ToJsParameter()
            };
        }
    }
}
