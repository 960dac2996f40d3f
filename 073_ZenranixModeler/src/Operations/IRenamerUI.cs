/*
 * Declares one approval check over usages that a name capture would affect.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Operations;

public interface IRenamerUI
{
	bool ApproveUsageCapture(IEnumerable<Usage> usages);
}
