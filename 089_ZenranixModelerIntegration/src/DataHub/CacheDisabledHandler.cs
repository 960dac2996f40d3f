/*
 * Callback for a disabled cache, with a project that may be absent.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration.DataHub
{
	public delegate void CacheDisabledHandler(Option<IProject> project);
}
