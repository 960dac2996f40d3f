/*
 * Stores a text widget's maximum length as one undo-aware integer code: -1 follows the attribute's
 * length, 0 means unlimited, and any positive value is a custom limit. MaxLengthType and
 * CustomMaxLength are both read from and written to that single code.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets
{
	public class MaxLength
	{
		public enum MaxLengthTypeEnum
		{
			[Description(ATTRIBUTE_LENGTH_NAME)]
			Attribute,
			Unlimited,
			Custom
		};

		public const int DEFAULT_CUSTOM_LENGTH = 20;
		public const string ATTRIBUTE_LENGTH_NAME = "Attribute length";

		private readonly UndoAware<int> _maxLengthCode;

		public MaxLength(IUndoManagerProvider provider)
		{
			_maxLengthCode = new UndoAware<int>(provider, -1);
		}

		public int DbCode
		{
			get { return _maxLengthCode.Value; }
			set { _maxLengthCode.Value = value; }
		}

		public int CustomMaxLength
		{
			get
			{
				// When the type is not Custom, 20 is returned so a custom control has a starting
				// value; for example, a code of 0 reads as 20 here.
				return MaxLengthType == MaxLengthTypeEnum.Custom ? DbCode : DEFAULT_CUSTOM_LENGTH;
			}
			set
			{
				DbCode = value;
			}
		}

		public override string ToString()
		{
			if (DbCode == -1)
				return ATTRIBUTE_LENGTH_NAME;
			if (DbCode == 0)
				return "Unlimited";
			return DbCode.ToString();
		}

		public MaxLengthTypeEnum MaxLengthType
		{
			get
			{
				switch (DbCode)
				{
					case -1:
						return MaxLengthTypeEnum.Attribute;
					case 0:
						return MaxLengthTypeEnum.Unlimited;
					default:
						return MaxLengthTypeEnum.Custom;
				}
			}
			set
			{
				switch (value)
				{
					case MaxLengthTypeEnum.Attribute:
						{
							DbCode = -1;
							break;
						}
					case MaxLengthTypeEnum.Unlimited:
						{
							DbCode = 0;
							break;
						}
					case MaxLengthTypeEnum.Custom:
						{
							// Choosing Custom always resets the code to 20, even when there is
							// already a custom limit such as 50.
							DbCode = DEFAULT_CUSTOM_LENGTH;
							break;
						}
					default:
						throw new InvalidOperationException();
				}
			}
		}

	}
}
