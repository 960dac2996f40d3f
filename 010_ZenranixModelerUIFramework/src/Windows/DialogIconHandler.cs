/*
 * Supplies dialog icons by mapping a DialogType to the matching Windows system icon. The icon is
 * re-encoded as PNG into an Eto bitmap, which EtoIconResizer then doubles in size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.UIFramework.Windows
{
	[PlatformHandler(typeof(DialogIcon.IDialogIconHandler))]
	public class DialogIconHandler : DialogIcon.IDialogIconHandler, Eto.Widget.IHandler
	{
		public string ID { get; set; }
		public Eto.Widget Widget { get; set; }
		public IntPtr NativeHandle { get; }
		public void Initialize()
		{
		}
		public void HandleEvent(string id, bool defaultEvent = false)
		{
		}
		public void UnhandleEvent(string id)
		{
		}

		public Theming.Icon GetIcon(DialogType dialogType)
		{
			System.Drawing.Icon icon;
			switch (dialogType)
			{
				case DialogType.Information:
					icon = SystemIcons.Information;
					break;
				case DialogType.Warning:
					icon = SystemIcons.Warning;
					break;
				case DialogType.Error:
					icon = SystemIcons.Error;
					break;
				case DialogType.Question:
					icon = SystemIcons.Question;
					break;
				default:
					// Any DialogType other than the four handled values throws here instead of
					// getting a default icon.
					throw new ArgumentOutOfRangeException(nameof(dialogType), dialogType, null);
			}
			using (var memoryStream = new MemoryStream())
			using (var bmp = icon.ToBitmap())
			{
				bmp.Save(memoryStream, ImageFormat.Png);
				// Save leaves the stream positioned at its end, so it is rewound; otherwise the
				// Eto bitmap would find no data to read.
				memoryStream.Position = 0;
				return EtoIconResizer.DoubleSize(new Eto.Drawing.Bitmap(memoryStream));
			}
		}
	}
}
