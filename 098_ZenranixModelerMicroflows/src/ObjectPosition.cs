/*
 * Immutable snapshot of one object's ID, relative middle point and size.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public record ObjectPosition(Guid ID, Location RelativeMiddlePoint, Dimensions Size);
}
