/*
 * Debugger display value for a variable, attribute or reference. It picks an icon by its kind and
 * shows either a given display text or a compacted, shortened copy of the full value, while the
 * full value stays available separately.
 */
using System;
using System.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class SimpleValue : DebuggerValue
	{
		private static readonly Image variableIcon = Icons.Parameter;
		private static readonly Image attributeIcon = Icons.DebuggerAttribute;
		private static readonly Image referenceIcon = Icons.EntityDebuggerObject;
		private static readonly Image referenceSetIcon = Icons.Entities;
		/// <summary>
		/// A blank 16 by 16 bitmap, so placeholders get an empty icon.
		/// </summary>
		private static readonly Image emptyIcon = new Bitmap(16, 16);

		private readonly SimpleValueType type;
		private readonly string typeName;
		private readonly string fullValue;
		private readonly string displayValue;

		public SimpleValue(SimpleValueType type, string name, string typeName, string fullValue, string displayValue = null)
			: base(name)
		{
			this.type = type;
			this.typeName = typeName;
			this.fullValue = fullValue;
			this.displayValue = displayValue;
		}

		public override Image Icon
		{
			get
			{
				switch (type)
				{
					case SimpleValueType.Variable:
						return variableIcon;
					case SimpleValueType.Attribute:
						return attributeIcon;
					case SimpleValueType.Reference:
						return referenceIcon;
					case SimpleValueType.ReferenceSet:
						return referenceSetIcon;
					case SimpleValueType.Placeholder:
						return emptyIcon;
					default:
						// Every new SimpleValueType needs a case here, or reading Icon throws.
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		public override string TypeName => typeName;

		/// <summary>
		/// A supplied display value takes precedence and is never truncated.
		/// </summary>
		public override string Value => displayValue ?? TruncateValue(fullValue);

		public static string TruncateValue(string value, bool compactify = true)
		{
			// Compacting happens before the length check, so the limit applies to the compacted
			// text.
			string compactValue = compactify ? value.Compactify() : value;
			// Values longer than 256 characters are cut to 253 characters plus "...", which makes
			// the result exactly 256 long; for example, 300 characters become 253 + 3.
			if (compactValue.Length > 256)
			{
				return compactValue.Truncate(253) + "...";
			}
			return compactValue;
		}
		public string FullValue => fullValue;
	}
}
