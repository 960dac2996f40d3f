/*
 * Turns the dictionary returned by a custom widget's preview script into a tree of
 * PreviewDefinition objects, gathering every problem found instead of stopping at the first. A
 * local recursive function picks the definition kind from the "type" key and reads each property
 * through Value, which removes the key it reads, so any keys left afterwards are reported as
 * unknown. Nested "child" and "children" entries recurse with a dotted location such as
 * "root.children[2].child", and their error messages come back indented under the parent property.
 * One shared set across the whole tree lets each selectable object be used only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Translations;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.JSEngine.PreviewValues;

internal static class PreviewDefinitionPreviewValue
{
	public static Result<PreviewDefinition> ToPreviewDefinition(this object jsResult, CustomWidget widget, IPluggableContentTranslator pluggableContentTranslator)
	{
		if (!(jsResult is IDictionary<string, object> jsResultDict))
		{
			return Result.Failure<PreviewDefinition>("The custom widget preview configuration should return a dictionary.");
		}
		WidgetObject widgetObject = widget.Object;
		// Shared by every recursion level, so a duplicate object is caught even between
		// selectables in different branches of the tree.
		HashSet<WidgetObject> selectableObjects = new HashSet<WidgetObject>();
		return ToPreviewDefinition(jsResultDict, "root");
		Result<PreviewDefinition> ToPreviewDefinition(IDictionary<string, object> jsResultDict, string location)
		{
			List<LocalizableString> errors = new List<LocalizableString>();
			// Lowercased so "RowLayout" and "rowlayout" both match; reading it also removes
			// "type", so it is never reported as an unknown key.
			string type = Value<string>("type")?.ToLower();
			PreviewDefinition previewDefinition;
			WidgetObject selectableObject;
			switch (type)
			{
			case "text":
				previewDefinition = new TextPreviewDefinition
				{
					Content = pluggableContentTranslator.TranslateWidgetText(widget.Type, Value<string>("content")),
					Bold = Value("bold", true, null, defaultValue: false),
					Italic = Value("italic", true, null, defaultValue: false),
					FontColor = Value<string>("fontColor", optional: true),
					FontSize = Value<float?>("fontSize", optional: true)
				};
				break;
			case "image":
			{
				ImagePreviewDefinition imagePreviewDefinition = new ImagePreviewDefinition
				{
					Data = Value<string>("data", optional: true),
					Document = Value<string>("document", optional: true),
					Property = Value("property", optional: true, (object s) => WidgetPreviewValue.ToImage(s, widgetObject)),
					Height = Value<int?>("height", optional: true),
					Width = Value<int?>("width", optional: true)
				};
				// Exactly one of the two must be set: both present or both absent is an error.
				if ((imagePreviewDefinition.Data == null) == (imagePreviewDefinition.Document == null))
				{
					errors.Add(Localizations.I18n("- the image definition in {0} must have either 'data' or 'document' defined", location));
				}
				previewDefinition = imagePreviewDefinition;
				break;
			}
			case "selectable":
				selectableObject = Value("object", optional: false, (object v) => WidgetPreviewValue.ToWidgetObject((IDictionary<string, object>)v, widgetObject));
				// Add returns false when an earlier selectable anywhere in the tree already used
				// the same object.
				if (selectableObject != null && !selectableObjects.Add(selectableObject))
				{
					errors.Add(Localizations.I18n("- the selectable definition in {0} uses object which has been used by another selectable definition", location));
				}
				previewDefinition = new SelectablePreviewDefinition
				{
					Object = selectableObject,
					Child = Value("child", optional: true, (object v) => ToPreviewDefinition((IDictionary<string, object>)v, location + ".child"))
				};
				break;
			case "rowlayout":
				previewDefinition = Container(new RowLayoutPreviewDefinition
				{
					ColumnSize = Value("columnSize", optional: true, (object s) => Result.Success((ColumnSize)Enum.Parse(typeof(ColumnSize), (string)s, ignoreCase: true)))
				});
				break;
			case "container":
				previewDefinition = Container(new ContainerPreviewDefinition());
				break;
			case "dropzone":
				previewDefinition = new DropZonePreviewDefinition
				{
					Property = Value("property", optional: false, (object v) => WidgetPreviewValue.ToWidgetValue((IDictionary<string, object>)v, widgetObject)),
					Placeholder = pluggableContentTranslator.TranslateWidgetText(widget.Type, Value<string>("placeholder", optional: true)),
					ShowDataSourceHeader = Value("showDataSourceHeader", optional: true, null, defaultValue: true)
				};
				break;
			case "datasource":
				previewDefinition = new DataSourcePreviewDefinition
				{
					Property = Value("property", optional: false, (object s) => WidgetPreviewValue.ToWidgetValue(s, widgetObject)),
					Child = Value("child", optional: true, (object v) => ToPreviewDefinition((IDictionary<string, object>)v, location + ".child"))
				};
				break;
			default:
				if (type != null)
				{
					// Returns at once, so the remaining keys of this object are not checked or
					// reported.
					return Result.Failure<PreviewDefinition>("- object with incorrect type '{0}' found in {1}", type, location);
				}
				// Reached when "type" is absent; Value has already added the missing-property
				// error.
				return Result.Failure<PreviewDefinition>(errors.Separated("\n"));
			}
			PreviewDefinition ic = previewDefinition;
			// Read after the branch so every kind gets it; absent means 1.0.
			ic.Grow = Value<double?>("grow", optional: true) ?? 1.0;
			// Value removed each key it read, so what remains is unknown: {type:"text",
			// content:"a", colour:"red"} reports 'colour'.
			if (jsResultDict.Count > 0)
			{
				errors.Add(Localizations.I18n("- one or more properties in {0} have unknown keys: {1}", location, jsResultDict.Keys.Select((string k) => k.Quote()).CommaSeparated()));
			}
			// Errors from nested definitions reach this list through Value's converter path, so
			// one failing child fails every parent above it.
			return Result.Conditional(errors.Count == 0, ic, errors.Separated("\n"));
			// Removes the key even when it is optional. A missing required key logs an error and
			// returns the default, and a null value returns the default without an error. A value
			// already of type T is returned as is. Anything else goes through the converter or
			// Convert.ChangeType: a JS number 12.0 read as int? becomes 12. Any exception becomes
			// an invalid-value error.
			T Value<T>(string key, bool optional = false, Func<object, Result<T>> converter = null, T defaultValue = default(T))
			{
				bool flag = jsResultDict.TryGetValue(key, out var value);
				if (flag)
				{
					jsResultDict.Remove(key);
				}
				else if (!optional)
				{
					errors.Add(Localizations.I18n("- property '{0}' in {1} is missing", key, location));
					return defaultValue;
				}
				if (!flag || value == null)
				{
					return defaultValue;
				}
				if (value is T result)
				{
					return result;
				}
				try
				{
					if (converter != null)
					{
						Result<T> converted = converter(value);
						if (!converted.Successful)
						{
							// The converter's own message is indented two spaces so it reads as
							// nested under this property's line.
							errors.Add(Localizations.I18n("- invalid value for property '{0}' in {1}:\n{2}", key, location, new LocalizableString(PreviewValueHelpers.IndentLines(converted.ErrorMessage.OriginalValue), PreviewValueHelpers.IndentLines(converted.ErrorMessage.LocalizedValue))));
						}
						return converted.Value;
					}
					// ChangeType cannot target Nullable<T> itself, so int? converts to int.
					return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
				}
				catch (Exception)
				{
					string text = "";
					try
					{
						// Some values cannot be serialized; the message then shows a fixed
						// placeholder instead.
						text = JsonConvert.SerializeObject(value);
					}
					catch (Exception)
					{
						text = "{unsupported object}";
					}
					errors.Add(Localizations.I18n("- invalid value for property '{0}' in {1}: {2}", key, location, text));
					return defaultValue;
				}
			}
			ContainerPreviewDefinitionBase Container(ContainerPreviewDefinitionBase definition)
			{
				definition.Borders = Value("borders", optional: true, null, defaultValue: false);
				definition.BorderRadius = Value("borderRadius", optional: true, null, 0);
				definition.BackgroundColor = Value<string>("backgroundColor", optional: true);
				definition.Padding = Value("padding", optional: true, null, 0);
				// Unlike the other container keys, a missing border width means 1, not 0.
				definition.BorderWidth = Value<float?>("borderWidth", optional: true) ?? 1f;
				PreviewDefinition[] array = Value("children", optional: true, (object o) =>
				{
					// A child that is not a dictionary throws InvalidCastException inside this
					// converter; Value catches it as an invalid 'children' value.
					Result<PreviewDefinition>[] results = ((object[])o).Cast<IDictionary<string, object>>().Select((IDictionary<string, object> p, int i) => ToPreviewDefinition(p, $"{location}.children[{i}]")).ToArray();
					// Every child is converted even after one fails, so all children's errors are
					// joined into one message.
					return Result.Conditional<PreviewDefinition[]>(results.All((Result<PreviewDefinition> r) => r.Successful), results.Select((Result<PreviewDefinition> r) => r.Value).ToArray(), results.Where((Result<PreviewDefinition> r) => r.Failed).Select((Result<PreviewDefinition> r) => r.ErrorMessage).Separated("\n"));
				});
				definition.Children = array ?? Array.Empty<PreviewDefinition>();
				return definition;
			}
		}
	}
}

internal static class PreviewValueHelpers
{
	public static string IndentLines(this string text)
	{
		// Prefixes each line with two spaces, giving one nesting level per call.
		return StringUtil.ToLines(text, false).Select((string line) => "  " + line).Separated("\n");
	}

	public static Result<string> ValidateStringValue(IDictionary<string, object> jsObject, string valueKey, bool optional = false)
	{
		// An absent key and a null value are treated alike; optional yields a successful null.
		if (!jsObject.TryGetValue(valueKey, out var value) || value == null)
		{
			if (optional)
			{
				return Result.Success<string>(null);
			}
			return Result.Failure<string>(Localizations.I18n("Missing property '{0}'.", valueKey));
		}
		// A value of any other type fails instead of being converted.
		if (!(value is string value2))
		{
			return Result.Failure<string>(Localizations.I18n("Property '{0}' must be a string.", valueKey));
		}
		return Result.Success(value2);
	}
}
