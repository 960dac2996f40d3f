/*
 * Holds one selectable list entry: a tag of any type, a display name and image, and a checked flag
 * that starts false.
 */
using System;
using Eto.Drawing;

namespace Zenranix.Modeler.Texts {
	public class SelectionRecord<T> {
		public T Tag { get; }
		public bool Checked { get; set; }
		public Image Image { get; }
		public String Name { get; }

		public SelectionRecord(T tag, string name, Image image) {
			this.Tag = tag;
			this.Checked = false;
			this.Name = name;
			this.Image = image;
		}
	}
}
