/*
 * Turns custom-widget property values into plain objects a JavaScript preview can read
 * (ExpandoObjects, anonymous objects, strings, numbers, arrays) and maps such objects back to the
 * model. Nested widget objects, data sources and widget lists carry a hidden metadata entry
 * holding a slash-separated property path. ToWidgetObject and ToWidgetValue split that path to
 * find the matching element again, starting from a root widget object. The key of that entry is
 * chosen once per process, so a path only maps back within the same run. DeepEqual compares two
 * converted structures recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;

namespace Zenranix.Modeler.WebUI.JSEngine.PreviewValues
{
    static internal class WidgetPreviewValue
    {
        /// <summary>
        /// The suffix is a number from 0 to 999 picked once when the class is initialized, so every
        /// value written and read in one process uses the same key.
        /// </summary>
        private static readonly string PROPERTY_PATH_FIELD = $"$$metadata${new Random().Next(1000)}$propertyPath";

        /// <summary>
        /// Each property becomes an entry named by its type key. An object nested inside a widget
        /// value also gets the path entry, such as "items/2", which ToWidgetObject reads to find it
        /// again.
        /// </summary>
        public static IDictionary<string, object> ToJsValue(this WidgetObject widgetObject)
        {
            IDictionary<string, object> result = new ExpandoObject();
            foreach (WidgetProperty widgetProperty in widgetObject.Properties)
            {
                result[widgetProperty.Type.Key] = ToJsValue(widgetProperty.Value);
            }
            if (widgetObject.Container is WidgetValue)
            {
                result[PROPERTY_PATH_FIELD] = PathInParent(widgetObject);
            }

            return result;
        }
            
        [CanBeNull]
        private static object ToJsValue(WidgetValue value)
        {
            // The path starts as the owning property's key. If the object that owns the property
            // is itself nested in a value, that object's path is put in front, for example
            // "items/2/content". This is the three-part form ToWidgetValue accepts.
            string propertyPath = value.Container.Type.Key;
            if (value.Container.Container.Container is WidgetValue)
            {
                propertyPath = PathInParent(value.Container.Container) + "/" + propertyPath;
            }
            
            switch (value.Type.Type)
            {
                case WidgetValueTypeEnum.Action:
                    // The preview only learns whether an action is set: do-nothing gives null, and
                    // any other action gives an empty object.
                    return value.Action is DoNothingClientAction ? null : new { };
                case WidgetValueTypeEnum.Association:
                    return value.EntityPath?.ToString() ?? "";
                case WidgetValueTypeEnum.Attribute:
                    return value.AttributePath?.GetClientPath(null) ?? "";
                case WidgetValueTypeEnum.Boolean:
                    // Only the exact lowercase text "true" gives true; anything else, including
                    // null, gives false.
                    return value.PrimitiveValue == "true";
                case WidgetValueTypeEnum.DataSource:
                    return DataSourceToJsValue(value, propertyPath);
                case WidgetValueTypeEnum.Entity:
                    return value.EntityPath?.ToString() ?? "";
                case WidgetValueTypeEnum.EntityConstraint:
                    return value.XPathConstraint?.ToString() ?? "";
                case WidgetValueTypeEnum.Enumeration:
                    return value.PrimitiveValue;
                case WidgetValueTypeEnum.Expression:
                    return value.Expression?.ToString() ?? "";
                case WidgetValueTypeEnum.Form:
                    return value.EntityPath?.ToString() ?? "";
                case WidgetValueTypeEnum.Page:
                    return value.PageId?.ToString() ?? "";
                case WidgetValueTypeEnum.Icon:
                    return ToJsValue(value.Icon);
                case WidgetValueTypeEnum.Image:
                    return ToJsValue(value.Image, value.EntityPath);
                case WidgetValueTypeEnum.Integer:
                    // An empty or null value gives null rather than 0.
                    return string.IsNullOrEmpty(value.PrimitiveValue) ? null : Convert.ToInt64(value.PrimitiveValue);
                case WidgetValueTypeEnum.Decimal:
                    // The text is parsed with the invariant culture, so "1.5" becomes 1.5 whatever
                    // the machine's locale is.
                    return string.IsNullOrEmpty(value.PrimitiveValue) ? null : Convert.ToDouble(value.PrimitiveValue, CultureInfo.InvariantCulture);
                case WidgetValueTypeEnum.Microflow:
                    return value.MicroflowId?.ToString() ?? "";
                case WidgetValueTypeEnum.Nanoflow:
                    return value.NanoflowId?.ToString() ?? "";
                case WidgetValueTypeEnum.Object:
                    // Each nested object goes through the public overload, so each element carries
                    // its own "property/index" path.
                    return value.Objects.Select(ToJsValue).ToArray();
                case WidgetValueTypeEnum.Selection:
                    return value.Selection.ToString();
                case WidgetValueTypeEnum.String:
                    return value.PrimitiveValue;
                case WidgetValueTypeEnum.TranslatableString:
                    return value.TranslatableValue?.CurrentText ?? "";
                case WidgetValueTypeEnum.TextTemplate:
                    return ClientTemplatePreviewHelper.FormatClientTemplateForPreview(value.TextTemplate);
                case WidgetValueTypeEnum.Widgets:
                    return ToJsValue(value.Widgets, propertyPath);
                default:
                    // A value type not listed above throws instead of returning a default.
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        /// <summary>
        /// Glyph icons expose their CSS class. Image icons expose the image id as both imageUrl and
        /// fileName. Any other icon, including null, gives null.
        /// </summary>
        private static object ToJsValue(Icon icon) =>
            icon switch
            {
                GlyphIcon glyphIcon => new { type = "glyph", iconClass = glyphIcon.GetIconClass() },
                ImageIcon imageIcon => new { type = "image", imageUrl = imageIcon.ImageId.ToString(), fileName = imageIcon.ImageId.ToString() },
                _ => null
            };

        /// <summary>
        /// A static image wins over an entity path. With neither set, the result is null.
        /// </summary>
        private static object ToJsValue(MxImage image, EntityPath entityPath)
        {
            if (image != null)
            {
                return new {type = "static", imageUrl = image.Identifier.ToString()};
            }

            if (entityPath != null)
            {
                return new {type = "dynamic", entity = entityPath.ToString()};
            }

            return null;
        }

        /// <summary>
        /// Reverses the image conversion. The casts expect a dictionary with a string "type" entry.
        /// A "dynamic" image succeeds with a null image, because it has no static image to resolve.
        /// A "static" image resolves its imageUrl text as an image identifier in the given context.
        /// </summary>
        public static Result<MxImage> ToImage(object jsValue, IHasContext context)
        {
            IDictionary<string, object> propertiesAsDictionary = (IDictionary<string, object>) jsValue;
            string type = (string) propertiesAsDictionary["type"];
            if (type != "static" && type != "dynamic")
            {
                return Result.Failure<MxImage>("Invalid image property");
            }

            if (type == "dynamic")
            {
                return Result.Success<MxImage>(null);
            }

            string jsImageId = (string) propertiesAsDictionary["imageUrl"];
            return Result.Success(IdentifierUtil.Resolve<MxImage>(ImageIdentifier.FromString(jsImageId), context));
        }
        
        /// <summary>
        /// Only the widget count and a null renderer are exposed, plus the path entry that lets
        /// ToWidgetValue find the owning property.
        /// </summary>
        private static object ToJsValue(ICollection<Widget> widgets, string propertyPath)
        {
            dynamic result = new ExpandoObject();
            result.widgetCount = widgets.Count;
            result.renderer = null;
            ((IDictionary<string, object>)result)[PROPERTY_PATH_FIELD] = propertyPath;
            
            return result;
        }
        
        /// <summary>
        /// The path entry is written first. A result that is returned still carries it, but a null
        /// result carries nothing.
        /// </summary>
        private static object DataSourceToJsValue(WidgetValue value, string propertyPath)
        {
            dynamic result = new ExpandoObject();
            ((IDictionary<string, object>)result)[PROPERTY_PATH_FIELD] = propertyPath;
            if (value.DataSource != null)
            {
                result.caption = value.DataSource.GetDescription();
                return result;
            }

            // A property without a data source can still show a caption if its source variable is
            // imported from the page.
            if (value.SourceVariable is {Source: PageVariableSource.Import})
            {
                result.caption = value.SourceVariable.ToString();
                return result;
            }

            return null;
        }

        /// <summary>
        /// The result is "propertyKey/index", where index is the object's position in the owning
        /// value's Objects list. For example, the third object of property "columns" gives
        /// "columns/2". An object that is not nested gives "".
        /// </summary>
        private static string PathInParent(WidgetObject widgetObject)
        {
            if (!(widgetObject.Container is WidgetValue propertyContainer))
            {
                return "";
            }

            return $"{propertyContainer.Container.Type.Key}/{propertyContainer.Objects.IndexOf(widgetObject)}";
        }
        
        /// <summary>
        /// The path must have exactly two parts, "name/index". The property is resolved on the
        /// given root object and then indexed. int.Parse throws if the index part is not numeric.
        /// </summary>
        public static Result<WidgetObject> ToWidgetObject(object jsValue, WidgetObject widgetObject)
        {
            string[] objectPath = ((string) ((IDictionary<string, object>)jsValue)[PROPERTY_PATH_FIELD]).Split('/');
            if (objectPath.Length != 2)
            {
                return Result.Failure<WidgetObject>("Invalid object");
            }
            
            string propertyName = objectPath[0];
            int index = int.Parse(objectPath[1]);
            
            WidgetObject obj = widgetObject.ResolveProperty(propertyName)?.Value.Objects[index];
            return Result.Conditional(obj != null, obj, "Invalid object");
        }
        
        public static Result<WidgetValue> ToWidgetValue(object jsValue, WidgetObject widgetObject)
        {
            string[] objectPath = ((string) ((IDictionary<string, object>)jsValue)[PROPERTY_PATH_FIELD]).Split('/');
            // A one-part path such as "caption" names a property of the root object. A three-part
            // path such as "items/2/content" first steps into the nested object at that index. A
            // two-part path is rejected.
            if (objectPath.Length != 3 && objectPath.Length != 1)
            {
                return Result.Failure<WidgetValue>("Invalid object");
            }
           
            if (objectPath.Length  > 1)
            {
                string propertyName = objectPath[0];
                int index = int.Parse(objectPath[1]);
                widgetObject = widgetObject.ResolveProperty(propertyName)?.Value.Objects[index];
            }
            // The last segment is the property to read from whichever object was reached. A null
            // at any step gives a failure.
            var typeName = objectPath.Last();
            WidgetValue obj = widgetObject?.ResolveProperty(typeName)?.Value;
            return Result.Conditional(obj != null, obj, "Invalid object");
        }

        /// <summary>
        /// Values are equal only if their runtime types match exactly, so two nulls pass this
        /// check. Arrays compare their length and then each pair of elements recursively.
        /// Dictionaries, including ExpandoObjects, compare their count and the value under each
        /// left-hand key.
        /// </summary>
        public static bool DeepEqual(object left, object right)
        {
            if (left?.GetType() != right?.GetType())
            {
                return false;
            }
            
            var leftArray = left as Array;
            if (leftArray != null)
            {
                var rightArray = (Array) right;
                return leftArray.Length == rightArray.Length &&
                       leftArray.Cast<object>().Zip(rightArray.Cast<object>(),
                           (leftEl, rightEl) => (leftEl: leftEl, rightEl: rightEl)
                       ).All(x => DeepEqual(x.leftEl, x.rightEl));
            }
            
            var leftExpando = left as IDictionary<string, object>;
            if (leftExpando != null)
            {
                 var rightExpando = (IDictionary<string, object>) right;
                 return leftExpando.Count == rightExpando.Count
                        && leftExpando.Keys.All(key => DeepEqual(leftExpando[key], rightExpando[key]));
            }
            
            // Everything else falls back to Equals. Anonymous objects, such as the icon and image
            // shapes, compare their member values, so two glyph icons with the same class are
            // equal.
            return left == null ? right == null : left.Equals(right);
        }
    }
}
