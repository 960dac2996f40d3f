/*
 * Debugger display value for a list that shows its size; the list's objects are attached
 * separately.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class ListValue : DebuggerValue
	{
		private static readonly System.Drawing.Image icon = Icons.Entities;

		public ListValue(string name, int size)
			: base(name)
		{
			Size = size;
		}

		public int Size { get; private set; }
		public override System.Drawing.Image Icon => icon;
		public override string TypeName => "List";
		/// <summary>
		/// A list of 3 items shows as "(size: 3)".
		/// </summary>
		public override string Value => "(size: " + Size + ")";

		public IList<ObjectValue> Objects { get; set; }
	}
}
