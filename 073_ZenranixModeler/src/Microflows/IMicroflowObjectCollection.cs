/*
 * Holds a container's microflow objects, read-only through Objects; three AddMicroflowObject
 * overloads add an object with no position, at a Point, or within a Rectangle.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	using System.Drawing;
	using Common;

	public interface IMicroflowObjectCollection : IDocumentObject
	{
		IMicroflowOrLoop Container { get; }
		void AddMicroflowObject(IMicroflowObject flowObj);
		void AddMicroflowObject(IMicroflowObject flowObj, Point location);
		void AddMicroflowObject(IMicroflowObject flowObj, Rectangle rect);
		IReadOnlyCollection<IMicroflowObject> Objects { get; }
	}
}
