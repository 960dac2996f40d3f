/*
 * Collects PageOpenLocation entries from a project as a sequence.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Tools
{
    public interface IPageOpenLocationCollector
    {
        IEnumerable<PageOpenLocation> Collect(IProject project);
    }
}
