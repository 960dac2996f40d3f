/*
 * Gathers text occurrences in a hash set. Because occurrences are equal when they share a Text,
 * adding the same Text again, even for another object, throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts
{
	public class TextOccurrences
	{
		private readonly HashSet<TextOccurrence> collection;

		internal TextOccurrences()
		{
			this.collection = new HashSet<TextOccurrence>();
		}

		public void AddOccurrence(IDocumentObject obj, Text text)
		{
			if (text == null) throw new ArgumentNullException("text");
			if (obj == null) throw new ArgumentNullException("obj");

			if (!collection.Add(new TextOccurrence(obj, text)))
			{
				throw new InvalidOperationException("text already in occurrences");
			}
		}

		internal ReadOnlyList<TextOccurrence> Occurrences
		{
			// Copies the set on every access; the order follows the hash set and is not defined.
			get { return collection.ToList().ReadOnly(); }
		}
	}
}
