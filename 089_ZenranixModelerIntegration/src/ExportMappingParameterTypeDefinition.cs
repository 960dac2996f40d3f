/*
 * Plugs export mappings into code action parameters: the generic base calls these three overrides
 * to build a parameter type for a container and then its type view and value view, each made by
 * the view factory from named parameters.
 */
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.Integration
{
    internal class ExportMappingParameterTypeDefinition : DefaultParameterTypeDefinition<ExportMappingJavaActionParameterType, ExportMappingParameterValue>
    {
        protected override ExportMappingJavaActionParameterType CreateParameterTypeInternal(ICodeActionParameter container)
        {
            return new ExportMappingJavaActionParameterType(container);
        }
        protected override IParameterTypeView CreateTypeViewInternal(ExportMappingJavaActionParameterType parameterType)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ParameterType", parameterType);

            // The factory result is cast, so whatever view the factory builds for this view type
            // must implement IParameterTypeView or the cast throws.
            return (IParameterTypeView)ViewFactory.CreateView(ViewType.ExportMappingParameterType, viewParameters);
        }

        protected override IParameterValueView CreateValueViewInternal(ExportMappingJavaActionParameterType parameterType, ExportMappingParameterValue parameterValue)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ParameterType", parameterType);
            viewParameters.AddParameter("ParameterValue", parameterValue);

            return (IParameterValueView)ViewFactory.CreateView(ViewType.ExportMappingParameterValue, viewParameters);
        }
    }
}
