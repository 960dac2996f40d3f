/*
 * Sets default colors, either for one activity or for a project from a list of string and color
 * pairs.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Microflows
{
	public interface IActionActivityColorManager
	{
		void SetDefaultColor(ActionActivity actionActivity);
		void SetDefaultColors(IEnumerable<Tuple<string, ActionActivityColor>> actionColors, IProject project);
	}
}
