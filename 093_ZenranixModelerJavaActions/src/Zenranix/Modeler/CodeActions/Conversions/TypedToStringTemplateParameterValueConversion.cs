using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.CodeActions.Conversions
{
	/// <summary>
	/// This conversion converts the old StringTemplateParameterValue.Template (which is now called OldTemplate) to
	/// StringTemplateParameterValue.TypedTemplate. This is needed to support the typed string template in which the 
	/// parameters are not type-less.
	/// </summary>
	public class TypedToStringTemplateParameterValueConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				// The name is matched against stored conversion markers, so changing this string
				// would make the conversion run again on projects that already have it.
				return "TypedToStringTemplateParameterValueConversion";
			}
		}
		
		public override void Convert(IProject project)
		{
			foreach (StringTemplateParameterValue parameterValue in project.GetAllStorageObjects<StringTemplateParameterValue>())
			{
				ConvertStringTemplateParameterValue(parameterValue);
				// FixIDs runs after conversion so that the newly created template and argument
				// objects are covered too.
				FixIDs(parameterValue);
			}
		}
		
		internal void ConvertStringTemplateParameterValue(StringTemplateParameterValue stringTemplateParameterValue)
		{
			// Every old parameter becomes an expression argument, so the typed template keeps the
			// same text and the same number of arguments, in the same order.
			TypedTemplate typedTemplate = new TypedTemplate(stringTemplateParameterValue);
			typedTemplate.Text = stringTemplateParameterValue.OldTemplate.Text;
			foreach (TemplateParameter parameter in stringTemplateParameterValue.OldTemplate.Parameters)
			{
				PrimitiveTypedTemplateArgument argument = new PrimitiveTypedTemplateArgument(typedTemplate);
				argument.Expression = parameter.Expression;
				argument.Type = TypedTemplateArgumentType.Expression;
				typedTemplate.Arguments.Add(argument);
			}
			// OldTemplate is left in place. Only the new TypedTemplate is attached here.
			stringTemplateParameterValue.TypedTemplate = typedTemplate;
		}
	}
}
