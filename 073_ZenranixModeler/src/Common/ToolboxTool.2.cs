/*
 * Toolbox entry with a caption, an Eto image, a WinForms image and a factory for the object it
 * creates.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Common {
	public class ToolboxTool : IToolboxElement
	{
		public ToolboxTool(string caption, Eto.Drawing.Image image, Image legacyImage, Func<object> createObject)
		{
			Caption = caption;
			Image = image;
			LegacyImage = legacyImage;
			CreateObjectFunc = createObject;
		}
		
		public Eto.Drawing.Image Image { get; }

		public Image LegacyImage { get; }

		public string Caption { get; }

		public Func<object> CreateObjectFunc { get; }
		/// <summary>
		/// A null factory yields null; the generic form then throws for value types.
		/// </summary>
		public object CreateObject() => CreateObjectFunc?.Invoke();
		public T CreateObject<T>() => (T) CreateObject();
	}
}
