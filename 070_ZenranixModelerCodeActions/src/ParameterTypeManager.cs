using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// This is an abstract base type for parameter type managers.
    /// </summary>
    public abstract class ParameterTypeManager : IParameterTypeManager
    {
        /// <summary>
        /// Copied once at construction, so later changes to the source sequence are not seen.
        /// </summary>
        private readonly IList<IParameterTypeDefinitionProvider> typeProviders;

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="typeProviders">contains all available IParameterTypeDefinitionProviders.</param>
        protected ParameterTypeManager([NotNull] IEnumerable<IParameterTypeDefinitionProvider> typeProviders)
        {
            if (typeProviders == null) throw new ArgumentNullException("typeProviders");
            this.typeProviders = typeProviders.ToList();
        }

        /// <summary>
        /// Returns a list containing all IParameterTypeDefinitions provided by all IParameterTypeDefinitionProviders.
        /// </summary>
        /// <returns>A list containing all IParameterTypeDefinitions provided by all IParameterTypeDefinitionProviders.</returns>
        public IList<IParameterTypeDefinition> GetParameterTypeDefinitions()
        {
            // Providers are ordered by ascending Weight, so lower weights list their definitions
            // first. Order within a provider is kept.
            return typeProviders.OrderBy(p => p.Weight)
                .SelectMany(x => x.GetParameterTypeDefinitions()).ToList();
        }

        /// <summary>
        /// Creates a parameter value view for the specified parameter and the specified parameter class.
        /// </summary>
        /// <param name="parameterType">The parameter for which to create the view.</param>
        /// <param name="parameterValue">The parameter value for which to create the view.</param>
        /// <returns>A parameter value view.</returns>
        public IParameterValueView CreateParameterValueView(ParameterType parameterType, CallActions.ICodeActionParameterValue parameterValue)
        {
            if (parameterType == null) throw new ArgumentNullException("parameterType");
            if (parameterValue == null) throw new ArgumentNullException("parameterValue");

            // The first definition in weight order whose IsFor matches wins. First throws if none
            // matches.
            return GetParameterTypeDefinitions().First(v => v.IsFor(parameterType)).CreateValueView(parameterType, parameterValue);
        }
    }
}
