/*
 * Plugs import mappings into code action parameters: the generic base calls these overrides to
 * create the parameter type for a container and to build its type and value views, which the view
 * factory makes from named parameters.
 */
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.Integration
{
    internal class ImportMappingParameterTypeDefinition : DefaultParameterTypeDefinition<ImportMappingJavaActionParameterType, ImportMappingParameterValue>
    {
        protected override ImportMappingJavaActionParameterType CreateParameterTypeInternal(ICodeActionParameter container)
        {
            return new ImportMappingJavaActionParameterType(container);
        }
        protected override IParameterTypeView CreateTypeViewInternal(ImportMappingJavaActionParameterType parameterType)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ParameterType", parameterType);

            return (IParameterTypeView)ViewFactory.CreateView(ViewType.ImportMappingParameterType, viewParameters);
        }

        protected override IParameterValueView CreateValueViewInternal(ImportMappingJavaActionParameterType parameterType, ImportMappingParameterValue parameterValue)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ParameterType", parameterType);
            viewParameters.AddParameter("ParameterValue", parameterValue);

            // The value view gets both the type and the value under fixed keys, and the factory
            // result must implement IParameterValueView or the cast throws.
            return (IParameterValueView)ViewFactory.CreateView(ViewType.ImportMappingParameterValue, viewParameters);
        }
    }
}
