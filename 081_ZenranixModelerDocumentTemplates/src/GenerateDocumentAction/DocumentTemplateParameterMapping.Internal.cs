/*
 * Reports usages found in a parameter mapping's argument expression, giving the mapping and its
 * property name as the source. A mapping without an argument reports nothing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
	public sealed partial class DocumentTemplateParameterMapping : IHasUsages
	{
		public void CollectUsages(AddUsageCallback addUsage)
		{
			if (Argument != null)
			{
				Argument.CollectUsages(addUsage, this, "Argument", null);
			}
		}
	}
}
