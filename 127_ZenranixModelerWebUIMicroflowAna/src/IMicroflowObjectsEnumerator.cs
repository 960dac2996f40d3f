/*
 * Yields a sequence of microflow objects for a given starting object.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer;

public interface IMicroflowObjectsEnumerator
{
	IEnumerable<IMicroflowObject> Enumerate(IMicroflowObject startingPoint);
}
