/*
 * Disposes a batch of controls by copying them into a list and handing one delegate that disposes
 * each of them to LowPriorityInvoker.ExecuteAsync; the params overload only forwards to the
 * enumerable one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework
{
	internal static class ControlUtil
	{
		public static void DisposeControls(params IDisposable[] controls)
		{
			DisposeControls((IEnumerable<IDisposable>)controls);
		}

		[SuppressMessage("ReSharper", "AccessToDisposedClosure")]
		public static void DisposeControls(IEnumerable<IDisposable> controls)
		{
			// The sequence is copied now, so the deferred delegate disposes exactly the items
			// passed in, even if the source is lazy or changes later.
			List<IDisposable> controlsToDispose = controls.ToList();
			new LowPriorityInvoker().ExecuteAsync(delegate
				{
					foreach (IDisposable c in controlsToDispose)
					{
						c.Dispose();
					}
				}
			);
		}
	}
}
