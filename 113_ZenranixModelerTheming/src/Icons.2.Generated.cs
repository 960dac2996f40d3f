/*
 * Exposes embedded icon resources as static images on the partial Icons class, each built by a
 * Lazy factory on first read and cached after that. Most icons come in three loaded forms: a raw
 * image from Zenranix.Common.Image.Load, a default image from the OS-aware loader, and a
 * dark-mode-aware image from the dark-mode-variant loader. The Unscaled, Half, OneAndAHalf and
 * Double properties pass the raw image's resolution divided by 1, 2, 1.5 or 0.5 to SetResolution
 * and then return that same raw instance. A per-icon WithSize method maps an IconSize value to one
 * of these properties and throws NotSupportedException for anything else. Because the scaled
 * properties share and change one raw image per icon, the resolution each one shows depends on
 * which of them were read first. Warnings CS0162 and CS1591 are switched off across the class
 * declarations and restored at the end.
 */
#pragma warning disable CS0162
using System;
using System.Runtime.Versioning;
using Zenranix.Common;

#pragma warning disable CS1591
namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		//// One_Double 
		private static Lazy<System.Drawing.Image> lazy_One_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Unlike the Double properties further down, this one is not derived from a raw image.
			// It loads the separate one_double resource through the OS-aware loader, and no
			// SetResolution call in this code touches it.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "one_double");
			return icon;
		});
		
		/// <summary>
		/// The first read runs the factory above and later reads return the cached image. A
		/// Lazy&lt;T&gt; built from only a factory is thread-safe by default, so concurrent first
		/// reads still load once, and an exception thrown by the loader is cached and rethrown on
		/// every later read.
		/// </summary>
		public static System.Drawing.Image One_Double => lazy_One_Double.Value;

		/// <summary>
		/// Maps an IconSize to the matching One_ property with a chain of equality checks, and the
		/// first match wins. Half, DefaultSize, Unscaled and OneAndAHalf resolve to One_Half, One,
		/// One_Unscaled and One_OneAndAHalf of this class. Double returns the One_Double image
		/// loaded above, and the image behind the chosen property is created on its first request.
		/// </summary>
		public static System.Drawing.Image OneWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.One_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				// DefaultSize returns the plain One property rather than a resized image.
				return Icons.One;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.One_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.One_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.One_Double;
			}

			// Reached for any value not matched above, such as an integer cast to the enum like
			// (IconSize)99. The message carries the method name and the value.
			throw new NotSupportedException($"OneWithSize does not support size {iconSize}");
		}
		//// One_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_One_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Loads the same one resource as the default icon, but through the dark-mode-variant
			// loader. The result is cached in its own Lazy, and OneWithSize never returns it.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "one");
			return icon;
		});
		
		/// <summary>
		/// No size mapping leads to this image, so callers that want the dark-mode-aware form must
		/// read the property directly.
		/// </summary>
		public static System.Drawing.Image One_DarkModeAware => lazy_One_DarkModeAware.Value;

		//// OneWayNavigableAssociation_Raw 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Loaded with the general Zenranix.Common.Image.Load helper, not the OS-aware loader.
			// This single instance is what the Unscaled, Half, OneAndAHalf and Double variants
			// below modify and hand back.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "association_oneway");
			return icon;
		});
		/// <summary>
		/// Public, so code outside the class can read the raw instance as well. Any resolution
		/// already set by a scaled variant is visible through it.
		/// </summary>
		public static System.Drawing.Image OneWayNavigableAssociation_Raw => lazy_OneWayNavigableAssociation_Raw.Value;
		
		//// OneWayNavigableAssociation 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation = new Lazy<System.Drawing.Image>(() =>
		{
			// The default-size icon comes from the OS-aware loader, using the same folder and name
			// as the raw one. The scaled variants below call SetResolution on
			// OneWayNavigableAssociation_Raw, not on this property's value.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "association_oneway");
			return icon;
		});
		
		public static System.Drawing.Image OneWayNavigableAssociation => lazy_OneWayNavigableAssociation.Value;

	//// OneWayNavigableAssociation_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Dividing by 1f leaves both resolutions unchanged, but reading
			// OneWayNavigableAssociation_Raw here still forces the raw image to load. The object
			// returned is the raw instance itself, so it carries whatever resolution the other
			// variants have applied.
			OneWayNavigableAssociation_Raw.SetResolution(OneWayNavigableAssociation_Raw.HorizontalResolution / 1f, OneWayNavigableAssociation_Raw.VerticalResolution / 1f);
			return OneWayNavigableAssociation_Raw;
		});
		
		public static System.Drawing.Image OneWayNavigableAssociation_Unscaled => lazy_OneWayNavigableAssociation_Unscaled.Value;

	//// OneWayNavigableAssociation_Half 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the raw image's current horizontal and vertical resolution, for example 96 to
			// 48, and returns the same raw object. Lazy runs this factory only once, so reading
			// the property again does not halve the value again.
			OneWayNavigableAssociation_Raw.SetResolution(OneWayNavigableAssociation_Raw.HorizontalResolution / 2f, OneWayNavigableAssociation_Raw.VerticalResolution / 2f);
			return OneWayNavigableAssociation_Raw;
		});
		
		public static System.Drawing.Image OneWayNavigableAssociation_Half => lazy_OneWayNavigableAssociation_Half.Value;

	//// OneWayNavigableAssociation_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the current resolution by 1.5 and returns the raw instance: 96 becomes 64,
			// and 72 becomes 48.
			OneWayNavigableAssociation_Raw.SetResolution(OneWayNavigableAssociation_Raw.HorizontalResolution / 1.5f, OneWayNavigableAssociation_Raw.VerticalResolution / 1.5f);
			return OneWayNavigableAssociation_Raw;
		});
		
		public static System.Drawing.Image OneWayNavigableAssociation_OneAndAHalf => lazy_OneWayNavigableAssociation_OneAndAHalf.Value;

	//// OneWayNavigableAssociation_Double 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Dividing by 0.5 doubles the resolution, so 96 becomes 192. The divisions build on
			// each other because they all act on the one raw image. Reading Half and then Double
			// on a freshly loaded 96 image gives 48 and then 96, and both properties then return
			// that object at 96.
			OneWayNavigableAssociation_Raw.SetResolution(OneWayNavigableAssociation_Raw.HorizontalResolution / 0.5f, OneWayNavigableAssociation_Raw.VerticalResolution / 0.5f);
			return OneWayNavigableAssociation_Raw;
		});
		
		public static System.Drawing.Image OneWayNavigableAssociation_Double => lazy_OneWayNavigableAssociation_Double.Value;


		/// <summary>
		/// Resolves an IconSize to one of the variants above. Only DefaultSize returns the OS-aware
		/// image. Half, Unscaled, OneAndAHalf and Double all return the shared raw instance after
		/// its one-time resolution change.
		/// </summary>
		public static System.Drawing.Image OneWayNavigableAssociationWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.OneWayNavigableAssociation_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				// DefaultSize is the only branch here whose image is not the raw instance.
				return Icons.OneWayNavigableAssociation;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.OneWayNavigableAssociation_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.OneWayNavigableAssociation_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.OneWayNavigableAssociation_Double;
			}

			// Any value outside the five checked above ends here with NotSupportedException,
			// including an out-of-range integer cast to the enum.
			throw new NotSupportedException($"OneWayNavigableAssociationWithSize does not support size {iconSize}");
		}
		//// OneWayNavigableAssociation_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_OneWayNavigableAssociation_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Uses the same resource name as the raw and default icons, but goes through the
			// dark-mode-variant loader and is cached in its own slot. The WithSize method above
			// never returns it.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "association_oneway");
			return icon;
		});
		
		public static System.Drawing.Image OneWayNavigableAssociation_DarkModeAware => lazy_OneWayNavigableAssociation_DarkModeAware.Value;

		//// OpenBrowser_Raw 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw OpenBrowser image loaded from the browser_1 resource. The four scaled variants
			// below read this property and change this one object.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "browser_1");
			return icon;
		});
		public static System.Drawing.Image OpenBrowser_Raw => lazy_OpenBrowser_Raw.Value;
		
		//// OpenBrowser 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default icon for browser_1, held in a Lazy separate from the raw image's.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "browser_1");
			return icon;
		});
		
		public static System.Drawing.Image OpenBrowser => lazy_OpenBrowser.Value;

	//// OpenBrowser_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// A divisor of 1f keeps the raw resolution unchanged. The property simply exposes the
			// raw object under the Unscaled name, after first making sure it has loaded.
			OpenBrowser_Raw.SetResolution(OpenBrowser_Raw.HorizontalResolution / 1f, OpenBrowser_Raw.VerticalResolution / 1f);
			return OpenBrowser_Raw;
		});
		
		public static System.Drawing.Image OpenBrowser_Unscaled => lazy_OpenBrowser_Unscaled.Value;

	//// OpenBrowser_Half 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the raw browser_1 image's resolution on the first read only. Later reads
			// return the already-halved object without dividing again.
			OpenBrowser_Raw.SetResolution(OpenBrowser_Raw.HorizontalResolution / 2f, OpenBrowser_Raw.VerticalResolution / 2f);
			return OpenBrowser_Raw;
		});
		
		public static System.Drawing.Image OpenBrowser_Half => lazy_OpenBrowser_Half.Value;

	//// OpenBrowser_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides both resolutions by 1.5 on the first read, so 120 becomes 80.
			OpenBrowser_Raw.SetResolution(OpenBrowser_Raw.HorizontalResolution / 1.5f, OpenBrowser_Raw.VerticalResolution / 1.5f);
			return OpenBrowser_Raw;
		});
		
		public static System.Drawing.Image OpenBrowser_OneAndAHalf => lazy_OpenBrowser_OneAndAHalf.Value;

	//// OpenBrowser_Double 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the raw resolution by dividing by 0.5, for example 96 to 192. If
			// OpenBrowser_Half has already run, the starting value is the halved one.
			OpenBrowser_Raw.SetResolution(OpenBrowser_Raw.HorizontalResolution / 0.5f, OpenBrowser_Raw.VerticalResolution / 0.5f);
			return OpenBrowser_Raw;
		});
		
		public static System.Drawing.Image OpenBrowser_Double => lazy_OpenBrowser_Double.Value;


		/// <summary>
		/// Same five-way mapping as the other WithSize methods, applied to the OpenBrowser
		/// properties. The checks run in the order Half, DefaultSize, Unscaled, OneAndAHalf,
		/// Double.
		/// </summary>
		public static System.Drawing.Image OpenBrowserWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.OpenBrowser_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.OpenBrowser;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.OpenBrowser_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.OpenBrowser_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.OpenBrowser_Double;
			}

			// Thrown for every IconSize value that none of the checks above matched.
			throw new NotSupportedException($"OpenBrowserWithSize does not support size {iconSize}");
		}
		//// OpenBrowser_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_OpenBrowser_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// This dark-mode-aware form loads the resource named link, not browser_1 like the raw
			// and default OpenBrowser images, so its picture comes from a different resource than
			// theirs.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "link");
			return icon;
		});
		
		public static System.Drawing.Image OpenBrowser_DarkModeAware => lazy_OpenBrowser_DarkModeAware.Value;

		//// OpenDocument_Raw 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw open_document image. Unscaled, Half, OneAndAHalf and Double below all return
			// this instance after adjusting its resolution.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "open_document");
			return icon;
		});
		public static System.Drawing.Image OpenDocument_Raw => lazy_OpenDocument_Raw.Value;
		
		//// OpenDocument 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument = new Lazy<System.Drawing.Image>(() =>
		{
			// Default icon from the OS-aware loader. The SetResolution calls below are made on
			// OpenDocument_Raw, not on this value.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "open_document");
			return icon;
		});
		
		public static System.Drawing.Image OpenDocument => lazy_OpenDocument.Value;

	//// OpenDocument_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// A 1f divisor leaves the numbers unchanged, so OpenDocument_Unscaled and
			// OpenDocument_Raw are the same object with the same resolution.
			OpenDocument_Raw.SetResolution(OpenDocument_Raw.HorizontalResolution / 1f, OpenDocument_Raw.VerticalResolution / 1f);
			return OpenDocument_Raw;
		});
		
		public static System.Drawing.Image OpenDocument_Unscaled => lazy_OpenDocument_Unscaled.Value;

	//// OpenDocument_Half 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Worked halving: a raw image at 96 by 96 is set to 48 by 48.
			OpenDocument_Raw.SetResolution(OpenDocument_Raw.HorizontalResolution / 2f, OpenDocument_Raw.VerticalResolution / 2f);
			return OpenDocument_Raw;
		});
		
		public static System.Drawing.Image OpenDocument_Half => lazy_OpenDocument_Half.Value;

	//// OpenDocument_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Horizontal and vertical values are divided separately, so a 96 by 72 image becomes
			// 64 by 48.
			OpenDocument_Raw.SetResolution(OpenDocument_Raw.HorizontalResolution / 1.5f, OpenDocument_Raw.VerticalResolution / 1.5f);
			return OpenDocument_Raw;
		});
		
		public static System.Drawing.Image OpenDocument_OneAndAHalf => lazy_OpenDocument_OneAndAHalf.Value;

	//// OpenDocument_Double 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Each variant's Lazy fires once, so the doubling is applied a single time however
			// often the property is read.
			OpenDocument_Raw.SetResolution(OpenDocument_Raw.HorizontalResolution / 0.5f, OpenDocument_Raw.VerticalResolution / 0.5f);
			return OpenDocument_Raw;
		});
		
		public static System.Drawing.Image OpenDocument_Double => lazy_OpenDocument_Double.Value;


		/// <summary>
		/// Returns one of the five OpenDocument properties for the requested size, loading that
		/// image on the first request.
		/// </summary>
		public static System.Drawing.Image OpenDocumentWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.OpenDocument_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.OpenDocument;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.OpenDocument_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.OpenDocument_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.OpenDocument_Double;
			}

			// Any other IconSize value fails here rather than falling back to a default.
			throw new NotSupportedException($"OpenDocumentWithSize does not support size {iconSize}");
		}
		//// OpenDocument_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_OpenDocument_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware open_document icon, loaded and cached apart from the raw and default
			// ones.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "open_document");
			return icon;
		});
		
		public static System.Drawing.Image OpenDocument_DarkModeAware => lazy_OpenDocument_DarkModeAware.Value;

		//// PaddingBottom_Raw 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw image for the paddngbottom resource. Its resolution is what the PaddingBottom
			// scaled variants below change.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "paddngbottom");
			return icon;
		});
		public static System.Drawing.Image PaddingBottom_Raw => lazy_PaddingBottom_Raw.Value;
		
		//// PaddingBottom 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default for paddngbottom. This is what PaddingBottomWithSize returns for
			// DefaultSize.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "paddngbottom");
			return icon;
		});
		
		public static System.Drawing.Image PaddingBottom => lazy_PaddingBottom.Value;

	//// PaddingBottom_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Unchanged resolution, since the divisor is 1f. Reading this property still triggers
			// the raw load if nothing has read PaddingBottom_Raw yet.
			PaddingBottom_Raw.SetResolution(PaddingBottom_Raw.HorizontalResolution / 1f, PaddingBottom_Raw.VerticalResolution / 1f);
			return PaddingBottom_Raw;
		});
		
		public static System.Drawing.Image PaddingBottom_Unscaled => lazy_PaddingBottom_Unscaled.Value;

	//// PaddingBottom_Half 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// The resolution is halved from whatever value the shared raw image holds when this
			// factory first runs.
			PaddingBottom_Raw.SetResolution(PaddingBottom_Raw.HorizontalResolution / 2f, PaddingBottom_Raw.VerticalResolution / 2f);
			return PaddingBottom_Raw;
		});
		
		public static System.Drawing.Image PaddingBottom_Half => lazy_PaddingBottom_Half.Value;

	//// PaddingBottom_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides by 1.5 on first read; a 144 resolution becomes 96.
			PaddingBottom_Raw.SetResolution(PaddingBottom_Raw.HorizontalResolution / 1.5f, PaddingBottom_Raw.VerticalResolution / 1.5f);
			return PaddingBottom_Raw;
		});
		
		public static System.Drawing.Image PaddingBottom_OneAndAHalf => lazy_PaddingBottom_OneAndAHalf.Value;

	//// PaddingBottom_Double 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Multiplies the resolution by two through a division by 0.5.
			PaddingBottom_Raw.SetResolution(PaddingBottom_Raw.HorizontalResolution / 0.5f, PaddingBottom_Raw.VerticalResolution / 0.5f);
			return PaddingBottom_Raw;
		});
		
		public static System.Drawing.Image PaddingBottom_Double => lazy_PaddingBottom_Double.Value;


		/// <summary>
		/// Ordered checks: the first equal value returns, and the image behind it loads lazily at
		/// that moment.
		/// </summary>
		public static System.Drawing.Image PaddingBottomWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PaddingBottom_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PaddingBottom;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PaddingBottom_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PaddingBottom_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PaddingBottom_Double;
			}

			// Unmatched sizes, such as an undefined enum value, throw instead of returning null.
			throw new NotSupportedException($"PaddingBottomWithSize does not support size {iconSize}");
		}
		//// PaddingBottom_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PaddingBottom_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// The dark-mode-variant load of paddngbottom is kept separate from the raw and default
			// images and is not reachable through PaddingBottomWithSize.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "paddngbottom");
			return icon;
		});
		
		public static System.Drawing.Image PaddingBottom_DarkModeAware => lazy_PaddingBottom_DarkModeAware.Value;

		//// PaddingLeft_Raw 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw paddingleft image, shared by the four scaled PaddingLeft variants below.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingleft");
			return icon;
		});
		public static System.Drawing.Image PaddingLeft_Raw => lazy_PaddingLeft_Raw.Value;
		
		//// PaddingLeft 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft = new Lazy<System.Drawing.Image>(() =>
		{
			// Default PaddingLeft icon from the OS-aware loader, cached independently of
			// PaddingLeft_Raw.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingleft");
			return icon;
		});
		
		public static System.Drawing.Image PaddingLeft => lazy_PaddingLeft.Value;

	//// PaddingLeft_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Calling SetResolution with the values unchanged makes this variant the raw instance
			// as it currently stands.
			PaddingLeft_Raw.SetResolution(PaddingLeft_Raw.HorizontalResolution / 1f, PaddingLeft_Raw.VerticalResolution / 1f);
			return PaddingLeft_Raw;
		});
		
		public static System.Drawing.Image PaddingLeft_Unscaled => lazy_PaddingLeft_Unscaled.Value;

	//// PaddingLeft_Half 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// First read halves the shared raw image's resolution. For a 96 image, both
			// PaddingLeft_Half and PaddingLeft_Raw then report 48.
			PaddingLeft_Raw.SetResolution(PaddingLeft_Raw.HorizontalResolution / 2f, PaddingLeft_Raw.VerticalResolution / 2f);
			return PaddingLeft_Raw;
		});
		
		public static System.Drawing.Image PaddingLeft_Half => lazy_PaddingLeft_Half.Value;

	//// PaddingLeft_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides by 1.5 and returns the raw object; the result depends on which other
			// variants have already run.
			PaddingLeft_Raw.SetResolution(PaddingLeft_Raw.HorizontalResolution / 1.5f, PaddingLeft_Raw.VerticalResolution / 1.5f);
			return PaddingLeft_Raw;
		});
		
		public static System.Drawing.Image PaddingLeft_OneAndAHalf => lazy_PaddingLeft_OneAndAHalf.Value;

	//// PaddingLeft_Double 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubling step (division by 0.5) on the shared raw instance, applied once.
			PaddingLeft_Raw.SetResolution(PaddingLeft_Raw.HorizontalResolution / 0.5f, PaddingLeft_Raw.VerticalResolution / 0.5f);
			return PaddingLeft_Raw;
		});
		
		public static System.Drawing.Image PaddingLeft_Double => lazy_PaddingLeft_Double.Value;


		/// <summary>
		/// Size lookup for PaddingLeft following the same order and fallback as the other WithSize
		/// methods.
		/// </summary>
		public static System.Drawing.Image PaddingLeftWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PaddingLeft_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PaddingLeft;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PaddingLeft_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PaddingLeft_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PaddingLeft_Double;
			}

			// Raised for any IconSize not covered by the five checks.
			throw new NotSupportedException($"PaddingLeftWithSize does not support size {iconSize}");
		}
		//// PaddingLeft_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PaddingLeft_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware paddingleft icon, obtainable only through this property.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingleft");
			return icon;
		});
		
		public static System.Drawing.Image PaddingLeft_DarkModeAware => lazy_PaddingLeft_DarkModeAware.Value;

		//// PaddingRight_Raw 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw paddingright image loaded by the general helper. The scaled PaddingRight
			// variants below return this object.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingright");
			return icon;
		});
		public static System.Drawing.Image PaddingRight_Raw => lazy_PaddingRight_Raw.Value;
		
		//// PaddingRight 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PaddingRight icon, returned for DefaultSize.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingright");
			return icon;
		});
		
		public static System.Drawing.Image PaddingRight => lazy_PaddingRight.Value;

	//// PaddingRight_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Division by 1f, so the raw resolution is left as found.
			PaddingRight_Raw.SetResolution(PaddingRight_Raw.HorizontalResolution / 1f, PaddingRight_Raw.VerticalResolution / 1f);
			return PaddingRight_Raw;
		});
		
		public static System.Drawing.Image PaddingRight_Unscaled => lazy_PaddingRight_Unscaled.Value;

	//// PaddingRight_Half 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves resolution on first access, for example 96 to 48.
			PaddingRight_Raw.SetResolution(PaddingRight_Raw.HorizontalResolution / 2f, PaddingRight_Raw.VerticalResolution / 2f);
			return PaddingRight_Raw;
		});
		
		public static System.Drawing.Image PaddingRight_Half => lazy_PaddingRight_Half.Value;

	//// PaddingRight_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Division by 1.5, for example 96 to 64.
			PaddingRight_Raw.SetResolution(PaddingRight_Raw.HorizontalResolution / 1.5f, PaddingRight_Raw.VerticalResolution / 1.5f);
			return PaddingRight_Raw;
		});
		
		public static System.Drawing.Image PaddingRight_OneAndAHalf => lazy_PaddingRight_OneAndAHalf.Value;

	//// PaddingRight_Double 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Division by 0.5 doubles the value, for example 48 to 96 if the Half variant ran
			// first.
			PaddingRight_Raw.SetResolution(PaddingRight_Raw.HorizontalResolution / 0.5f, PaddingRight_Raw.VerticalResolution / 0.5f);
			return PaddingRight_Raw;
		});
		
		public static System.Drawing.Image PaddingRight_Double => lazy_PaddingRight_Double.Value;


		/// <summary>
		/// Picks the PaddingRight property for the requested size; the four non-default branches
		/// all yield the same raw instance.
		/// </summary>
		public static System.Drawing.Image PaddingRightWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PaddingRight_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PaddingRight;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PaddingRight_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PaddingRight_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PaddingRight_Double;
			}

			// Unsupported sizes end here with a message that includes the value.
			throw new NotSupportedException($"PaddingRightWithSize does not support size {iconSize}");
		}
		//// PaddingRight_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PaddingRight_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-variant load of paddingright, cached separately.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingright");
			return icon;
		});
		
		public static System.Drawing.Image PaddingRight_DarkModeAware => lazy_PaddingRight_DarkModeAware.Value;

		//// PaddingTop_Raw 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw paddingtop image, the shared target of the SetResolution calls below.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingtop");
			return icon;
		});
		public static System.Drawing.Image PaddingTop_Raw => lazy_PaddingTop_Raw.Value;
		
		//// PaddingTop 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PaddingTop icon, loaded once on first read.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingtop");
			return icon;
		});
		
		public static System.Drawing.Image PaddingTop => lazy_PaddingTop.Value;

	//// PaddingTop_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Leaves the resolution as it is and hands back PaddingTop_Raw.
			PaddingTop_Raw.SetResolution(PaddingTop_Raw.HorizontalResolution / 1f, PaddingTop_Raw.VerticalResolution / 1f);
			return PaddingTop_Raw;
		});
		
		public static System.Drawing.Image PaddingTop_Unscaled => lazy_PaddingTop_Unscaled.Value;

	//// PaddingTop_Half 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halving of the shared raw resolution, run once per process because of the Lazy
			// wrapper.
			PaddingTop_Raw.SetResolution(PaddingTop_Raw.HorizontalResolution / 2f, PaddingTop_Raw.VerticalResolution / 2f);
			return PaddingTop_Raw;
		});
		
		public static System.Drawing.Image PaddingTop_Half => lazy_PaddingTop_Half.Value;

	//// PaddingTop_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the current raw resolution by 1.5 and returns the raw image.
			PaddingTop_Raw.SetResolution(PaddingTop_Raw.HorizontalResolution / 1.5f, PaddingTop_Raw.VerticalResolution / 1.5f);
			return PaddingTop_Raw;
		});
		
		public static System.Drawing.Image PaddingTop_OneAndAHalf => lazy_PaddingTop_OneAndAHalf.Value;

	//// PaddingTop_Double 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the current raw resolution. The starting value is whatever earlier variants
			// left behind.
			PaddingTop_Raw.SetResolution(PaddingTop_Raw.HorizontalResolution / 0.5f, PaddingTop_Raw.VerticalResolution / 0.5f);
			return PaddingTop_Raw;
		});
		
		public static System.Drawing.Image PaddingTop_Double => lazy_PaddingTop_Double.Value;


		/// <summary>
		/// Maps IconSize to a PaddingTop image, checking Half first and Double last.
		/// </summary>
		public static System.Drawing.Image PaddingTopWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PaddingTop_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PaddingTop;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PaddingTop_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PaddingTop_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PaddingTop_Double;
			}

			// Fallback for IconSize values with no branch above.
			throw new NotSupportedException($"PaddingTopWithSize does not support size {iconSize}");
		}
		//// PaddingTop_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PaddingTop_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// PaddingTop dark-mode-aware icon; no WithSize branch returns it.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "paddingtop");
			return icon;
		});
		
		public static System.Drawing.Image PaddingTop_DarkModeAware => lazy_PaddingTop_DarkModeAware.Value;

		//// Page_Raw 
		private static Lazy<System.Drawing.Image> lazy_Page_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page image. Page_Unscaled, Page_Half, Page_OneAndAHalf and Page_Double all
			// return this instance.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page");
			return icon;
		});
		public static System.Drawing.Image Page_Raw => lazy_Page_Raw.Value;
		
		//// Page 
		private static Lazy<System.Drawing.Image> lazy_Page = new Lazy<System.Drawing.Image>(() =>
		{
			// Default Page icon from the OS-aware loader. The scaled variants never call
			// SetResolution on this value.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page");
			return icon;
		});
		
		public static System.Drawing.Image Page => lazy_Page.Value;

	//// Page_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_Page_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// The 1f division keeps the values, so this is the raw page image by another name.
			Page_Raw.SetResolution(Page_Raw.HorizontalResolution / 1f, Page_Raw.VerticalResolution / 1f);
			return Page_Raw;
		});
		
		public static System.Drawing.Image Page_Unscaled => lazy_Page_Unscaled.Value;

	//// Page_Half 
		private static Lazy<System.Drawing.Image> lazy_Page_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the raw page image's resolution the first time it is read.
			Page_Raw.SetResolution(Page_Raw.HorizontalResolution / 2f, Page_Raw.VerticalResolution / 2f);
			return Page_Raw;
		});
		
		public static System.Drawing.Image Page_Half => lazy_Page_Half.Value;

	//// Page_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_Page_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// A 1.5 divisor turns 96 into 64 on the shared raw image.
			Page_Raw.SetResolution(Page_Raw.HorizontalResolution / 1.5f, Page_Raw.VerticalResolution / 1.5f);
			return Page_Raw;
		});
		
		public static System.Drawing.Image Page_OneAndAHalf => lazy_Page_OneAndAHalf.Value;

	//// Page_Double 
		private static Lazy<System.Drawing.Image> lazy_Page_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// A 0.5 divisor turns 96 into 192 on the shared raw image.
			Page_Raw.SetResolution(Page_Raw.HorizontalResolution / 0.5f, Page_Raw.VerticalResolution / 0.5f);
			return Page_Raw;
		});
		
		public static System.Drawing.Image Page_Double => lazy_Page_Double.Value;


		/// <summary>
		/// Returns the Page image for a size, or throws for values outside the five handled.
		/// </summary>
		public static System.Drawing.Image PageWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.Page_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.Page;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.Page_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.Page_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.Page_Double;
			}

			// Reached only when none of the five equality checks matched.
			throw new NotSupportedException($"PageWithSize does not support size {iconSize}");
		}
		//// Page_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_Page_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page icon, cached in its own Lazy.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page");
			return icon;
		});
		
		public static System.Drawing.Image Page_DarkModeAware => lazy_Page_DarkModeAware.Value;

		//// PageAdd_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageAdd_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_add image, which the PageAdd scaled variants adjust and return.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_add");
			return icon;
		});
		public static System.Drawing.Image PageAdd_Raw => lazy_PageAdd_Raw.Value;
		
		//// PageAdd 
		private static Lazy<System.Drawing.Image> lazy_PageAdd = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageAdd icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_add");
			return icon;
		});
		
		public static System.Drawing.Image PageAdd => lazy_PageAdd.Value;

	//// PageAdd_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageAdd_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Unscaled keeps the current resolution and exposes the raw object.
			PageAdd_Raw.SetResolution(PageAdd_Raw.HorizontalResolution / 1f, PageAdd_Raw.VerticalResolution / 1f);
			return PageAdd_Raw;
		});
		
		public static System.Drawing.Image PageAdd_Unscaled => lazy_PageAdd_Unscaled.Value;

	//// PageAdd_Half 
		private static Lazy<System.Drawing.Image> lazy_PageAdd_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the raw resolution by two on first read.
			PageAdd_Raw.SetResolution(PageAdd_Raw.HorizontalResolution / 2f, PageAdd_Raw.VerticalResolution / 2f);
			return PageAdd_Raw;
		});
		
		public static System.Drawing.Image PageAdd_Half => lazy_PageAdd_Half.Value;

	//// PageAdd_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageAdd_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the raw resolution by 1.5 on first read.
			PageAdd_Raw.SetResolution(PageAdd_Raw.HorizontalResolution / 1.5f, PageAdd_Raw.VerticalResolution / 1.5f);
			return PageAdd_Raw;
		});
		
		public static System.Drawing.Image PageAdd_OneAndAHalf => lazy_PageAdd_OneAndAHalf.Value;

	//// PageAdd_Double 
		private static Lazy<System.Drawing.Image> lazy_PageAdd_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the raw resolution by 0.5, which doubles it, on first read.
			PageAdd_Raw.SetResolution(PageAdd_Raw.HorizontalResolution / 0.5f, PageAdd_Raw.VerticalResolution / 0.5f);
			return PageAdd_Raw;
		});
		
		public static System.Drawing.Image PageAdd_Double => lazy_PageAdd_Double.Value;


		/// <summary>
		/// Same dispatch pattern as the other WithSize methods, over the PageAdd properties.
		/// </summary>
		public static System.Drawing.Image PageAddWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageAdd_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageAdd;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageAdd_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageAdd_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageAdd_Double;
			}

			// NotSupportedException for any size with no matching branch.
			throw new NotSupportedException($"PageAddWithSize does not support size {iconSize}");
		}
		//// PageAdd_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageAdd_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-variant load of page_add, separate from the two other loaded forms.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_add");
			return icon;
		});
		
		public static System.Drawing.Image PageAdd_DarkModeAware => lazy_PageAdd_DarkModeAware.Value;

		//// PageBreak_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageBreak_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_pagebreak image, the one object behind every scaled PageBreak property.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_pagebreak");
			return icon;
		});
		public static System.Drawing.Image PageBreak_Raw => lazy_PageBreak_Raw.Value;
		
		//// PageBreak 
		private static Lazy<System.Drawing.Image> lazy_PageBreak = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageBreak icon, returned for DefaultSize.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_pagebreak");
			return icon;
		});
		
		public static System.Drawing.Image PageBreak => lazy_PageBreak.Value;

	//// PageBreak_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageBreak_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Divisor of 1f, so no change to the resolution values.
			PageBreak_Raw.SetResolution(PageBreak_Raw.HorizontalResolution / 1f, PageBreak_Raw.VerticalResolution / 1f);
			return PageBreak_Raw;
		});
		
		public static System.Drawing.Image PageBreak_Unscaled => lazy_PageBreak_Unscaled.Value;

	//// PageBreak_Half 
		private static Lazy<System.Drawing.Image> lazy_PageBreak_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halving applied to the shared raw image exactly once.
			PageBreak_Raw.SetResolution(PageBreak_Raw.HorizontalResolution / 2f, PageBreak_Raw.VerticalResolution / 2f);
			return PageBreak_Raw;
		});
		
		public static System.Drawing.Image PageBreak_Half => lazy_PageBreak_Half.Value;

	//// PageBreak_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageBreak_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Scales the resolution by 1/1.5; a 72 value becomes 48.
			PageBreak_Raw.SetResolution(PageBreak_Raw.HorizontalResolution / 1.5f, PageBreak_Raw.VerticalResolution / 1.5f);
			return PageBreak_Raw;
		});
		
		public static System.Drawing.Image PageBreak_OneAndAHalf => lazy_PageBreak_OneAndAHalf.Value;

	//// PageBreak_Double 
		private static Lazy<System.Drawing.Image> lazy_PageBreak_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Scales the resolution by 2; a 72 value becomes 144.
			PageBreak_Raw.SetResolution(PageBreak_Raw.HorizontalResolution / 0.5f, PageBreak_Raw.VerticalResolution / 0.5f);
			return PageBreak_Raw;
		});
		
		public static System.Drawing.Image PageBreak_Double => lazy_PageBreak_Double.Value;


		/// <summary>
		/// Looks up the PageBreak image for the requested size.
		/// </summary>
		public static System.Drawing.Image PageBreakWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageBreak_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageBreak;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageBreak_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageBreak_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageBreak_Double;
			}

			// Any unhandled size throws here.
			throw new NotSupportedException($"PageBreakWithSize does not support size {iconSize}");
		}
		//// PageBreak_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageBreak_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_pagebreak icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_pagebreak");
			return icon;
		});
		
		public static System.Drawing.Image PageBreak_DarkModeAware => lazy_PageBreak_DarkModeAware.Value;

		//// PageCheckmark_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_checkmark image, shared by the PageCheckmark scaled variants.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_checkmark");
			return icon;
		});
		public static System.Drawing.Image PageCheckmark_Raw => lazy_PageCheckmark_Raw.Value;
		
		//// PageCheckmark 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageCheckmark icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_checkmark");
			return icon;
		});
		
		public static System.Drawing.Image PageCheckmark => lazy_PageCheckmark.Value;

	//// PageCheckmark_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Returns PageCheckmark_Raw with its resolution unchanged.
			PageCheckmark_Raw.SetResolution(PageCheckmark_Raw.HorizontalResolution / 1f, PageCheckmark_Raw.VerticalResolution / 1f);
			return PageCheckmark_Raw;
		});
		
		public static System.Drawing.Image PageCheckmark_Unscaled => lazy_PageCheckmark_Unscaled.Value;

	//// PageCheckmark_Half 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the shared raw resolution on the first read of this property.
			PageCheckmark_Raw.SetResolution(PageCheckmark_Raw.HorizontalResolution / 2f, PageCheckmark_Raw.VerticalResolution / 2f);
			return PageCheckmark_Raw;
		});
		
		public static System.Drawing.Image PageCheckmark_Half => lazy_PageCheckmark_Half.Value;

	//// PageCheckmark_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides by 1.5; the result is a float, so 100 gives about 66.67.
			PageCheckmark_Raw.SetResolution(PageCheckmark_Raw.HorizontalResolution / 1.5f, PageCheckmark_Raw.VerticalResolution / 1.5f);
			return PageCheckmark_Raw;
		});
		
		public static System.Drawing.Image PageCheckmark_OneAndAHalf => lazy_PageCheckmark_OneAndAHalf.Value;

	//// PageCheckmark_Double 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the shared raw resolution once.
			PageCheckmark_Raw.SetResolution(PageCheckmark_Raw.HorizontalResolution / 0.5f, PageCheckmark_Raw.VerticalResolution / 0.5f);
			return PageCheckmark_Raw;
		});
		
		public static System.Drawing.Image PageCheckmark_Double => lazy_PageCheckmark_Double.Value;


		/// <summary>
		/// Chooses among the five PageCheckmark properties by equality checks in a fixed order.
		/// </summary>
		public static System.Drawing.Image PageCheckmarkWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageCheckmark_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageCheckmark;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageCheckmark_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageCheckmark_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageCheckmark_Double;
			}

			// Thrown when iconSize matches none of the branches.
			throw new NotSupportedException($"PageCheckmarkWithSize does not support size {iconSize}");
		}
		//// PageCheckmark_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageCheckmark_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_checkmark icon, reachable only through this property.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_checkmark");
			return icon;
		});
		
		public static System.Drawing.Image PageCheckmark_DarkModeAware => lazy_PageCheckmark_DarkModeAware.Value;

		//// PageDownload_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageDownload_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_download image loaded by Zenranix.Common.Image.Load.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_download");
			return icon;
		});
		public static System.Drawing.Image PageDownload_Raw => lazy_PageDownload_Raw.Value;
		
		//// PageDownload 
		private static Lazy<System.Drawing.Image> lazy_PageDownload = new Lazy<System.Drawing.Image>(() =>
		{
			// Default PageDownload icon from the OS-aware loader.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_download");
			return icon;
		});
		
		public static System.Drawing.Image PageDownload => lazy_PageDownload.Value;

	//// PageDownload_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageDownload_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// The unscaled variant is the raw instance with its current resolution.
			PageDownload_Raw.SetResolution(PageDownload_Raw.HorizontalResolution / 1f, PageDownload_Raw.VerticalResolution / 1f);
			return PageDownload_Raw;
		});
		
		public static System.Drawing.Image PageDownload_Unscaled => lazy_PageDownload_Unscaled.Value;

	//// PageDownload_Half 
		private static Lazy<System.Drawing.Image> lazy_PageDownload_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Half: divides the current resolution by 2.
			PageDownload_Raw.SetResolution(PageDownload_Raw.HorizontalResolution / 2f, PageDownload_Raw.VerticalResolution / 2f);
			return PageDownload_Raw;
		});
		
		public static System.Drawing.Image PageDownload_Half => lazy_PageDownload_Half.Value;

	//// PageDownload_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageDownload_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// OneAndAHalf: divides the current resolution by 1.5.
			PageDownload_Raw.SetResolution(PageDownload_Raw.HorizontalResolution / 1.5f, PageDownload_Raw.VerticalResolution / 1.5f);
			return PageDownload_Raw;
		});
		
		public static System.Drawing.Image PageDownload_OneAndAHalf => lazy_PageDownload_OneAndAHalf.Value;

	//// PageDownload_Double 
		private static Lazy<System.Drawing.Image> lazy_PageDownload_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Double: divides by 0.5, doubling the current resolution.
			PageDownload_Raw.SetResolution(PageDownload_Raw.HorizontalResolution / 0.5f, PageDownload_Raw.VerticalResolution / 0.5f);
			return PageDownload_Raw;
		});
		
		public static System.Drawing.Image PageDownload_Double => lazy_PageDownload_Double.Value;


		/// <summary>
		/// Returns the PageDownload image that matches the requested IconSize.
		/// </summary>
		public static System.Drawing.Image PageDownloadWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageDownload_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageDownload;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageDownload_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageDownload_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageDownload_Double;
			}

			// Unsupported sizes raise NotSupportedException instead of returning null.
			throw new NotSupportedException($"PageDownloadWithSize does not support size {iconSize}");
		}
		//// PageDownload_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageDownload_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_download icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_download");
			return icon;
		});
		
		public static System.Drawing.Image PageDownload_DarkModeAware => lazy_PageDownload_DarkModeAware.Value;

		//// PageExcel_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageExcel_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_msexcel image, adjusted in place by the PageExcel scaled variants.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_msexcel");
			return icon;
		});
		public static System.Drawing.Image PageExcel_Raw => lazy_PageExcel_Raw.Value;
		
		//// PageExcel 
		private static Lazy<System.Drawing.Image> lazy_PageExcel = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageExcel icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_msexcel");
			return icon;
		});
		
		public static System.Drawing.Image PageExcel => lazy_PageExcel.Value;

	//// PageExcel_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageExcel_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// No change to the resolution; the property returns the raw instance.
			PageExcel_Raw.SetResolution(PageExcel_Raw.HorizontalResolution / 1f, PageExcel_Raw.VerticalResolution / 1f);
			return PageExcel_Raw;
		});
		
		public static System.Drawing.Image PageExcel_Unscaled => lazy_PageExcel_Unscaled.Value;

	//// PageExcel_Half 
		private static Lazy<System.Drawing.Image> lazy_PageExcel_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the raw resolution once; a 96 image reports 48 afterwards through both this
			// property and PageExcel_Raw.
			PageExcel_Raw.SetResolution(PageExcel_Raw.HorizontalResolution / 2f, PageExcel_Raw.VerticalResolution / 2f);
			return PageExcel_Raw;
		});
		
		public static System.Drawing.Image PageExcel_Half => lazy_PageExcel_Half.Value;

	//// PageExcel_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageExcel_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides by 1.5 once on first read.
			PageExcel_Raw.SetResolution(PageExcel_Raw.HorizontalResolution / 1.5f, PageExcel_Raw.VerticalResolution / 1.5f);
			return PageExcel_Raw;
		});
		
		public static System.Drawing.Image PageExcel_OneAndAHalf => lazy_PageExcel_OneAndAHalf.Value;

	//// PageExcel_Double 
		private static Lazy<System.Drawing.Image> lazy_PageExcel_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles once on first read via the 0.5 divisor.
			PageExcel_Raw.SetResolution(PageExcel_Raw.HorizontalResolution / 0.5f, PageExcel_Raw.VerticalResolution / 0.5f);
			return PageExcel_Raw;
		});
		
		public static System.Drawing.Image PageExcel_Double => lazy_PageExcel_Double.Value;


		/// <summary>
		/// IconSize dispatch for PageExcel, identical in order to the other WithSize methods.
		/// </summary>
		public static System.Drawing.Image PageExcelWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageExcel_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageExcel;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageExcel_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageExcel_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageExcel_Double;
			}

			// Fallback error for unhandled sizes.
			throw new NotSupportedException($"PageExcelWithSize does not support size {iconSize}");
		}
		//// PageExcel_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageExcel_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_msexcel icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_msexcel");
			return icon;
		});
		
		public static System.Drawing.Image PageExcel_DarkModeAware => lazy_PageExcel_DarkModeAware.Value;

		//// PageNumber_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageNumber_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_number image. The scaled PageNumber properties all return this object.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_number");
			return icon;
		});
		public static System.Drawing.Image PageNumber_Raw => lazy_PageNumber_Raw.Value;
		
		//// PageNumber 
		private static Lazy<System.Drawing.Image> lazy_PageNumber = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageNumber icon, independent of the raw load.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_number");
			return icon;
		});
		
		public static System.Drawing.Image PageNumber => lazy_PageNumber.Value;

	//// PageNumber_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageNumber_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Keeps the raw resolution (division by 1f).
			PageNumber_Raw.SetResolution(PageNumber_Raw.HorizontalResolution / 1f, PageNumber_Raw.VerticalResolution / 1f);
			return PageNumber_Raw;
		});
		
		public static System.Drawing.Image PageNumber_Unscaled => lazy_PageNumber_Unscaled.Value;

	//// PageNumber_Half 
		private static Lazy<System.Drawing.Image> lazy_PageNumber_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the shared resolution on first access.
			PageNumber_Raw.SetResolution(PageNumber_Raw.HorizontalResolution / 2f, PageNumber_Raw.VerticalResolution / 2f);
			return PageNumber_Raw;
		});
		
		public static System.Drawing.Image PageNumber_Half => lazy_PageNumber_Half.Value;

	//// PageNumber_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageNumber_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the shared resolution by 1.5 on first access.
			PageNumber_Raw.SetResolution(PageNumber_Raw.HorizontalResolution / 1.5f, PageNumber_Raw.VerticalResolution / 1.5f);
			return PageNumber_Raw;
		});
		
		public static System.Drawing.Image PageNumber_OneAndAHalf => lazy_PageNumber_OneAndAHalf.Value;

	//// PageNumber_Double 
		private static Lazy<System.Drawing.Image> lazy_PageNumber_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the shared resolution on first access.
			PageNumber_Raw.SetResolution(PageNumber_Raw.HorizontalResolution / 0.5f, PageNumber_Raw.VerticalResolution / 0.5f);
			return PageNumber_Raw;
		});
		
		public static System.Drawing.Image PageNumber_Double => lazy_PageNumber_Double.Value;


		/// <summary>
		/// Selects the PageNumber image for the given size.
		/// </summary>
		public static System.Drawing.Image PageNumberWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageNumber_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageNumber;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageNumber_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageNumber_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageNumber_Double;
			}

			// No matching size, so an exception carries the method name and value.
			throw new NotSupportedException($"PageNumberWithSize does not support size {iconSize}");
		}
		//// PageNumber_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageNumber_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_number icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_number");
			return icon;
		});
		
		public static System.Drawing.Image PageNumber_DarkModeAware => lazy_PageNumber_DarkModeAware.Value;

		//// PageOpen_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageOpen_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw image for the page_open_24x resource, which the PageOpen scaled variants modify.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_open_24x");
			return icon;
		});
		public static System.Drawing.Image PageOpen_Raw => lazy_PageOpen_Raw.Value;
		
		//// PageOpen 
		private static Lazy<System.Drawing.Image> lazy_PageOpen = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageOpen icon for the same resource.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_open_24x");
			return icon;
		});
		
		public static System.Drawing.Image PageOpen => lazy_PageOpen.Value;

	//// PageOpen_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageOpen_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Returns the raw page_open_24x image without changing its resolution.
			PageOpen_Raw.SetResolution(PageOpen_Raw.HorizontalResolution / 1f, PageOpen_Raw.VerticalResolution / 1f);
			return PageOpen_Raw;
		});
		
		public static System.Drawing.Image PageOpen_Unscaled => lazy_PageOpen_Unscaled.Value;

	//// PageOpen_Half 
		private static Lazy<System.Drawing.Image> lazy_PageOpen_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the raw resolution the first time this is read.
			PageOpen_Raw.SetResolution(PageOpen_Raw.HorizontalResolution / 2f, PageOpen_Raw.VerticalResolution / 2f);
			return PageOpen_Raw;
		});
		
		public static System.Drawing.Image PageOpen_Half => lazy_PageOpen_Half.Value;

	//// PageOpen_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageOpen_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the raw resolution by 1.5 the first time this is read.
			PageOpen_Raw.SetResolution(PageOpen_Raw.HorizontalResolution / 1.5f, PageOpen_Raw.VerticalResolution / 1.5f);
			return PageOpen_Raw;
		});
		
		public static System.Drawing.Image PageOpen_OneAndAHalf => lazy_PageOpen_OneAndAHalf.Value;

	//// PageOpen_Double 
		private static Lazy<System.Drawing.Image> lazy_PageOpen_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the raw resolution the first time this is read.
			PageOpen_Raw.SetResolution(PageOpen_Raw.HorizontalResolution / 0.5f, PageOpen_Raw.VerticalResolution / 0.5f);
			return PageOpen_Raw;
		});
		
		public static System.Drawing.Image PageOpen_Double => lazy_PageOpen_Double.Value;


		/// <summary>
		/// Maps IconSize to the PageOpen properties.
		/// </summary>
		public static System.Drawing.Image PageOpenWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageOpen_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageOpen;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageOpen_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageOpen_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageOpen_Double;
			}

			// Sizes outside the handled five are rejected here.
			throw new NotSupportedException($"PageOpenWithSize does not support size {iconSize}");
		}
		//// PageOpen_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageOpen_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_open_24x icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_open_24x");
			return icon;
		});
		
		public static System.Drawing.Image PageOpen_DarkModeAware => lazy_PageOpen_DarkModeAware.Value;

		//// PageStyling_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageStyling_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_different_colours image, backing every scaled PageStyling property.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_different_colours");
			return icon;
		});
		public static System.Drawing.Image PageStyling_Raw => lazy_PageStyling_Raw.Value;
		
		//// PageStyling 
		private static Lazy<System.Drawing.Image> lazy_PageStyling = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageStyling icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_different_colours");
			return icon;
		});
		
		public static System.Drawing.Image PageStyling => lazy_PageStyling.Value;

	//// PageStyling_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageStyling_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Unscaled: same object as PageStyling_Raw, resolution left as is.
			PageStyling_Raw.SetResolution(PageStyling_Raw.HorizontalResolution / 1f, PageStyling_Raw.VerticalResolution / 1f);
			return PageStyling_Raw;
		});
		
		public static System.Drawing.Image PageStyling_Unscaled => lazy_PageStyling_Unscaled.Value;

	//// PageStyling_Half 
		private static Lazy<System.Drawing.Image> lazy_PageStyling_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the resolution of the shared raw image once.
			PageStyling_Raw.SetResolution(PageStyling_Raw.HorizontalResolution / 2f, PageStyling_Raw.VerticalResolution / 2f);
			return PageStyling_Raw;
		});
		
		public static System.Drawing.Image PageStyling_Half => lazy_PageStyling_Half.Value;

	//// PageStyling_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageStyling_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the resolution of the shared raw image by 1.5 once.
			PageStyling_Raw.SetResolution(PageStyling_Raw.HorizontalResolution / 1.5f, PageStyling_Raw.VerticalResolution / 1.5f);
			return PageStyling_Raw;
		});
		
		public static System.Drawing.Image PageStyling_OneAndAHalf => lazy_PageStyling_OneAndAHalf.Value;

	//// PageStyling_Double 
		private static Lazy<System.Drawing.Image> lazy_PageStyling_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the resolution of the shared raw image once.
			PageStyling_Raw.SetResolution(PageStyling_Raw.HorizontalResolution / 0.5f, PageStyling_Raw.VerticalResolution / 0.5f);
			return PageStyling_Raw;
		});
		
		public static System.Drawing.Image PageStyling_Double => lazy_PageStyling_Double.Value;


		/// <summary>
		/// Chooses the PageStyling image for a size; only DefaultSize yields a different object
		/// from the raw one.
		/// </summary>
		public static System.Drawing.Image PageStylingWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageStyling_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageStyling;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageStyling_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageStyling_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageStyling_Double;
			}

			// Thrown for any unmatched IconSize value.
			throw new NotSupportedException($"PageStylingWithSize does not support size {iconSize}");
		}
		//// PageStyling_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageStyling_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_different_colours icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_different_colours");
			return icon;
		});
		
		public static System.Drawing.Image PageStyling_DarkModeAware => lazy_PageStyling_DarkModeAware.Value;

		//// PageTemplate_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_template image shared by the PageTemplate scaled variants.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_template");
			return icon;
		});
		public static System.Drawing.Image PageTemplate_Raw => lazy_PageTemplate_Raw.Value;
		
		//// PageTemplate 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageTemplate icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_template");
			return icon;
		});
		
		public static System.Drawing.Image PageTemplate => lazy_PageTemplate.Value;

	//// PageTemplate_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Division by 1f leaves the values intact.
			PageTemplate_Raw.SetResolution(PageTemplate_Raw.HorizontalResolution / 1f, PageTemplate_Raw.VerticalResolution / 1f);
			return PageTemplate_Raw;
		});
		
		public static System.Drawing.Image PageTemplate_Unscaled => lazy_PageTemplate_Unscaled.Value;

	//// PageTemplate_Half 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Sets half the current resolution on first read.
			PageTemplate_Raw.SetResolution(PageTemplate_Raw.HorizontalResolution / 2f, PageTemplate_Raw.VerticalResolution / 2f);
			return PageTemplate_Raw;
		});
		
		public static System.Drawing.Image PageTemplate_Half => lazy_PageTemplate_Half.Value;

	//// PageTemplate_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Sets the current resolution divided by 1.5 on first read.
			PageTemplate_Raw.SetResolution(PageTemplate_Raw.HorizontalResolution / 1.5f, PageTemplate_Raw.VerticalResolution / 1.5f);
			return PageTemplate_Raw;
		});
		
		public static System.Drawing.Image PageTemplate_OneAndAHalf => lazy_PageTemplate_OneAndAHalf.Value;

	//// PageTemplate_Double 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Sets twice the current resolution on first read.
			PageTemplate_Raw.SetResolution(PageTemplate_Raw.HorizontalResolution / 0.5f, PageTemplate_Raw.VerticalResolution / 0.5f);
			return PageTemplate_Raw;
		});
		
		public static System.Drawing.Image PageTemplate_Double => lazy_PageTemplate_Double.Value;


		/// <summary>
		/// PageTemplate size dispatch with the usual fixed check order.
		/// </summary>
		public static System.Drawing.Image PageTemplateWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageTemplate_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageTemplate;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageTemplate_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageTemplate_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageTemplate_Double;
			}

			// No branch matched, so the call fails here.
			throw new NotSupportedException($"PageTemplateWithSize does not support size {iconSize}");
		}
		//// PageTemplate_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageTemplate_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_template icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_template");
			return icon;
		});
		
		public static System.Drawing.Image PageTemplate_DarkModeAware => lazy_PageTemplate_DarkModeAware.Value;

		//// PageTitle_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageTitle_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw image for the page_rename resource, which the PageTitle scaled variants share.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_rename");
			return icon;
		});
		public static System.Drawing.Image PageTitle_Raw => lazy_PageTitle_Raw.Value;
		
		//// PageTitle 
		private static Lazy<System.Drawing.Image> lazy_PageTitle = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageTitle icon, loaded from page_rename.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_rename");
			return icon;
		});
		
		public static System.Drawing.Image PageTitle => lazy_PageTitle.Value;

	//// PageTitle_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageTitle_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_rename image returned with its resolution unchanged.
			PageTitle_Raw.SetResolution(PageTitle_Raw.HorizontalResolution / 1f, PageTitle_Raw.VerticalResolution / 1f);
			return PageTitle_Raw;
		});
		
		public static System.Drawing.Image PageTitle_Unscaled => lazy_PageTitle_Unscaled.Value;

	//// PageTitle_Half 
		private static Lazy<System.Drawing.Image> lazy_PageTitle_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves the raw resolution once, for example 96 to 48.
			PageTitle_Raw.SetResolution(PageTitle_Raw.HorizontalResolution / 2f, PageTitle_Raw.VerticalResolution / 2f);
			return PageTitle_Raw;
		});
		
		public static System.Drawing.Image PageTitle_Half => lazy_PageTitle_Half.Value;

	//// PageTitle_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageTitle_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides the raw resolution by 1.5 once, for example 96 to 64.
			PageTitle_Raw.SetResolution(PageTitle_Raw.HorizontalResolution / 1.5f, PageTitle_Raw.VerticalResolution / 1.5f);
			return PageTitle_Raw;
		});
		
		public static System.Drawing.Image PageTitle_OneAndAHalf => lazy_PageTitle_OneAndAHalf.Value;

	//// PageTitle_Double 
		private static Lazy<System.Drawing.Image> lazy_PageTitle_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles the raw resolution once, for example 96 to 192.
			PageTitle_Raw.SetResolution(PageTitle_Raw.HorizontalResolution / 0.5f, PageTitle_Raw.VerticalResolution / 0.5f);
			return PageTitle_Raw;
		});
		
		public static System.Drawing.Image PageTitle_Double => lazy_PageTitle_Double.Value;


		/// <summary>
		/// Maps IconSize to the PageTitle properties in the fixed check order.
		/// </summary>
		public static System.Drawing.Image PageTitleWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageTitle_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageTitle;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageTitle_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageTitle_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageTitle_Double;
			}

			// Unsupported size values end here.
			throw new NotSupportedException($"PageTitleWithSize does not support size {iconSize}");
		}
		//// PageTitle_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageTitle_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_rename icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_rename");
			return icon;
		});
		
		public static System.Drawing.Image PageTitle_DarkModeAware => lazy_PageTitle_DarkModeAware.Value;

		//// PageView_Raw 
		private static Lazy<System.Drawing.Image> lazy_PageView_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw page_view image, adjusted and returned by the PageView scaled variants.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "page_view");
			return icon;
		});
		public static System.Drawing.Image PageView_Raw => lazy_PageView_Raw.Value;
		
		//// PageView 
		private static Lazy<System.Drawing.Image> lazy_PageView = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PageView icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "page_view");
			return icon;
		});
		
		public static System.Drawing.Image PageView => lazy_PageView.Value;

	//// PageView_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PageView_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Unscaled PageView is the raw image as it currently stands.
			PageView_Raw.SetResolution(PageView_Raw.HorizontalResolution / 1f, PageView_Raw.VerticalResolution / 1f);
			return PageView_Raw;
		});
		
		public static System.Drawing.Image PageView_Unscaled => lazy_PageView_Unscaled.Value;

	//// PageView_Half 
		private static Lazy<System.Drawing.Image> lazy_PageView_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halving step on the shared raw image.
			PageView_Raw.SetResolution(PageView_Raw.HorizontalResolution / 2f, PageView_Raw.VerticalResolution / 2f);
			return PageView_Raw;
		});
		
		public static System.Drawing.Image PageView_Half => lazy_PageView_Half.Value;

	//// PageView_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PageView_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// 1.5 divisor step on the shared raw image.
			PageView_Raw.SetResolution(PageView_Raw.HorizontalResolution / 1.5f, PageView_Raw.VerticalResolution / 1.5f);
			return PageView_Raw;
		});
		
		public static System.Drawing.Image PageView_OneAndAHalf => lazy_PageView_OneAndAHalf.Value;

	//// PageView_Double 
		private static Lazy<System.Drawing.Image> lazy_PageView_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubling step on the shared raw image.
			PageView_Raw.SetResolution(PageView_Raw.HorizontalResolution / 0.5f, PageView_Raw.VerticalResolution / 0.5f);
			return PageView_Raw;
		});
		
		public static System.Drawing.Image PageView_Double => lazy_PageView_Double.Value;


		/// <summary>
		/// PageView dispatch by IconSize.
		/// </summary>
		public static System.Drawing.Image PageViewWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PageView_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PageView;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PageView_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PageView_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PageView_Double;
			}

			// Raised for values none of the checks cover.
			throw new NotSupportedException($"PageViewWithSize does not support size {iconSize}");
		}
		//// PageView_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PageView_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware page_view icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "page_view");
			return icon;
		});
		
		public static System.Drawing.Image PageView_DarkModeAware => lazy_PageView_DarkModeAware.Value;

		//// Parameter_Raw 
		private static Lazy<System.Drawing.Image> lazy_Parameter_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw parameter image, the one instance behind the scaled Parameter properties.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "parameter");
			return icon;
		});
		public static System.Drawing.Image Parameter_Raw => lazy_Parameter_Raw.Value;
		
		//// Parameter 
		private static Lazy<System.Drawing.Image> lazy_Parameter = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default Parameter icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "parameter");
			return icon;
		});
		
		public static System.Drawing.Image Parameter => lazy_Parameter.Value;

	//// Parameter_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_Parameter_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Returns Parameter_Raw at its current resolution.
			Parameter_Raw.SetResolution(Parameter_Raw.HorizontalResolution / 1f, Parameter_Raw.VerticalResolution / 1f);
			return Parameter_Raw;
		});
		
		public static System.Drawing.Image Parameter_Unscaled => lazy_Parameter_Unscaled.Value;

	//// Parameter_Half 
		private static Lazy<System.Drawing.Image> lazy_Parameter_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves Parameter_Raw's resolution on first read.
			Parameter_Raw.SetResolution(Parameter_Raw.HorizontalResolution / 2f, Parameter_Raw.VerticalResolution / 2f);
			return Parameter_Raw;
		});
		
		public static System.Drawing.Image Parameter_Half => lazy_Parameter_Half.Value;

	//// Parameter_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_Parameter_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divides Parameter_Raw's resolution by 1.5 on first read.
			Parameter_Raw.SetResolution(Parameter_Raw.HorizontalResolution / 1.5f, Parameter_Raw.VerticalResolution / 1.5f);
			return Parameter_Raw;
		});
		
		public static System.Drawing.Image Parameter_OneAndAHalf => lazy_Parameter_OneAndAHalf.Value;

	//// Parameter_Double 
		private static Lazy<System.Drawing.Image> lazy_Parameter_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Doubles Parameter_Raw's resolution on first read.
			Parameter_Raw.SetResolution(Parameter_Raw.HorizontalResolution / 0.5f, Parameter_Raw.VerticalResolution / 0.5f);
			return Parameter_Raw;
		});
		
		public static System.Drawing.Image Parameter_Double => lazy_Parameter_Double.Value;


		/// <summary>
		/// Returns the Parameter image for the requested size.
		/// </summary>
		public static System.Drawing.Image ParameterWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.Parameter_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.Parameter;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.Parameter_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.Parameter_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.Parameter_Double;
			}

			// Unhandled sizes throw with the method name in the message.
			throw new NotSupportedException($"ParameterWithSize does not support size {iconSize}");
		}
		//// Parameter_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_Parameter_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware parameter icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "parameter");
			return icon;
		});
		
		public static System.Drawing.Image Parameter_DarkModeAware => lazy_Parameter_DarkModeAware.Value;

		//// PartialBranchLine_Raw 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw partialbranchline image shared by the PartialBranchLine scaled variants.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "partialbranchline");
			return icon;
		});
		public static System.Drawing.Image PartialBranchLine_Raw => lazy_PartialBranchLine_Raw.Value;
		
		//// PartialBranchLine 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default PartialBranchLine icon.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "partialbranchline");
			return icon;
		});
		
		public static System.Drawing.Image PartialBranchLine => lazy_PartialBranchLine.Value;

	//// PartialBranchLine_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Divisor 1f: the raw image is returned unchanged.
			PartialBranchLine_Raw.SetResolution(PartialBranchLine_Raw.HorizontalResolution / 1f, PartialBranchLine_Raw.VerticalResolution / 1f);
			return PartialBranchLine_Raw;
		});
		
		public static System.Drawing.Image PartialBranchLine_Unscaled => lazy_PartialBranchLine_Unscaled.Value;

	//// PartialBranchLine_Half 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Divisor 2: the raw resolution is halved once.
			PartialBranchLine_Raw.SetResolution(PartialBranchLine_Raw.HorizontalResolution / 2f, PartialBranchLine_Raw.VerticalResolution / 2f);
			return PartialBranchLine_Raw;
		});
		
		public static System.Drawing.Image PartialBranchLine_Half => lazy_PartialBranchLine_Half.Value;

	//// PartialBranchLine_OneAndAHalf 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine_OneAndAHalf = new Lazy<System.Drawing.Image>(() =>
		{
			// Divisor 1.5: the raw resolution is reduced to two thirds once.
			PartialBranchLine_Raw.SetResolution(PartialBranchLine_Raw.HorizontalResolution / 1.5f, PartialBranchLine_Raw.VerticalResolution / 1.5f);
			return PartialBranchLine_Raw;
		});
		
		public static System.Drawing.Image PartialBranchLine_OneAndAHalf => lazy_PartialBranchLine_OneAndAHalf.Value;

	//// PartialBranchLine_Double 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine_Double = new Lazy<System.Drawing.Image>(() =>
		{
			// Divisor 0.5: the raw resolution is doubled once.
			PartialBranchLine_Raw.SetResolution(PartialBranchLine_Raw.HorizontalResolution / 0.5f, PartialBranchLine_Raw.VerticalResolution / 0.5f);
			return PartialBranchLine_Raw;
		});
		
		public static System.Drawing.Image PartialBranchLine_Double => lazy_PartialBranchLine_Double.Value;


		/// <summary>
		/// PartialBranchLine size dispatch; the first matching check returns.
		/// </summary>
		public static System.Drawing.Image PartialBranchLineWithSize(IconSize iconSize)
		{
			if (iconSize == IconSize.Half)
			{
				return Icons.PartialBranchLine_Half;
			}
			if (iconSize == IconSize.DefaultSize)
			{
				return Icons.PartialBranchLine;
			}
			if (iconSize == IconSize.Unscaled)
			{
				return Icons.PartialBranchLine_Unscaled;
			}
			if (iconSize == IconSize.OneAndAHalf)
			{
				return Icons.PartialBranchLine_OneAndAHalf;
			}
			if (iconSize == IconSize.Double)
			{
				return Icons.PartialBranchLine_Double;
			}

			// Fallback exception for any unmatched size.
			throw new NotSupportedException($"PartialBranchLineWithSize does not support size {iconSize}");
		}
		//// PartialBranchLine_DarkModeAware 
		private static Lazy<System.Drawing.Image> lazy_PartialBranchLine_DarkModeAware = new Lazy<System.Drawing.Image>(() =>
		{
			// Dark-mode-aware partialbranchline icon.
			var icon = LoadOsAwareImageFromEmbeddedResourceWithDarkModeVariantSupport("Zenranix.Modeler.Theming.Legacy.Images.16", "partialbranchline");
			return icon;
		});
		
		public static System.Drawing.Image PartialBranchLine_DarkModeAware => lazy_PartialBranchLine_DarkModeAware.Value;

		//// Password_Raw 
		private static Lazy<System.Drawing.Image> lazy_Password_Raw = new Lazy<System.Drawing.Image>(() =>
		{
			// Raw password image, the target of the two scaled Password variants below.
			var icon = Zenranix.Common.Image.Load("Zenranix.Modeler.Theming.Legacy.Images.16", "password");
			return icon;
		});
		public static System.Drawing.Image Password_Raw => lazy_Password_Raw.Value;
		
		//// Password 
		private static Lazy<System.Drawing.Image> lazy_Password = new Lazy<System.Drawing.Image>(() =>
		{
			// OS-aware default Password icon, loaded separately from Password_Raw.
			var icon = LoadOsAwareImageFromEmbeddedResource("Zenranix.Modeler.Theming.Legacy.Images.16", "password");
			return icon;
		});
		
		public static System.Drawing.Image Password => lazy_Password.Value;

	//// Password_Unscaled 
		private static Lazy<System.Drawing.Image> lazy_Password_Unscaled = new Lazy<System.Drawing.Image>(() =>
		{
			// Keeps Password_Raw's resolution and returns that same object.
			Password_Raw.SetResolution(Password_Raw.HorizontalResolution / 1f, Password_Raw.VerticalResolution / 1f);
			return Password_Raw;
		});
		
		public static System.Drawing.Image Password_Unscaled => lazy_Password_Unscaled.Value;

	//// Password_Half 
		private static Lazy<System.Drawing.Image> lazy_Password_Half = new Lazy<System.Drawing.Image>(() =>
		{
			// Halves Password_Raw's resolution on the first read, so a 96 image reports 48 through
			// both properties afterwards.
			Password_Raw.SetResolution(Password_Raw.HorizontalResolution / 2f, Password_Raw.VerticalResolution / 2f);
			return Password_Raw;
		});
		
		/// <summary>
		/// Like the other Half properties, reading this returns the shared raw password image, not
		/// a copy.
		/// </summary>
		public static System.Drawing.Image Password_Half => lazy_Password_Half.Value;
	}
}
#pragma warning restore CS1591


#pragma warning restore CS0162
