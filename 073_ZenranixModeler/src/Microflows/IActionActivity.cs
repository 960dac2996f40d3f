/*
 * A microflow object that wraps a single IMicroflowAction.
 */
namespace Zenranix.Modeler.Microflows
{
	using Actions;
	using Common;

	public interface IActionActivity : IMicroflowObject, IDocumentObject<IMicroflowObjectCollection>
	{
		IMicroflowAction Action { get; }
	}
}
