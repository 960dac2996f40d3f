/*
 * Builds a custom widget type in the model from an already parsed widget XML definition. Create
 * copies the widget-level fields and then builds an object type by walking the property groups and
 * properties recursively. Each group nests its caption into a "::" separated path that becomes the
 * category of the properties inside it. Custom properties get a full value type, with nested
 * object types built by the same recursion; system properties get a placeholder value type. Every
 * model object comes from the single IModel held by the instance, and enum-valued strings are
 * parsed case-insensitively.
 */
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Client;
using Zenranix.ModelSDK.CustomWidgets;
using Zenranix.ModelSDK.Structures;
using Zenranix.Shared.CustomWidgets.Xml;
using System;

namespace Zenranix.Shared.CustomWidgets.Instantiation
{
    public class CustomWidgetTypeCreator
    {
        /// <summary>
        /// Factory for every element created; the resulting objects belong to this model.
        /// </summary>
        private readonly IModel model;

        public CustomWidgetTypeCreator(IModel model)
        {
            this.model = model;
        }

        public ICustomWidgetType Create(WidgetXml widgetXml)
        {
            var res = model.Create<ICustomWidgetType>();
            res.WidgetId = widgetXml.Id;
            res.SupportedPlatform = widgetXml.SupportedPlatform;
            // Native widgets are always marked offline capable, whatever the XML says; for other
            // platforms the XML flag decides.
            res.OfflineCapable = widgetXml.SupportedPlatform == SupportedPlatform.Native ||
                                 widgetXml.OfflineCapable;
            res.NeedsEntityContext = widgetXml.NeedsEntityContext;
            res.PluginWidget = widgetXml.PluginWidget;
            res.Name = widgetXml.Name;
            res.Description = widgetXml.Description ?? "";
            // Categories are trimmed, and a missing one becomes an empty string rather than null.
            res.StudioProCategory = widgetXml.StudioProCategory?.Trim() ?? "";
            res.StudioCategory = widgetXml.StudioCategory?.Trim() ?? "";
            res.HelpUrl = widgetXml.HelpUrl ?? "";
            res.ObjectType = CreateWidgetObjectType(widgetXml.Properties);
            return res;
        }

        private IWidgetObjectType CreateWidgetObjectType(PropertiesXml propertiesXml)
        {
            var res = model.Create<IWidgetObjectType>();
            // Top-level properties start with no group path, so properties outside any group keep
            // their own category attribute.
            AddProperties(res, propertiesXml, null);
            return res;
        }

        private void AddProperties(IWidgetObjectType widgetObjectType, PropertyContainerXml propertyContainerXml, string? groupPath)
        {
            // Groups are handled before loose properties, so grouped properties are added to
            // PropertyTypes first, in document order. A null list is skipped.
            propertyContainerXml.PropertyGroups?.ForEach(p => AddPropertyGroup(widgetObjectType, p, groupPath));
            propertyContainerXml.Properties?.ForEach(p => AddProperty(widgetObjectType, p, groupPath));
        }

        private void AddPropertyGroup(IWidgetObjectType widgetObjectType, PropertyGroupXml propertyGroupXml, string? parentGroupPath)
        {
            var caption = propertyGroupXml.Caption;
            // Builds the nested path, e.g. parent "General" and caption "Data" give
            // "General::Data"; a top-level group uses its caption alone.
            var groupPath = parentGroupPath != null ? parentGroupPath + "::" + caption : caption;
            // Recurses, so groups inside groups extend the path one level per nesting.
            AddProperties(widgetObjectType, propertyGroupXml, groupPath);
        }

        private void AddProperty(IWidgetObjectType widgetObjectType, PropertyXml propertyXml, string? groupPath)
        {
            // Property XML of any other runtime type matches no case and adds nothing.
            switch (propertyXml)
            {
                case CustomPropertyXml customPropertyXml:
                    widgetObjectType.PropertyTypes.Add(CreateWidgetPropertyType(customPropertyXml, groupPath));
                    break;
                case SystemPropertyXml systemPropertyXml:
                    widgetObjectType.PropertyTypes.Add(CreateSystemPropertyType(systemPropertyXml, groupPath));
                    break;
            }
        }

        private IWidgetPropertyType CreateWidgetPropertyType(CustomPropertyXml propertyXml, string? groupPath)
        {
            var res = model.Create<IWidgetPropertyType>();
            res.Key = propertyXml.Key;
            // Outside a group, this falls back to the category attribute, which may itself be
            // null.
            res.Category = groupPath ?? propertyXml.Category; // Property groups are preferred over the deprecated category attribute
            res.Caption = propertyXml.Caption;
            res.Description = propertyXml.Description;
            res.IsDefault = propertyXml.IsDefault;
            res.ValueType = CreateWidgetValueType(propertyXml);
            return res;
        }

