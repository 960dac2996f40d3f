/*
 * Assigns a caller-supplied value to a named property of a custom widget. The slot of the
 * property's WidgetValue that gets filled depends on the property's declared value type and on the
 * runtime type of the value. SetWidgetValue resolves the property by key, tries the types each
 * value kind accepts, and reports a failure when the value does not fit. Some kinds store a copy
 * made against the target value, while others keep the given instance.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
	static public class PropertyConverterHelper
	{
		/// <summary>
		/// Returns the resolved WidgetValue as the result, including when value is null; for
		/// example, an Integer property given 5 ends with PrimitiveValue "5".
		/// </summary>
		public static Result<WidgetValue> SetWidgetValue(this CustomWidget customWidget, string propertyKey, object value)
		{
			WidgetValue widgetValue = customWidget.Object.ResolveProperty(propertyKey)?.Value;

			bool success = true;
			// A null value returns before the switch, leaving the property unchanged, so no case
			// needs to handle null.
			if (value == null) return widgetValue;
			// If the key resolves to no property, widgetValue is null, no case matches and null is
			// returned; value kinds without a case also ignore the value.
			switch (widgetValue?.Type.Type)
			{
				case WidgetValueTypeEnum.Action:
					if (value is ClientAction clientAction) widgetValue.Action = clientAction.MakeCopy(widgetValue);
					else success = false;
					break;
				case WidgetValueTypeEnum.Attribute:
					if (value is AttributePath attributePath) widgetValue.AttributePath = attributePath;
					else if (value is AttributeOfVariable attributeOfVariable) widgetValue.SourceTarget = TargetOfVariable.From(attributeOfVariable.Source?.Clone(), attributeOfVariable.Path);
					else success = false;
					break;
				case WidgetValueTypeEnum.Association:
				case WidgetValueTypeEnum.Entity:
					if (value is EntityPath entityPath) widgetValue.EntityPath = entityPath;
					else if (value is EntityOfVariable entityOfVariable) widgetValue.SourceTarget = TargetOfVariable.From(entityOfVariable.Source?.Clone(), entityOfVariable.Path);
					else success = false;
					break;
				case WidgetValueTypeEnum.Image:
					if (value is EntityPath imageEntityPath) widgetValue.EntityPath = imageEntityPath;
					else if (value is ImageIdentifier imageIdentifier) widgetValue.ImageId = imageIdentifier;
					else success = false;
					break;
				case WidgetValueTypeEnum.TextTemplate:
					if (value is ClientTemplate clientTemplate) widgetValue.TextTemplate = clientTemplate.MakeCopy(widgetValue);
					else if (value is Text text) widgetValue.TextTemplate = new ClientTemplate(customWidget).WithTemplate(text);
					else success = false;
					break;
				case WidgetValueTypeEnum.DataSource:
					if (value is DataSource dataSource) widgetValue.DataSource = dataSource.MakeCopy(widgetValue);
					else success = false;
					break;
				case WidgetValueTypeEnum.Selection:
					if (value is CustomWidgetSelectionType selectionType)
					{
						widgetValue.Selection = selectionType;
					}
					else success = false;
					break;
				case WidgetValueTypeEnum.String:
				case WidgetValueTypeEnum.Integer:
				case WidgetValueTypeEnum.Boolean:
				case WidgetValueTypeEnum.Enumeration:
					// These kinds accept any value as its string form, so they never fail; true
					// becomes "True".
					widgetValue.PrimitiveValue = value.ToString();
					break;
				case WidgetValueTypeEnum.Object:
					// Both forms append to the existing list; a single object is copied, but
					// objects from a sequence are added as given.
					if (value is WidgetObject widgetObject) widgetValue.Objects.Add(widgetObject.MakeCopy(widgetValue));
					else if (value is IEnumerable<WidgetObject> widgetObjects) widgetValue.Objects.AddRange(widgetObjects);
					else success = false;
					break;
				case WidgetValueTypeEnum.Widgets:
					if (value is Widget widget) widgetValue.Widgets.Add(widget);
					else if (value is IEnumerable<Widget> widgets) widgetValue.Widgets.AddRange(widgets);
					else success = false;
					break;
				case WidgetValueTypeEnum.Expression:
					if (value is MicroflowExpression microflowExpression) widgetValue.Expression = microflowExpression;
					else success = false;
					break;				
			}

			// On a type mismatch, the failure message is the target value's string form, and the
			// property keeps its previous content.
			if (!success) return Result.Failure<WidgetValue>(widgetValue.ToString());
			return widgetValue;
		}
	}
}
