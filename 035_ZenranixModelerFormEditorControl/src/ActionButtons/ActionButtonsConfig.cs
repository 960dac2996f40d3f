/*
 * Describes action buttons as immutable records of an alignment, an image, a text and a callback,
 * and groups them in a mutable configuration with two drawing flags. Arguments are checked only in
 * the ActionButton constructor; the config's list starts empty and can be replaced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls.ActionButtons
{
	public class ActionButton
	{
		public ActionButton(ContentAlignment alignment, Image image, string text, Action action)
		{
			// Each argument passes through the Validate helpers before any property is set, so a
			// failing check throws before a button exists.
			Validate.ArgumentNotNull(image, "image");
			Validate.StringArgument(text, "text");
			Validate.ArgumentNotNull(action, "action");
			Alignment = alignment;
			Image = image;
			Text = text;
			Action = action;
		}

		public ContentAlignment Alignment { get; private set; }
		public Image Image { get; private set; }
		public string Text { get; private set; }
		public Action Action { get; private set; }
	}

	public class ActionButtonsConfig
	{
		public ActionButtonsConfig()
		{
			// Both flags default to true, and the button list starts empty rather than null.
			InsideRectangle = true;
			DrawTexts = true;
			Buttons = new List<ActionButton>();
		}

		public bool InsideRectangle { get; set; }
		public bool DrawTexts { get; set; }
		public IList<ActionButton> Buttons { get; set; }
	}
}
