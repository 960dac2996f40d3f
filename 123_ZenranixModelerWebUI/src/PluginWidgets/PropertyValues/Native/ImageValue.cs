/*
 * Holds a plugin widget property value that points at an image, kept in an undo-aware slot, and
 * written to the SDK form as the image's ID string.
 */
using System;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native
{
	[ModelClass("PluginWidgets", "ImageValue")]
	public sealed class ImageValue : PropertyValue
	{
		readonly UndoAware<MxImage> _value;

		/// <summary>
		/// Built as module name, a dollar sign, image name, a dot and the format, e.g.
		/// Main$Logo.png; Value must be set before this is read.
		/// </summary>
		public string FileName => $"{Value.GetModule().Name}${Value.Name}.{Value.GetFormat()}";

		public override void Write(IJsWriter writer, IExportContext context)
		{
			throw new NotSupportedException();
		}

		#region Properties

		[ModelProperty("ValuePointer", RetentionType.Always, StorageType = StorageType.Pointer)]
		public MxImage Value
		{
			get { return _value.Value; }
			// Null is rejected, so once a pointer is assigned it cannot go back to null.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				_value.Value = value;
			}
		}
		#endregion

		#region Model functions

		public ImageValue(PluginWidgetProperty container) : base(container)
		{
			_value = new UndoAware<MxImage>(this, null);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			writer.WritePropertyName("value");
			// Value is null until first assigned, so the ID is read only when an image is present
			// and null is written otherwise.
			writer.WriteValue(Value?.ID.ToString());
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$ImageValue";
		}

		#endregion Model functions
	}
}
