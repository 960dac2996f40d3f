/*
 * Type view for an export mapping Java action parameter; it adds nothing to the default type view
 * except fixing its generic type.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	internal class ExportMappingParameterTypeView : DefaultParameterTypeView<ExportMappingJavaActionParameterType>
	{
		public ExportMappingParameterTypeView(ExportMappingJavaActionParameterType parameterType)
			: base(parameterType)
		{			
		}
	}
}
