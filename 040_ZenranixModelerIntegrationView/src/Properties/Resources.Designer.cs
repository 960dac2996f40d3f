namespace Zenranix.Modeler.Integration.View.Properties {
	// The rest of this class (resource manager, culture) is in Resources.2.Designer.cs.
	internal partial class Resources {
		
		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap DropEntityTarget {
			get {
				object obj = ResourceManager.GetObject("DropEntityTarget", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap DropItemTarget {
			get {
				object obj = ResourceManager.GetObject("DropItemTarget", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap DropMicroflowTarget {
			get {
				object obj = ResourceManager.GetObject("DropMicroflowTarget", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap NextGray {
			get {
				object obj = ResourceManager.GetObject("NextGray", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
