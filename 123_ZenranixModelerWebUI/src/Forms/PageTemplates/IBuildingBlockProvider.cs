/*
 * Lists the building block template categories available for a given platform.
 */
using System.Collections.Generic;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	public interface IBuildingBlockProvider
	{
		IEnumerable<TemplateCategory<BuildingBlockItem>> GetCategories(SupportedPlatform platform);
	}
}
