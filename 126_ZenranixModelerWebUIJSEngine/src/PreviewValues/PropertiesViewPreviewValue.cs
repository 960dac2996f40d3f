/*
 * Converts values returned from the script engine (object arrays and string-keyed dictionaries)
 * into a properties view model, and converts such a model back into arrays and expando objects for
 * the script side. Parsing descends through the levels: the top array becomes property groups,
 * each group holds properties and at most one level of nested groups, and each property holds
 * objects whose own properties are again a full array of groups. The group and property levels
 * collect all of their errors before failing, and nested messages are indented under an index
 * label so the final message follows the shape of the input. The object level instead returns on
 * its first problem.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.WidgetPackages;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.WebUI.JSEngine.PreviewValues;

internal static class PropertiesViewPreviewValue
{
    /// <summary>
    /// These are the keys looked up in script objects. The ToJsValue methods write the same names
    /// as literal member names, so changing a constant here does not rename the output.
    /// </summary>
    private const string PROPERTIES = "properties";
    private const string OBJECTS = "objects";
    private const string CAPTIONS = "captions";
    private const string PROPERTY_GROUPS = "propertyGroups";
    private const string CAPTION = "caption";
    private const string KEY = "key";
    private const string DESCRIPTION = "description";
    private const string OBJECT_HEADERS = "objectHeaders";

    /// <summary>
    /// Each top-level group is parsed with allowGroups true, so it may contain one level of nested
    /// groups. The result succeeds only if every element succeeds.
    /// </summary>
    public static Result<CustomWidgetPropertiesView> ToPropertyGroupViews(this object jsValue)
    {
        // A null value is not an object[], so it also fails here.
        if (jsValue is not object[] propertyGroups)
        {
            return Result.Failure<CustomWidgetPropertiesView>(
                "Returned value must be an array of property groups");
        }
        
        var propertyGroupResults = propertyGroups.Select(value => ToPropertyGroupView(value, allowGroups: true)).ToArray();
        if (propertyGroupResults.All(x => x.Successful))
        {
            return Result.Success(new CustomWidgetPropertiesView(propertyGroupResults.Select(x => x.Value)));
        }
        else
        {
            // Select yields null for successful entries so that its index stays the element's
            // position in the input; Where then drops the nulls. For example, if elements 0 and 2
            // fail, the message holds two indented blocks labelled index 0 and index 2.
            return Result.Failure<CustomWidgetPropertiesView>(propertyGroupResults
                .Select((x, index) => x.Failed
                    ? Localizations.I18n(
                        "- The property group at index {0} is not valid:\n{1}",
                        index,
                        PreviewValueHelpers.IndentLines(x.ErrorMessage))
                    : null)
                .Where(x => x != null)
                .Separated("\n"));
        }
    }

    /// <summary>
    /// The recursive call below passes allowGroups false, so a nested group cannot hold further
    /// groups; this caps nesting at two levels.
    /// </summary>
    private static Result<CustomWidgetPropertyGroupView> ToPropertyGroupView(object jsValue, bool allowGroups)
    {
        if (jsValue is not IDictionary<string, object> objectProperties)
        {
            return Result.Failure<CustomWidgetPropertyGroupView>(Localizations.I18n("- expected an object, but got {0}",
                jsValue?.GetType().Name));
        }

        // Errors accumulate instead of returning early, so a caption error and invalid properties
        // are reported together.
        var errorMessages = new List<LocalizableString>();

        var captionResult = PreviewValueHelpers.ValidateStringValue(
            jsObject: objectProperties,
            valueKey: CAPTION,
            optional: false);
        if (captionResult.Failed)
        {
            errorMessages.Add(captionResult.ErrorMessage);
        }
        
        // The empty fallback only avoids passing null to the constructor. If the caption failed,
        // errorMessages is non-empty and the group is discarded at the end.
        var group = new CustomWidgetPropertyGroupView(captionResult.Value ?? "");
        
        // The "properties" key is optional: when it is missing, Properties stays empty. When it is
        // present but not an array, including null, it is an error.
        if (objectProperties.TryGetValue(PROPERTIES, out var propertiesValue))
        {
            if (propertiesValue is object[] properties)
            {
                properties
                    .Select(ToPropertyView)
                    .ForEach((result, index) =>
                    {
                        if (result.Successful)
                        {
                            group.Properties.Add(result.Value);
                        }
                        else
                        {
                            errorMessages.Add(Localizations.I18n(
                                "- property at index {0} is not valid:\n{1}",
                                index,
                                PreviewValueHelpers.IndentLines(result.ErrorMessage)));
                        }
                    });
            }
            else
            {
                errorMessages.Add(Localizations.I18n("- property '{0}' must be an array", PROPERTIES));
            }
        }
        
        if (objectProperties.TryGetValue(PROPERTY_GROUPS, out var propertyGroupsValue))
        {
            if (propertyGroupsValue is object[] propertyGroups)
            {
                if (allowGroups)
                {
                    propertyGroups
                        .Select(value => ToPropertyGroupView(value, allowGroups: false))
                        .ForEach((result, index) =>
                        {
                            if (result.Successful)
                            {
                                group.PropertyGroups.Add(result.Value);
                            }
                            else
                            {
                                errorMessages.Add(Localizations.I18n(
                                    "- property group at index {0} is not valid:\n{1}",
                                    index,
                                    PreviewValueHelpers.IndentLines(result.ErrorMessage)));
                            }
                        });
                }
                else
                {
                    // An empty array is tolerated in a nested group because ToJsValue always
                    // writes propertyGroups, even on nested groups. Without this, output fed back
                    // in would be rejected. Only a non-empty array is an error.
                    if (propertyGroups.Length != 0)
                    {
                        errorMessages.Add(Localizations.I18n("- property groups are not allowed here"));
                    }
                }
            }
            else
            {
                errorMessages.Add(Localizations.I18n("- property '{0}' must be an array", PROPERTY_GROUPS));
            }
        }

        if (errorMessages.Count != 0)
        {
            return Result.Failure<CustomWidgetPropertyGroupView>(errorMessages.Separated("\n"));
        }

        return Result.Success(group);
    }
    
    private static Result<CustomWidgetPropertyView> ToPropertyView(object jsValue)
    {
        if (jsValue is not IDictionary<string, object> objectProperties)
        {
            return Result.Failure<CustomWidgetPropertyView>(Localizations.I18n("- expected an object, but got {0}", jsValue?.GetType().Name));
        }

        var errorMessages = new List<LocalizableString>();

        // Key and caption are required strings; description below is optional.
        var keyResult = PreviewValueHelpers.ValidateStringValue(
            jsObject: objectProperties,
            valueKey: KEY,
            optional: false);
        if (keyResult.Failed)
        {
            errorMessages.Add(keyResult.ErrorMessage);
        }

        var captionResult = PreviewValueHelpers.ValidateStringValue(
            jsObject: objectProperties,
            valueKey: CAPTION,
            optional: false);
        if (captionResult.Failed)
        {
            errorMessages.Add(captionResult.ErrorMessage);
        }

        var descriptionResult = PreviewValueHelpers.ValidateStringValue(
            jsObject: objectProperties,
            valueKey: DESCRIPTION,
            optional: true);
        if (descriptionResult.Failed)
        {
            errorMessages.Add(descriptionResult.ErrorMessage);
        }

        var objectPropertiesViews = new List<CustomWidgetObjectPropertiesView>();
        var objectCaptions = new List<string>();
        // objectHeaders is read only when "objects" is present; headers without objects are
        // ignored.
        if (objectProperties.TryGetValue(OBJECTS, out var objectValue))
        {
            if (objectProperties.TryGetValue(OBJECT_HEADERS, out var objectHeadersValue))
            {
                if (objectHeadersValue is object[] objectHeaders)
                {
                    // All is true for an empty array, so [] gives no headers and no error.
                    if (objectHeaders.All(h => h is string))
                    {
                        objectCaptions.AddRange(objectHeaders.Cast<string>());
                    }
                    else
                    {
                        errorMessages.Add(Localizations.I18n("- object headers need to be an array of strings"));
                    }
                }
                else
                {
                    // A non-array value, including null, ends up here.
                    errorMessages.Add(Localizations.I18n("- object headers need to be an array of strings"));
                }
            }
            
            // Unlike properties and propertyGroups, a null "objects" value counts as no objects.
            // Only a non-null value that is not an array is reported.
            if (objectValue is object[] objects)
            {
                objects
                    .Select(ToObjectPropertiesView)
                    .ForEach((result, index) =>
                    {
                        if (result.Successful)
                        {
                            objectPropertiesViews.Add(result.Value);
                        }
                        else
                        {
                            errorMessages.Add(Localizations.I18n(
                                "- object at index {0} is not valid:\n{1}",
                                index,
                                PreviewValueHelpers.IndentLines(result.ErrorMessage)));
                        }
                    });
            }
            else if (objectValue != null)
            {
                errorMessages.Add(Localizations.I18n("- property '{0}' must be an array.", OBJECTS));
            }
        }

        // Parsed objects and headers are dropped if any field failed, so callers never receive a
        // partly filled property.
        if (errorMessages.Any())
        {
            return Result.Failure<CustomWidgetPropertyView>(errorMessages.Separated("\n"));
        }
        
        // Description falls back to an empty string when it is absent.
        return Result.Success(new CustomWidgetPropertyView(
            key: keyResult.Value,
            caption: captionResult.Value,
            description: descriptionResult.Value ?? "",
            objectPropertiesViews,
            objectCaptions));
    }

    /// <summary>
    /// The "properties" key is required and is parsed as a full array of groups, so each object
    /// repeats the group structure, with one nested level allowed. The "captions" key is optional.
    /// </summary>
    private static Result<CustomWidgetObjectPropertiesView> ToObjectPropertiesView(object jsValue)
    {
        if (jsValue is not IDictionary<string, object> objectProperties)
        {
            return Result.Failure<CustomWidgetObjectPropertiesView>(Localizations.I18n(
                "- expected an object with '{0}' and '{1}' (optional), but got {2}",
                PROPERTIES,
                CAPTIONS,
                jsValue?.GetType().Name));
        }

        if (!objectProperties.TryGetValue(PROPERTIES, out var propertiesValue))
        {
            return Result.Failure<CustomWidgetObjectPropertiesView>(Localizations.I18n("- missing object properties"));
        }

        if (propertiesValue is not object[] properties)
        {
            return Result.Failure<CustomWidgetObjectPropertiesView>(Localizations.I18n(
                "- expected object properties to be an array, but got {0}",
                propertiesValue?.GetType().Name));
        }
        
        // The nested message is passed on unchanged; ToPropertyView indents it under the object's
        // index.
        var propertiesResult = ToPropertyGroupViews(properties); 
        if (propertiesResult.Failed)
        {
            return Result.Failure<CustomWidgetObjectPropertiesView>(propertiesResult.ErrorMessage);
        }

        // This stays null when the captions key is absent and is passed to the constructor as
        // null.
        string[] captions = null;
        
        if (objectProperties.TryGetValue(CAPTIONS, out var captionsValue))
        {
            if (captionsValue is not object[] captionsArray)
            {
                return Result.Failure<CustomWidgetObjectPropertiesView>(Localizations.I18n(
                    "- expected object captions to be an array, but got {0}",
                    captionsValue?.GetType().Name));
            }

            // An empty captions array passes this check and yields an empty array rather than
            // null.
            if (!captionsArray.All(c => c is string))
            {
                return Result.Failure<CustomWidgetObjectPropertiesView>(
                    Localizations.I18n("- object captions need to be of type string"));
            }

            captions = captionsArray.Cast<string>().ToArray();
        }
        
        return Result.Success(new CustomWidgetObjectPropertiesView(propertiesResult.Value, captions));
    }

    /// <summary>
    /// The top-level view becomes a plain array of expando objects whose member names match the
    /// keys parsed above, so the output has the shape that ToPropertyGroupViews accepts.
    /// </summary>
    public static object ToJsValue(this CustomWidgetPropertiesView properties)
    {
        return properties.PropertyGroups.Select(ToJsValue).ToArray();
    }

    /// <summary>
    /// The overloads are chosen by the element type in each Select, so groups, properties and
    /// objects each route to their own converter.
    /// </summary>
    private static object ToJsValue(CustomWidgetPropertyGroupView propertyGroup)
    {
        dynamic result = new ExpandoObject();
        result.caption = propertyGroup.Caption;
        // Both arrays are always emitted, even when empty, which is why nested groups must accept
        // an empty propertyGroups array.
        result.properties = propertyGroup.Properties.Select(ToJsValue).ToArray();
        result.propertyGroups = propertyGroup.PropertyGroups.Select(ToJsValue).ToArray();
        return result;
    }

    private static object ToJsValue(CustomWidgetPropertyView propertyView)
    {
        dynamic result = new ExpandoObject();
        result.caption = propertyView.Caption;
        result.description = propertyView.Description;
        result.key = propertyView.Key;
        // Each object is converted by the CustomWidgetObjectPropertiesView overload below, and
        // objectHeaders is always written, possibly as an empty array.
        result.objects = propertyView.ObjectProperties.Select(ToJsValue).ToArray();
        result.objectHeaders = propertyView.ObjectCaptions.ToArray();
        return result;
    }

    private static object ToJsValue(CustomWidgetObjectPropertiesView objectPropertiesView)
    {
        dynamic result = new ExpandoObject();
        result.captions = objectPropertiesView.Captions.ToArray();
        // The object's properties go back through the public array-of-groups conversion, mirroring
        // how ToObjectPropertiesView parses them.
        result.properties = ToJsValue(objectPropertiesView.Properties);
        return result;
    }
}
