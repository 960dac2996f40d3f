/*
 * Abstract base for microflow action providers that puts all of its subclasses' actions under one
 * "Integration activities" category with weight 5.0.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Integration
{
	internal abstract class IntegrationMicroflowActionProvider : MicroflowActionProvider
	{
		protected const string CATEGORY_NAME = "Integration activities";

		protected override IList<IMicroflowActionCategory> CreateCategories() {
			return new IMicroflowActionCategory[] {
				new MicroflowActionCategory(CATEGORY_NAME, weight: 5.0f),
			};
		}
	}
}
