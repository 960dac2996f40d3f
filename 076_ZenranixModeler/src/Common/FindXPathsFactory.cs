/*
 * Registered service that offers the XPath search under the name "XPaths" with a short
 * description. It creates a new FindXPaths for the given project on each CreateQuery call.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[Service]
	// common/Find/FindXPaths/FindXPathsFactory.cs
	public class FindXPathsFactory : DefaultFindQueryFactory<FindXPaths>
	{
		public override string Name
		{
			get { return "XPaths"; }
		}

		public override string Info
		{
			get { return "Searches for all XPath constraints in access rules, data grids, retrieve actions and so on."; }
		}

		public override FindXPaths CreateQuery(IProject project)
		{
			return new FindXPaths(project);
		}
	}
}
