/*
 * Service that merges parameter type definitions from all providers, ordered by provider weight.
 * It picks the first definition that claims a type to build that type's value view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[Service]
	internal class ParameterTypeManager : IParameterTypeManager
	{
		private readonly IList<IParameterTypeDefinitionProvider> typeProviders;

		public ParameterTypeManager([NotNull] IEnumerable<IParameterTypeDefinitionProvider> typeProviders)
		{
			if (typeProviders == null)
			{
				throw new ArgumentNullException("typeProviders");
			}
			this.typeProviders = typeProviders.ToList();
		}

		public IList<IParameterTypeDefinition> GetParameterTypeDefinitions()
		{
			// Recomputed on each call; lower weights come first, and OrderBy keeps ties in
			// provider order.
			return typeProviders.OrderBy((IParameterTypeDefinitionProvider p) => p.Weight).SelectMany((IParameterTypeDefinitionProvider x) => x.GetParameterTypeDefinitions())
				.ToList();
		}

		public IParameterValueView CreateParameterValueView(ParameterType parameterType, JavaActionParameterValue parameterValue)
		{
			if (parameterType == null)
			{
				throw new ArgumentNullException("parameterType");
			}
			if (parameterValue == null)
			{
				throw new ArgumentNullException("parameterValue");
			}
			// First throws when no definition matches the type.
			return (from v in GetParameterTypeDefinitions()
			where v.IsFor(parameterType)
			select v).First().CreateValueView(parameterType, parameterValue);
		}
	}
}