        private IWidgetValueType CreateWidgetValueType(CustomPropertyXml propertyXml)
        {
            var res = model.Create<IWidgetValueType>();
            // Throws if the type name matches no WidgetValueTypeEnum member, which stops the whole
            // Create call.
            res.Type = ParseEnum<WidgetValueTypeEnum>(propertyXml.Type, "property type");
            res.IsList = propertyXml.IsList;
            res.IsLinked = propertyXml.IsLinked;
            res.IsMetaData = propertyXml.IsMetaData;
            res.ParameterIsList = propertyXml.ParameterIsList;
            res.Multiline = propertyXml.Multiline;
            // Optional string references default to empty strings rather than null.
            res.DefaultValue = propertyXml.DefaultValue ?? "";
            res.Required = propertyXml.Required;
            res.AllowNonPersistableEntities = propertyXml.AllowNonPersistableEntities;
            res.OnChangeProperty = propertyXml.OnChange ?? "";
            res.DataSourceProperty = propertyXml.DataSource ?? "";
            res.EntityProperty = propertyXml.EntityProperty ?? "";
            res.SelectableObjectsProperty = propertyXml.SelectableObjects ?? "";
            res.SetLabel = propertyXml.SetLabel;
            // Optional enum settings are parsed only when present, so absent ones keep whatever
            // default the model object has.
            if (propertyXml.IsPath != null)
                res.IsPath = ParseEnum<IsPath>(propertyXml.IsPath, "isPath");
            if (propertyXml.PathType != null)
                res.PathType = ParseEnum<PathType>(propertyXml.PathType, "path type");
            // Each named attribute, association or selection type is parsed and appended in order;
            // one unknown name aborts the build.
            if (propertyXml.AttributeTypes != null)
                foreach (var attributeTypeXml in propertyXml.AttributeTypes.AttributeTypes)
                    res.AttributeTypes.Add(ParseEnum<CustomWidgetAttributeType>(attributeTypeXml.Name, "attribute type"));
            if (propertyXml.AssociationTypes != null)
                foreach (var associationTypeXml in propertyXml.AssociationTypes.AssociationTypes)
                    res.AssociationTypes.Add(ParseEnum<CustomWidgetAssociationType>(associationTypeXml.Name, "association type"));
            if (propertyXml.SelectionTypes != null)
                foreach (var selectionTypeXml in propertyXml.SelectionTypes.SelectionTypes)
                    res.SelectionTypes.Add(ParseEnum<CustomWidgetSelectionType>(selectionTypeXml.Name, "selection type"));
            if (propertyXml.EnumerationValues != null)
                foreach (var enumerationValueXml in propertyXml.EnumerationValues.EnumerationValues)
                {
                    var wev = model.Create<IWidgetEnumerationValue>();
                    wev.Key = enumerationValueXml.Key;
                    wev.Caption = enumerationValueXml.Caption;
                    res.EnumerationValues.Add(wev);
                }
            // Action variable types share the same enum as return types.
            if (propertyXml.ActionVariables != null)
                foreach (var actionVariableXml in propertyXml.ActionVariables.ActionVariables)
                {
                    var avar = model.Create<IWidgetActionVariable>();
                    avar.Key = actionVariableXml.Key;
                    avar.Type = ParseEnum<WidgetReturnTypeEnum>(actionVariableXml.Type, "variable type");
                    avar.Caption = actionVariableXml.Caption;
                    res.ActionVariables.Add(avar);
                }
            if (propertyXml.Properties != null)
            {
                // Object-typed properties recurse into a fresh object type whose group paths start
                // again from the top, independent of the outer group.
                res.ObjectType = CreateWidgetObjectType(propertyXml.Properties);
            }
            if (propertyXml.ReturnType != null)
            {
                var returnType = model.Create<IWidgetReturnType>();
                // A return type element without a type attribute still produces a return type with
                // its type left unset.
                if (propertyXml.ReturnType.Type != null)
                    returnType.Type = ParseEnum<WidgetReturnTypeEnum>(propertyXml.ReturnType.Type, "return type");
                returnType.IsList = propertyXml.ReturnType.IsList;
                returnType.EntityProperty = propertyXml.ReturnType.EntityProperty ?? "";
                returnType.AssignableTo = propertyXml.ReturnType.AssignableTo ?? "";
                res.ReturnType = returnType;
            }
            if (propertyXml.Translations != null)
                foreach (var translationXml in propertyXml.Translations.Translations)
                {
                    var translation = model.Create<IWidgetTranslation>();
                    translation.LanguageCode = translationXml.Lang;
                    // A translation with no text becomes an empty string.
                    translation.Text = translationXml.Content ?? "";
                    res.Translations.Add(translation);
                }
            if (propertyXml.DefaultType != null)
            {
                res.DefaultType = ParseEnum<DefaultTypeEnum>(propertyXml.DefaultType, "default action type");
            }
            return res;
        }

        private IWidgetPropertyType CreateSystemPropertyType(SystemPropertyXml propertyXml, string? groupPath)
        {
            var res = model.Create<IWidgetPropertyType>();
            res.Key = propertyXml.Key;
            // The caption is synthesized from the key, e.g. key "Label" gives "<system:Label>".
            res.Caption = "<system:" + propertyXml.Key + ">";
            // Unlike custom properties, a missing group and category here end as an empty string.
            res.Category = groupPath ?? propertyXml.Category ?? ""; // Property groups are preferred over the deprecated category attribute
            var valueType = model.Create<IWidgetValueType>();
            valueType.Type = WidgetValueTypeEnum.System;
            res.ValueType = valueType;
            return res;
        }

        private static TEnum ParseEnum<TEnum>(string value, string description) where TEnum : struct, Enum
        {
            // Case-insensitive name parse via Enum.Parse; an unknown name throws ArgumentException
            // and a null value throws ArgumentNullException.
            return (TEnum) Enum.Parse(typeof(TEnum), value, true);
        }
    }
}
