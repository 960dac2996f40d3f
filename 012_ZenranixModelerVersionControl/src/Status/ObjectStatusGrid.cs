/*
 * Grid of ObjectStatusItem that passes its row getter and column setup straight to the base grid.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
	public class ObjectStatusGrid : Grid<ObjectStatusItem>
	{
		public ObjectStatusGrid(Func<IEnumerable<ObjectStatusItem>> getObjects, Action<IEtoGridConfig<ObjectStatusItem>> initAction) : base(getObjects, initAction)
		{
		}
	}
}
