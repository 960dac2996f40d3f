/*
 * Legacy versioned-service subclass stored under the WebServices/PublishedNewService model name.
 * It adds only a help page and a constructor marked for implicit use.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("WebServices", "PublishedNewService"), UINameAttribute("Published service")]
	public class OldServiceBlueprint : VersionedService
	{
		[UsedImplicitly]
		public OldServiceBlueprint(IPublishedServiceBase container) 
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "Published+Web+Services";
		}
	}
}
