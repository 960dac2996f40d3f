/*
 * Links a Text to the object it occurs in. SelectableElement and Document are worked out on first
 * access and cached; a null result is looked up again on the next access. Equality and the hash
 * use only the Text, so two occurrences of the same Text in different objects are equal.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Texts
{
	public class TextOccurrence
	{
		private readonly IDocumentObject origin;
		private IDocumentObject selectableElement;
		private readonly Text text;
		private IDocument document;

		public TextOccurrence(IDocumentObject origin, Text text)
		{
			this.origin = origin;
			this.text = text;
			document = null;
		}

		public IDocumentObject SelectableElement
		{
			get
			{
				if (selectableElement == null)
				{
					selectableElement = DocumentObjectUtil.GetSelectableElement(origin);
				}
				return selectableElement;
			}
		}

		public IDocument Document
		{
			get
			{
				if (document == null)
				{
					document = origin.GetDocument();
				}
				return document;
			}
		}

		public Text Text
		{
			get
			{
				return text;
			}
		}

		private bool Equals(TextOccurrence other)
		{
			if (other == null)
			{
				return false;
			}
			if (this == other)
			{
				return true;
			}
			return other.text == text;
		}

		// Override the Object.Equals(object) method:
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (this == obj)
			{
				return true;
			}
			// An exact type check, so instances of derived types never compare equal.
			if (obj.GetType() != typeof(TextOccurrence))
			{
				return false;
			}
			return Equals((TextOccurrence) obj);
		}

		// Override the Object.GetHashCode() method:
		public override int GetHashCode()
		{
			return text == null ? 0 : text.GetHashCode();
		}
	}
}
