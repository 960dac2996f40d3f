/*
 * Color lookup with Init and Refresh; both GetColor overloads accept null, as their CanBeNull
 * marks declare.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public interface IActionActivityColorProvider
	{
		void Init();
		void Refresh();

		ActionActivityColor GetColor([CanBeNull] MicroflowAction action);
		ActionActivityColor GetColor([CanBeNull] string actionType);
	}
}
