/*
 * Either a microflow or a loop: each has a location, a rectangle and an object collection.
 */
namespace Zenranix.Modeler.Microflows
{
	using System.Drawing;
	using Zenranix.Modeler.Common;

	public interface IMicroflowOrLoop : IDocumentObject
	{
		MicroflowBase GetMicroflow();
		Point Location { get; }
		Rectangle GetRectangle();
		IMicroflowObjectCollection ObjectCollection { get; }
	}
}
