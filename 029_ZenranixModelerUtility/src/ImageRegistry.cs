/*
 * Keeps a process-wide lookup from a runtime Type to a System.Drawing image and, separately, to an
 * Eto image. Register writes both maps at once, the Get methods read them back and return null for
 * unknown types, and Clear empties both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Utility {
	public static class ImageRegistry {
		private static readonly Dictionary<Type, Eto.Drawing.Image> etoImages = new Dictionary<Type, Eto.Drawing.Image>();
		private static readonly Dictionary<Type, Image> images = new Dictionary<Type, Image>();

		public static void Register(Type type, Image image, Eto.Drawing.Image etoImage = null) {
			if (type == null) {
				throw new ArgumentNullException("type");
			}

			images[type] = image;
			// When etoImage is omitted, null is stored, replacing any Eto image registered earlier
			// for the type.
			etoImages[type] = etoImage;
		}

		public static Eto.Drawing.Image GetEto(Type type) {
			if (type == null) {
				throw new ArgumentNullException("type");
			}

			Eto.Drawing.Image image;
			etoImages.TryGetValue(type, out image);
			return image;
		}

		public static Image Get(Type type) {
			if (type == null) {
				throw new ArgumentNullException("type");
			}

			Image value;
			images.TryGetValue(type, out value);
			return value;
		}

		public static Eto.Drawing.Image GetEto(object obj) {
			if (obj == null) {
				return null;
			}
			return GetEto(obj.GetType());
		}

		public static Image Get(object obj) {
			if (obj == null) {
				return null;
			}
			// An object implementing IDynamicImageProvider may supply its own image; a null from
			// it falls back to the image registered for its type. GetEto makes no such check.
			var provider = obj as IDynamicImageProvider;
			if (provider != null) {
				var image = provider.Image;
				if (image != null) {
					return image;
				}
			}
			// Lookup is by the exact runtime type, so an image registered for a base class or
			// interface is not found.
			return Get(obj.GetType());
		}

		public static void Clear() {
			etoImages.Clear();
			images.Clear();
		}
	}
}
