/*
 * Internal extension of the collection that adds removal, with or without flows, moving an object
 * to the front, and microflow lookup.
 */
using System.Drawing;

namespace Zenranix.Modeler.Microflows
{
	internal interface IMicroflowObjectCollectionInternal : IMicroflowObjectCollection
	{
		void RemoveIncludingFlows(MicroflowObject annotation);
		MicroflowBase GetMicroflow();
		void MoveToFront(MicroflowObject obj, Rectangle rect);
		void RemoveMicroflowObject(IMicroflowObject flowObj);
	}
}
