/*
 * Static factories that build type views and value views for import and export mapping Java action
 * parameters from a ViewParameters bag. Each method reads its inputs under the names
 * "ParameterType" and "ParameterValue", so whoever fills the bag must use exactly these keys and
 * types. The views are returned as object, and the caller decides how to use them.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	public static class ParameterTypeViews
	{
		public static object GetImportMappingParameterTypeView(ViewParameters viewParameters)
		{
			var parameterType = viewParameters.GetParameter<ImportMappingJavaActionParameterType>("ParameterType");
			return new ImportMappingParameterTypeView(parameterType);
		}
		public static object GetImportMappingParameterValueView(ViewParameters viewParameters)
		{
			var parameterType = viewParameters.GetParameter<ImportMappingJavaActionParameterType>("ParameterType");
			var parameterValue = viewParameters.GetParameter<ImportMappingParameterValue>("ParameterValue");
			return new ImportMappingParameterValueView(parameterType,parameterValue);
		}

		public static object GetExportMappingParameterTypeView(ViewParameters viewParameters)
		{
			var parameterType = viewParameters.GetParameter<ExportMappingJavaActionParameterType>("ParameterType");
			return new ExportMappingParameterTypeView(parameterType);
		}
		/// <summary>
		/// Has the same shape as the import value factory, but uses the export mapping parameter
		/// type and value.
		/// </summary>
		public static object GetExportMappingParameterValueView(ViewParameters viewParameters)
		{
			var parameterType = viewParameters.GetParameter<ExportMappingJavaActionParameterType>("ParameterType");
			var parameterValue = viewParameters.GetParameter<ExportMappingParameterValue>("ParameterValue");
			return new ExportMappingParameterValueView(parameterType,parameterValue);
		}
	}
}
