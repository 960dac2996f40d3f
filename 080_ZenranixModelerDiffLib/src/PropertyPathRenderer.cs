/*
 * Turns a sequence of property path steps into one readable string, joining the text of each step
 * with " > ". For each step it picks a render function keyed by the step's container type, its
 * storage property name and the next step's container type. That function is the first applicable
 * injected step renderer, or else a de-camel-cased property name, and the choice is cached per
 * key. Steps on list properties also add the instance description of the following step's
 * container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Diffing;

namespace Zenranix.Modeler.DiffLib
{
	[Service]
	internal class PropertyPathRenderer : IPropertyPathRenderer
	{
		private readonly IReadOnlyList<IPropertyPathStepRenderer> renderers;

		/// <summary>
		/// Remembers the render function chosen for each key, so the renderer list is scanned only
		/// once per distinct key for the lifetime of this instance.
		/// </summary>
		private readonly Dictionary<(Type type, string storagePropertyName, Option<Type> nextStepType), Func<IPropertyPathStep, Option<string>>>
			cachedRenderFunctions = new Dictionary<
				(Type type, string storagePropertyName, Option<Type> nextStepType), Func<IPropertyPathStep, Option<string>>>();

		public PropertyPathRenderer(IEnumerable<IPropertyPathStepRenderer> renderers)
		{
			this.renderers = renderers.ToList();
		}

		public string Render([NotNull] IReadOnlyList<IPropertyPathStep> renderPath)
		{
			var result = new StringBuilder();
			for (var i = 0; i < renderPath.Count; i++)
			{
				var step = renderPath[i];
				IPropertyPathStep nextStep = i < renderPath.Count - 1 ? renderPath[i + 1] : null;

				// The last step has no next step, so null is passed as the next step type.
				var renderFunc = this.GetStepRenderer(step.ContainerType, step.StoragePropertyName, nextStep != null ? nextStep.ContainerType : null);
				AddValueToPath(result, renderFunc(step));

				// For regular properties, this is all the information we need. But for lists we need information about the structure wherein the list exists
				if (step.IsListProperty)
				{
					AddValueToPath(result, nextStep?.GetContainer<IDocumentObject>()?.GetDescription(DescriptionType.Instance, false).OriginalValue);
				}
			}

			return result.ToString();
		}

		private Func<IPropertyPathStep, Option<string>> GetStepRenderer(Type type, string storagePropertyName, Option<Type> nextStepType)
		{
			// Check if the step renderer is already present in the cache
			if (this.cachedRenderFunctions.TryGetValue((type, storagePropertyName, nextStepType), out var result))
			{
				return result;
			}

			// Retrieve the first renderer that is applicable
			var renderer = renderers.FirstOrDefault(r => r.IsApplicable(type, storagePropertyName, nextStepType));
			Func<IPropertyPathStep, Option<string>> rendererFunc = renderer != null ? renderer.Render : DefaultRender;

			// Store the renderer in the cache for faster retrieval later on
			this.cachedRenderFunctions[(type, storagePropertyName, nextStepType)] = rendererFunc;
			return rendererFunc;
		}

		private static Option<string> DefaultRender(IPropertyPathStep step)
		{
			return StringUtil.DeCamelCase(step.StoragePropertyName, false);
		}

		private static void AddValueToPath(StringBuilder sb, Option<string> valueToAdd)
		{
			// A value that is absent adds nothing, not even a separator.
			if (!valueToAdd.HasValue)
			{
				return;
			}

			// The separator goes only between values, so A then B gives "A > B" with no leading
			// separator.
			if (sb.Length > 0)
			{
				sb.Append(" > ");
			}

			sb.Append(valueToAdd.Value);
		}
	}
}
