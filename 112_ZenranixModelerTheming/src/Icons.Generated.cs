#pragma warning disable 1591

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// Backing store for MoveRight. A Lazy&lt;T&gt; built from a factory alone uses
		/// ExecutionAndPublication mode, so if several threads read the property at once the loader
		/// still runs once. If the loader throws, Lazy caches that exception, and every later read
		/// of MoveRight rethrows it without retrying. The global:: prefix makes Zenranix resolve
		/// from the root namespace, even though this code sits inside Zenranix.Modeler.Theming.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_MoveRight = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveRight@1,5x.png"));
		public static System.Drawing.Image MoveRight { get { return lazy_MoveRight.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_MoveRight_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveRight@1,5x.png"));
		/// <summary>
		/// Returned by MoveRightWithSize for IconSize.NormalUnscaled.
		/// </summary>
		public static System.Drawing.Image MoveRight_Unscaled { get { return lazy_MoveRight_Unscaled.Value; } }

		/// <summary>
		/// Half variant: its 0,75 suffix is half of the Normal file's 1,5. The comma in every
		/// suffix is a literal part of the resource name, so it must be typed exactly as shown.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_MoveRight_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveRight@0,75x.png"));
		public static System.Drawing.Image MoveRight_Half { get { return lazy_MoveRight_Half.Value; } }

		/// <summary>
		/// OneAndAHalf variant: 1,5 times 1,5 gives the 2,25 suffix used here.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_MoveRight_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveRight@2,25x.png"));
		/// <summary>
		/// Returned for IconSize.OneAndAHalf.
		/// </summary>
		public static System.Drawing.Image MoveRight_OneAndAHalf { get { return lazy_MoveRight_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_MoveRight_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveRight@3x.png"));
		/// <summary>
		/// Returned for IconSize.Double. Once loaded, it stays reachable through this static field
		/// for as long as the class is loaded.
		/// </summary>
		public static System.Drawing.Image MoveRight_Double { get { return lazy_MoveRight_Double.Value; } }

		public static System.Drawing.Image MoveRightWithSize(IconSize iconSize)
		{
			// Every labelled case returns, so exactly one property is read per call and no case
			// falls through to another.
			switch (iconSize)
			{
				// IconSize.Half maps to the 0,75 file.
				case IconSize.Half: return MoveRight_Half;
				// IconSize.Normal maps to the property with no suffix, not to a _Normal one.
				case IconSize.Normal: return MoveRight;
				// NormalUnscaled gets its own case even though its resource string equals
				// Normal's.
				case IconSize.NormalUnscaled: return MoveRight_Unscaled;
				case IconSize.OneAndAHalf: return MoveRight_OneAndAHalf;
				case IconSize.Double: return MoveRight_Double;
				// Any IconSize without a case lands here, including an integer cast to the enum
				// that matches no named member. string.Format renders the value through the enum's
				// ToString, which gives the member name for a named value and the number
				// otherwise, for example "MoveRightWithSize does not support size 7". Callers that
				// pass computed sizes must catch NotSupportedException, not an argument exception.
				default: throw new System.NotSupportedException(string.Format("MoveRightWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_MoveUp_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveUp@4x.png"));
		/// <summary>
		/// Loaded on first read only; after that it holds the same Image for every caller.
		/// </summary>
		public static System.Drawing.Image MoveUp_Raw { get { return lazy_MoveUp_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_MoveUp = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveUp@1,33x.png"));
		public static System.Drawing.Image MoveUp { get { return lazy_MoveUp.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_MoveUp_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveUp@1,66x.png"));
		public static System.Drawing.Image MoveUp_Unscaled { get { return lazy_MoveUp_Unscaled.Value; } }

		/// <summary>
		/// Half variant: 1,33 halved is 0,665, and rounded to two places that gives the 0,67
		/// suffix.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_MoveUp_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveUp@0,67x.png"));
		public static System.Drawing.Image MoveUp_Half { get { return lazy_MoveUp_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_MoveUp_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveUp@2x.png"));
		public static System.Drawing.Image MoveUp_OneAndAHalf { get { return lazy_MoveUp_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_MoveUp_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.MoveUp@2,67x.png"));
		public static System.Drawing.Image MoveUp_Double { get { return lazy_MoveUp_Double.Value; } }

		/// <summary>
		/// Same mapping shape as MoveRightWithSize, but it returns MoveUp variants. MoveUp_Raw is
		/// not reachable through any case.
		/// </summary>
		public static System.Drawing.Image MoveUpWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return MoveUp_Half;
				case IconSize.Normal: return MoveUp;
				case IconSize.NormalUnscaled: return MoveUp_Unscaled;
				case IconSize.OneAndAHalf: return MoveUp_OneAndAHalf;
				case IconSize.Double: return MoveUp_Double;
				// The message names MoveUpWithSize, so a stack-free log line still shows which
				// icon's lookup failed.
				default: throw new System.NotSupportedException(string.Format("MoveUpWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_Multiple_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Multiple@4x.png"));
		public static System.Drawing.Image Multiple_Raw { get { return lazy_Multiple_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Multiple = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Multiple@1,33x.png"));
		public static System.Drawing.Image Multiple { get { return lazy_Multiple.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Multiple_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Multiple@1,65x.png"));
		public static System.Drawing.Image Multiple_Unscaled { get { return lazy_Multiple_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Multiple_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Multiple@0,65x.png"));
		public static System.Drawing.Image Multiple_Half { get { return lazy_Multiple_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Multiple_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Multiple@2x.png"));
		public static System.Drawing.Image Multiple_OneAndAHalf { get { return lazy_Multiple_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Multiple_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Multiple@2,5x.png"));
		public static System.Drawing.Image Multiple_Double { get { return lazy_Multiple_Double.Value; } }

		/// <summary>
		/// Returns one of five Multiple properties. On the first call for a given size, the load
		/// runs inside that property's Lazy, so a missing or broken resource surfaces here as
		/// whatever the loader throws, not as NotSupportedException.
		/// </summary>
		public static System.Drawing.Image MultipleWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return Multiple_Half;
				case IconSize.Normal: return Multiple;
				case IconSize.NormalUnscaled: return Multiple_Unscaled;
				case IconSize.OneAndAHalf: return Multiple_OneAndAHalf;
				case IconSize.Double: return Multiple_Double;
				// Reached only when iconSize matches none of the five cases above.
				default: throw new System.NotSupportedException(string.Format("MultipleWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_Nanoflow_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Nanoflow@4x.png"));
		public static System.Drawing.Image Nanoflow_Raw { get { return lazy_Nanoflow_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Nanoflow = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Nanoflow@1,5x.png"));
		public static System.Drawing.Image Nanoflow { get { return lazy_Nanoflow.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_Nanoflow_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Nanoflow@1,5x.png"));
		public static System.Drawing.Image Nanoflow_Unscaled { get { return lazy_Nanoflow_Unscaled.Value; } }

		/// <summary>
		/// 1,5 halved gives the 0,75 suffix.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_Nanoflow_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Nanoflow@0,75x.png"));
		public static System.Drawing.Image Nanoflow_Half { get { return lazy_Nanoflow_Half.Value; } }

		/// <summary>
		/// 1,5 times 1,5 gives 2,25.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_Nanoflow_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Nanoflow@2,25x.png"));
		public static System.Drawing.Image Nanoflow_OneAndAHalf { get { return lazy_Nanoflow_OneAndAHalf.Value; } }

		/// <summary>
		/// 1,5 doubled gives 3.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_Nanoflow_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.Nanoflow@3x.png"));
		public static System.Drawing.Image Nanoflow_Double { get { return lazy_Nanoflow_Double.Value; } }

		/// <summary>
		/// Maps IconSize to Nanoflow variants. Any of the five named sizes returns a cached Image
		/// after the first load.
		/// </summary>
		public static System.Drawing.Image NanoflowWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return Nanoflow_Half;
				case IconSize.Normal: return Nanoflow;
				case IconSize.NormalUnscaled: return Nanoflow_Unscaled;
				case IconSize.OneAndAHalf: return Nanoflow_OneAndAHalf;
				// For Double, only lazy_Nanoflow_Double is touched. Its factory runs if this is
				// the first request and is skipped after that.
				case IconSize.Double: return Nanoflow_Double;
				// Throws for every value outside the five handled members.
				default: throw new System.NotSupportedException(string.Format("NanoflowWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NativeBuildingBlock_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeBuildingBlock@4x.png"));
		public static System.Drawing.Image NativeBuildingBlock_Raw { get { return lazy_NativeBuildingBlock_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeBuildingBlock = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeBuildingBlock@1,33x.png"));
		public static System.Drawing.Image NativeBuildingBlock { get { return lazy_NativeBuildingBlock.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeBuildingBlock_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeBuildingBlock@1,66x.png"));
		public static System.Drawing.Image NativeBuildingBlock_Unscaled { get { return lazy_NativeBuildingBlock_Unscaled.Value; } }

		/// <summary>
		/// 1,33 halved and rounded gives 0,67.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NativeBuildingBlock_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeBuildingBlock@0,67x.png"));
		public static System.Drawing.Image NativeBuildingBlock_Half { get { return lazy_NativeBuildingBlock_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeBuildingBlock_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeBuildingBlock@2x.png"));
		public static System.Drawing.Image NativeBuildingBlock_OneAndAHalf { get { return lazy_NativeBuildingBlock_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeBuildingBlock_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeBuildingBlock@2,5x.png"));
		public static System.Drawing.Image NativeBuildingBlock_Double { get { return lazy_NativeBuildingBlock_Double.Value; } }

		/// <summary>
		/// Switch over IconSize that returns NativeBuildingBlock properties. Reading a property,
		/// not its Lazy field, keeps the lazy-load behaviour identical whether callers go through
		/// this method or use the properties directly.
		/// </summary>
		public static System.Drawing.Image NativeBuildingBlockWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NativeBuildingBlock_Half;
				case IconSize.Normal: return NativeBuildingBlock;
				case IconSize.NormalUnscaled: return NativeBuildingBlock_Unscaled;
				case IconSize.OneAndAHalf: return NativeBuildingBlock_OneAndAHalf;
				case IconSize.Double: return NativeBuildingBlock_Double;
				// A value cast from an integer that matches no member ends here, just as for the
				// other lookups.
				default: throw new System.NotSupportedException(string.Format("NativeBuildingBlockWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NativeLayout_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeLayout@4x.png"));
		public static System.Drawing.Image NativeLayout_Raw { get { return lazy_NativeLayout_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeLayout = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeLayout@1,33x.png"));
		public static System.Drawing.Image NativeLayout { get { return lazy_NativeLayout.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeLayout_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeLayout@1,66x.png"));
		public static System.Drawing.Image NativeLayout_Unscaled { get { return lazy_NativeLayout_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeLayout_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeLayout@0,67x.png"));
		public static System.Drawing.Image NativeLayout_Half { get { return lazy_NativeLayout_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeLayout_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeLayout@2x.png"));
		public static System.Drawing.Image NativeLayout_OneAndAHalf { get { return lazy_NativeLayout_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeLayout_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeLayout@2,5x.png"));
		public static System.Drawing.Image NativeLayout_Double { get { return lazy_NativeLayout_Double.Value; } }

		/// <summary>
		/// Resolves a NativeLayout image for an IconSize.
		/// </summary>
		public static System.Drawing.Image NativeLayoutWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NativeLayout_Half;
				case IconSize.Normal: return NativeLayout;
				case IconSize.NormalUnscaled: return NativeLayout_Unscaled;
				case IconSize.OneAndAHalf: return NativeLayout_OneAndAHalf;
				case IconSize.Double: return NativeLayout_Double;
				// The formatted message carries the unsupported IconSize value.
				default: throw new System.NotSupportedException(string.Format("NativeLayoutWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NativePage_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePage@4x.png"));
		public static System.Drawing.Image NativePage_Raw { get { return lazy_NativePage_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePage = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePage@1,33x.png"));
		public static System.Drawing.Image NativePage { get { return lazy_NativePage.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePage_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePage@1,66x.png"));
		public static System.Drawing.Image NativePage_Unscaled { get { return lazy_NativePage_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePage_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePage@0,67x.png"));
		public static System.Drawing.Image NativePage_Half { get { return lazy_NativePage_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePage_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePage@2x.png"));
		public static System.Drawing.Image NativePage_OneAndAHalf { get { return lazy_NativePage_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePage_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePage@2,5x.png"));
		public static System.Drawing.Image NativePage_Double { get { return lazy_NativePage_Double.Value; } }

		/// <summary>
		/// Picks a NativePage variant by IconSize.
		/// </summary>
		public static System.Drawing.Image NativePageWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NativePage_Half;
				case IconSize.Normal: return NativePage;
				case IconSize.NormalUnscaled: return NativePage_Unscaled;
				case IconSize.OneAndAHalf: return NativePage_OneAndAHalf;
				case IconSize.Double: return NativePage_Double;
				// NotSupportedException for any IconSize outside the five cases.
				default: throw new System.NotSupportedException(string.Format("NativePageWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NativePageTemplate_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePageTemplate@4x.png"));
		public static System.Drawing.Image NativePageTemplate_Raw { get { return lazy_NativePageTemplate_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePageTemplate = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePageTemplate@1,33x.png"));
		public static System.Drawing.Image NativePageTemplate { get { return lazy_NativePageTemplate.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePageTemplate_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePageTemplate@1,66x.png"));
		public static System.Drawing.Image NativePageTemplate_Unscaled { get { return lazy_NativePageTemplate_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePageTemplate_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePageTemplate@0,67x.png"));
		public static System.Drawing.Image NativePageTemplate_Half { get { return lazy_NativePageTemplate_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePageTemplate_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePageTemplate@2x.png"));
		public static System.Drawing.Image NativePageTemplate_OneAndAHalf { get { return lazy_NativePageTemplate_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativePageTemplate_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativePageTemplate@2,5x.png"));
		public static System.Drawing.Image NativePageTemplate_Double { get { return lazy_NativePageTemplate_Double.Value; } }

		/// <summary>
		/// NativePageTemplate size lookup. Each named size reads its own cached property.
		/// </summary>
		public static System.Drawing.Image NativePageTemplateWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NativePageTemplate_Half;
				case IconSize.Normal: return NativePageTemplate;
				case IconSize.NormalUnscaled: return NativePageTemplate_Unscaled;
				case IconSize.OneAndAHalf: return NativePageTemplate_OneAndAHalf;
				case IconSize.Double: return NativePageTemplate_Double;
				// Reached for any unlisted IconSize.
				default: throw new System.NotSupportedException(string.Format("NativePageTemplateWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NativeSnippet_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeSnippet@4x.png"));
		public static System.Drawing.Image NativeSnippet_Raw { get { return lazy_NativeSnippet_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeSnippet = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeSnippet@1,33x.png"));
		public static System.Drawing.Image NativeSnippet { get { return lazy_NativeSnippet.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeSnippet_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeSnippet@1,66x.png"));
		public static System.Drawing.Image NativeSnippet_Unscaled { get { return lazy_NativeSnippet_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeSnippet_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeSnippet@0,67x.png"));
		public static System.Drawing.Image NativeSnippet_Half { get { return lazy_NativeSnippet_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeSnippet_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeSnippet@2x.png"));
		public static System.Drawing.Image NativeSnippet_OneAndAHalf { get { return lazy_NativeSnippet_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NativeSnippet_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NativeSnippet@2,5x.png"));
		public static System.Drawing.Image NativeSnippet_Double { get { return lazy_NativeSnippet_Double.Value; } }

		/// <summary>
		/// Maps IconSize to a NativeSnippet property. Nothing is loaded until the chosen property's
		/// getter runs.
		/// </summary>
		public static System.Drawing.Image NativeSnippetWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NativeSnippet_Half;
				case IconSize.Normal: return NativeSnippet;
				case IconSize.NormalUnscaled: return NativeSnippet_Unscaled;
				case IconSize.OneAndAHalf: return NativeSnippet_OneAndAHalf;
				case IconSize.Double: return NativeSnippet_Double;
				// Throws with the unsupported size in the message.
				default: throw new System.NotSupportedException(string.Format("NativeSnippetWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NavigateBackward_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateBackward@4x.png"));
		public static System.Drawing.Image NavigateBackward_Raw { get { return lazy_NavigateBackward_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigateBackward = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateBackward@1,5x.png"));
		public static System.Drawing.Image NavigateBackward { get { return lazy_NavigateBackward.Value; } }

		/// <summary>
		/// Same file as Normal, held in a separate Lazy.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NavigateBackward_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateBackward@1,5x.png"));
		public static System.Drawing.Image NavigateBackward_Unscaled { get { return lazy_NavigateBackward_Unscaled.Value; } }

		/// <summary>
		/// 1,5 halved gives 0,75.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NavigateBackward_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateBackward@0,75x.png"));
		public static System.Drawing.Image NavigateBackward_Half { get { return lazy_NavigateBackward_Half.Value; } }

		/// <summary>
		/// 1,5 times 1,5 gives 2,25.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NavigateBackward_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateBackward@2,25x.png"));
		public static System.Drawing.Image NavigateBackward_OneAndAHalf { get { return lazy_NavigateBackward_OneAndAHalf.Value; } }

		/// <summary>
		/// 1,5 doubled gives 3.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NavigateBackward_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateBackward@3x.png"));
		public static System.Drawing.Image NavigateBackward_Double { get { return lazy_NavigateBackward_Double.Value; } }

		/// <summary>
		/// Returns the NavigateBackward variant for an IconSize.
		/// </summary>
		public static System.Drawing.Image NavigateBackwardWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NavigateBackward_Half;
				// IconSize.Normal maps to the suffix-free property, read from @1,5x.
				case IconSize.Normal: return NavigateBackward;
				case IconSize.NormalUnscaled: return NavigateBackward_Unscaled;
				case IconSize.OneAndAHalf: return NavigateBackward_OneAndAHalf;
				case IconSize.Double: return NavigateBackward_Double;
				// Any size without a case throws here.
				default: throw new System.NotSupportedException(string.Format("NavigateBackwardWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NavigateForward_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateForward@4x.png"));
		public static System.Drawing.Image NavigateForward_Raw { get { return lazy_NavigateForward_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigateForward = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateForward@1,5x.png"));
		public static System.Drawing.Image NavigateForward { get { return lazy_NavigateForward.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigateForward_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateForward@1,5x.png"));
		public static System.Drawing.Image NavigateForward_Unscaled { get { return lazy_NavigateForward_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigateForward_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateForward@0,75x.png"));
		public static System.Drawing.Image NavigateForward_Half { get { return lazy_NavigateForward_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigateForward_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateForward@2,25x.png"));
		public static System.Drawing.Image NavigateForward_OneAndAHalf { get { return lazy_NavigateForward_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigateForward_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigateForward@3x.png"));
		public static System.Drawing.Image NavigateForward_Double { get { return lazy_NavigateForward_Double.Value; } }

		/// <summary>
		/// IconSize lookup for NavigateForward.
		/// </summary>
		public static System.Drawing.Image NavigateForwardWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NavigateForward_Half;
				case IconSize.Normal: return NavigateForward;
				case IconSize.NormalUnscaled: return NavigateForward_Unscaled;
				case IconSize.OneAndAHalf: return NavigateForward_OneAndAHalf;
				case IconSize.Double: return NavigateForward_Double;
				// Throws NotSupportedException naming NavigateForwardWithSize.
				default: throw new System.NotSupportedException(string.Format("NavigateForwardWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NavigationList_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationList@4x.png"));
		public static System.Drawing.Image NavigationList_Raw { get { return lazy_NavigationList_Raw.Value; } }

		/// <summary>
		/// Normal NavigationList uses the 1,5 base.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NavigationList = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationList@1,5x.png"));
		public static System.Drawing.Image NavigationList { get { return lazy_NavigationList.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationList_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationList@1,5x.png"));
		public static System.Drawing.Image NavigationList_Unscaled { get { return lazy_NavigationList_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationList_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationList@0,75x.png"));
		public static System.Drawing.Image NavigationList_Half { get { return lazy_NavigationList_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationList_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationList@2,25x.png"));
		public static System.Drawing.Image NavigationList_OneAndAHalf { get { return lazy_NavigationList_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationList_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationList@3x.png"));
		public static System.Drawing.Image NavigationList_Double { get { return lazy_NavigationList_Double.Value; } }

		/// <summary>
		/// Chooses a NavigationList property by IconSize.
		/// </summary>
		public static System.Drawing.Image NavigationListWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NavigationList_Half;
				case IconSize.Normal: return NavigationList;
				case IconSize.NormalUnscaled: return NavigationList_Unscaled;
				case IconSize.OneAndAHalf: return NavigationList_OneAndAHalf;
				case IconSize.Double: return NavigationList_Double;
				// Unmatched IconSize values throw.
				default: throw new System.NotSupportedException(string.Format("NavigationListWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NavigationTree_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationTree@4x.png"));
		public static System.Drawing.Image NavigationTree_Raw { get { return lazy_NavigationTree_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationTree = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationTree@1,5x.png"));
		public static System.Drawing.Image NavigationTree { get { return lazy_NavigationTree.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationTree_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationTree@1,5x.png"));
		public static System.Drawing.Image NavigationTree_Unscaled { get { return lazy_NavigationTree_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationTree_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationTree@0,75x.png"));
		public static System.Drawing.Image NavigationTree_Half { get { return lazy_NavigationTree_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationTree_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationTree@2,25x.png"));
		public static System.Drawing.Image NavigationTree_OneAndAHalf { get { return lazy_NavigationTree_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NavigationTree_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NavigationTree@3x.png"));
		public static System.Drawing.Image NavigationTree_Double { get { return lazy_NavigationTree_Double.Value; } }

		/// <summary>
		/// NavigationTree size lookup.
		/// </summary>
		public static System.Drawing.Image NavigationTreeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NavigationTree_Half;
				case IconSize.Normal: return NavigationTree;
				case IconSize.NormalUnscaled: return NavigationTree_Unscaled;
				case IconSize.OneAndAHalf: return NavigationTree_OneAndAHalf;
				case IconSize.Double: return NavigationTree_Double;
				// Throws for unmapped sizes.
				default: throw new System.NotSupportedException(string.Format("NavigationTreeWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NFSyncData_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NFSyncData@4x.png"));
		public static System.Drawing.Image NFSyncData_Raw { get { return lazy_NFSyncData_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NFSyncData = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NFSyncData@1,33x.png"));
		public static System.Drawing.Image NFSyncData { get { return lazy_NFSyncData.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NFSyncData_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NFSyncData@1,66x.png"));
		public static System.Drawing.Image NFSyncData_Unscaled { get { return lazy_NFSyncData_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NFSyncData_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NFSyncData@0,67x.png"));
		public static System.Drawing.Image NFSyncData_Half { get { return lazy_NFSyncData_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NFSyncData_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NFSyncData@2x.png"));
		public static System.Drawing.Image NFSyncData_OneAndAHalf { get { return lazy_NFSyncData_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NFSyncData_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NFSyncData@2,5x.png"));
		public static System.Drawing.Image NFSyncData_Double { get { return lazy_NFSyncData_Double.Value; } }

		/// <summary>
		/// Maps IconSize onto NFSyncData properties.
		/// </summary>
		public static System.Drawing.Image NFSyncDataWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NFSyncData_Half;
				case IconSize.Normal: return NFSyncData;
				case IconSize.NormalUnscaled: return NFSyncData_Unscaled;
				case IconSize.OneAndAHalf: return NFSyncData_OneAndAHalf;
				case IconSize.Double: return NFSyncData_Double;
				// Unsupported sizes throw here.
				default: throw new System.NotSupportedException(string.Format("NFSyncDataWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NotEditable_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotEditable@4x.png"));
		public static System.Drawing.Image NotEditable_Raw { get { return lazy_NotEditable_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotEditable = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotEditable@1,33x.png"));
		public static System.Drawing.Image NotEditable { get { return lazy_NotEditable.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotEditable_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotEditable@1,66x.png"));
		public static System.Drawing.Image NotEditable_Unscaled { get { return lazy_NotEditable_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotEditable_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotEditable@0,67x.png"));
		public static System.Drawing.Image NotEditable_Half { get { return lazy_NotEditable_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotEditable_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotEditable@2x.png"));
		public static System.Drawing.Image NotEditable_OneAndAHalf { get { return lazy_NotEditable_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotEditable_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotEditable@2,5x.png"));
		public static System.Drawing.Image NotEditable_Double { get { return lazy_NotEditable_Double.Value; } }

		/// <summary>
		/// Selects a NotEditable variant for an IconSize.
		/// </summary>
		public static System.Drawing.Image NotEditableWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NotEditable_Half;
				case IconSize.Normal: return NotEditable;
				case IconSize.NormalUnscaled: return NotEditable_Unscaled;
				case IconSize.OneAndAHalf: return NotEditable_OneAndAHalf;
				case IconSize.Double: return NotEditable_Double;
				// Any other IconSize throws.
				default: throw new System.NotSupportedException(string.Format("NotEditableWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButton_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButton@4x.png"));
		public static System.Drawing.Image NotificationCloseButton_Raw { get { return lazy_NotificationCloseButton_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButton = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButton@1,33x.png"));
		public static System.Drawing.Image NotificationCloseButton { get { return lazy_NotificationCloseButton.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButton_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButton@1,33x.png"));
		public static System.Drawing.Image NotificationCloseButton_Unscaled { get { return lazy_NotificationCloseButton_Unscaled.Value; } }

		/// <summary>
		/// 1,33 halved rounds to 0,67.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButton_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButton@0,67x.png"));
		public static System.Drawing.Image NotificationCloseButton_Half { get { return lazy_NotificationCloseButton_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButton_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButton@2x.png"));
		public static System.Drawing.Image NotificationCloseButton_OneAndAHalf { get { return lazy_NotificationCloseButton_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButton_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButton@2,67x.png"));
		public static System.Drawing.Image NotificationCloseButton_Double { get { return lazy_NotificationCloseButton_Double.Value; } }

		/// <summary>
		/// IconSize lookup for the close button's resting image.
		/// </summary>
		public static System.Drawing.Image NotificationCloseButtonWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NotificationCloseButton_Half;
				case IconSize.Normal: return NotificationCloseButton;
				case IconSize.NormalUnscaled: return NotificationCloseButton_Unscaled;
				case IconSize.OneAndAHalf: return NotificationCloseButton_OneAndAHalf;
				case IconSize.Double: return NotificationCloseButton_Double;
				// Throws for sizes outside the five cases.
				default: throw new System.NotSupportedException(string.Format("NotificationCloseButtonWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonHover_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonHover@4x.png"));
		public static System.Drawing.Image NotificationCloseButtonHover_Raw { get { return lazy_NotificationCloseButtonHover_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonHover = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonHover@1,33x.png"));
		public static System.Drawing.Image NotificationCloseButtonHover { get { return lazy_NotificationCloseButtonHover.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonHover_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonHover@1,33x.png"));
		public static System.Drawing.Image NotificationCloseButtonHover_Unscaled { get { return lazy_NotificationCloseButtonHover_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonHover_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonHover@0,67x.png"));
		public static System.Drawing.Image NotificationCloseButtonHover_Half { get { return lazy_NotificationCloseButtonHover_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonHover_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonHover@2x.png"));
		public static System.Drawing.Image NotificationCloseButtonHover_OneAndAHalf { get { return lazy_NotificationCloseButtonHover_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonHover_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonHover@2,67x.png"));
		public static System.Drawing.Image NotificationCloseButtonHover_Double { get { return lazy_NotificationCloseButtonHover_Double.Value; } }

		/// <summary>
		/// Returns the hover image for an IconSize. A caller switching images on mouse events at a
		/// fixed size should pass the same IconSize here and to the other two close-button lookups.
		/// </summary>
		public static System.Drawing.Image NotificationCloseButtonHoverWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NotificationCloseButtonHover_Half;
				case IconSize.Normal: return NotificationCloseButtonHover;
				case IconSize.NormalUnscaled: return NotificationCloseButtonHover_Unscaled;
				case IconSize.OneAndAHalf: return NotificationCloseButtonHover_OneAndAHalf;
				case IconSize.Double: return NotificationCloseButtonHover_Double;
				// Throws for any unhandled size.
				default: throw new System.NotSupportedException(string.Format("NotificationCloseButtonHoverWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonMouseDown_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonMouseDown@4x.png"));
		public static System.Drawing.Image NotificationCloseButtonMouseDown_Raw { get { return lazy_NotificationCloseButtonMouseDown_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonMouseDown = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonMouseDown@1,33x.png"));
		public static System.Drawing.Image NotificationCloseButtonMouseDown { get { return lazy_NotificationCloseButtonMouseDown.Value; } }

		/// <summary>
		/// Same file name as the Normal pressed image.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonMouseDown_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonMouseDown@1,33x.png"));
		public static System.Drawing.Image NotificationCloseButtonMouseDown_Unscaled { get { return lazy_NotificationCloseButtonMouseDown_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonMouseDown_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonMouseDown@0,67x.png"));
		public static System.Drawing.Image NotificationCloseButtonMouseDown_Half { get { return lazy_NotificationCloseButtonMouseDown_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonMouseDown_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonMouseDown@2x.png"));
		public static System.Drawing.Image NotificationCloseButtonMouseDown_OneAndAHalf { get { return lazy_NotificationCloseButtonMouseDown_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationCloseButtonMouseDown_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationCloseButtonMouseDown@2,67x.png"));
		public static System.Drawing.Image NotificationCloseButtonMouseDown_Double { get { return lazy_NotificationCloseButtonMouseDown_Double.Value; } }

		/// <summary>
		/// Returns the pressed close-button image for an IconSize.
		/// </summary>
		public static System.Drawing.Image NotificationCloseButtonMouseDownWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NotificationCloseButtonMouseDown_Half;
				case IconSize.Normal: return NotificationCloseButtonMouseDown;
				case IconSize.NormalUnscaled: return NotificationCloseButtonMouseDown_Unscaled;
				case IconSize.OneAndAHalf: return NotificationCloseButtonMouseDown_OneAndAHalf;
				case IconSize.Double: return NotificationCloseButtonMouseDown_Double;
				// Throws when no case matches.
				default: throw new System.NotSupportedException(string.Format("NotificationCloseButtonMouseDownWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_NotificationInfo_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationInfo@4x.png"));
		public static System.Drawing.Image NotificationInfo_Raw { get { return lazy_NotificationInfo_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationInfo = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationInfo@1,33x.png"));
		public static System.Drawing.Image NotificationInfo { get { return lazy_NotificationInfo.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationInfo_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationInfo@1,66x.png"));
		public static System.Drawing.Image NotificationInfo_Unscaled { get { return lazy_NotificationInfo_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationInfo_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationInfo@0,67x.png"));
		public static System.Drawing.Image NotificationInfo_Half { get { return lazy_NotificationInfo_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationInfo_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationInfo@2x.png"));
		public static System.Drawing.Image NotificationInfo_OneAndAHalf { get { return lazy_NotificationInfo_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_NotificationInfo_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.NotificationInfo@2,67x.png"));
		public static System.Drawing.Image NotificationInfo_Double { get { return lazy_NotificationInfo_Double.Value; } }

		/// <summary>
		/// NotificationInfo size lookup.
		/// </summary>
		public static System.Drawing.Image NotificationInfoWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return NotificationInfo_Half;
				case IconSize.Normal: return NotificationInfo;
				case IconSize.NormalUnscaled: return NotificationInfo_Unscaled;
				case IconSize.OneAndAHalf: return NotificationInfo_OneAndAHalf;
				case IconSize.Double: return NotificationInfo_Double;
				// Unhandled IconSize values throw.
				default: throw new System.NotSupportedException(string.Format("NotificationInfoWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_ODataService_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.ODataService@4x.png"));
		public static System.Drawing.Image ODataService_Raw { get { return lazy_ODataService_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_ODataService = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.ODataService@1,33x.png"));
		public static System.Drawing.Image ODataService { get { return lazy_ODataService.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_ODataService_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.ODataService@1,66x.png"));
		public static System.Drawing.Image ODataService_Unscaled { get { return lazy_ODataService_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_ODataService_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.ODataService@0,67x.png"));
		public static System.Drawing.Image ODataService_Half { get { return lazy_ODataService_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_ODataService_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.ODataService@2x.png"));
		public static System.Drawing.Image ODataService_OneAndAHalf { get { return lazy_ODataService_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_ODataService_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.ODataService@2,5x.png"));
		public static System.Drawing.Image ODataService_Double { get { return lazy_ODataService_Double.Value; } }

		/// <summary>
		/// Maps IconSize onto ODataService properties.
		/// </summary>
		public static System.Drawing.Image ODataServiceWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return ODataService_Half;
				case IconSize.Normal: return ODataService;
				case IconSize.NormalUnscaled: return ODataService_Unscaled;
				case IconSize.OneAndAHalf: return ODataService_OneAndAHalf;
				case IconSize.Double: return ODataService_Double;
				// Throws for any size without a case.
				default: throw new System.NotSupportedException(string.Format("ODataServiceWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_One_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.One@4x.png"));
		public static System.Drawing.Image One_Raw { get { return lazy_One_Raw.Value; } }

		/// <summary>
		/// Normal One uses a 1,25 base, unlike the 1,33 and 1,5 bases of the other icons.
		/// </summary>
		static System.Lazy<System.Drawing.Image> lazy_One = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.One@1,25x.png"));
		public static System.Drawing.Image One { get { return lazy_One.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_One_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.One@1,5x.png"));
		public static System.Drawing.Image One_Unscaled { get { return lazy_One_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_One_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.One@1,50x.png"));
		public static System.Drawing.Image One_Half { get { return lazy_One_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_One_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.One@2x.png"));
		public static System.Drawing.Image One_OneAndAHalf { get { return lazy_One_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_One_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.One@2,50x.png"));
		public static System.Drawing.Image One_Double { get { return lazy_One_Double.Value; } }

		/// <summary>
		/// Selects a One variant by IconSize.
		/// </summary>
		public static System.Drawing.Image OneWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return One_Half;
				case IconSize.Normal: return One;
				case IconSize.NormalUnscaled: return One_Unscaled;
				case IconSize.OneAndAHalf: return One_OneAndAHalf;
				case IconSize.Double: return One_Double;
				// Throws for unsupported sizes.
				default: throw new System.NotSupportedException(string.Format("OneWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_OpenBrowser_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenBrowser@4x.png"));
		public static System.Drawing.Image OpenBrowser_Raw { get { return lazy_OpenBrowser_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenBrowser = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenBrowser@1,33x.png"));
		public static System.Drawing.Image OpenBrowser { get { return lazy_OpenBrowser.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenBrowser_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenBrowser@1,66x.png"));
		public static System.Drawing.Image OpenBrowser_Unscaled { get { return lazy_OpenBrowser_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenBrowser_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenBrowser@0,67x.png"));
		public static System.Drawing.Image OpenBrowser_Half { get { return lazy_OpenBrowser_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenBrowser_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenBrowser@2x.png"));
		public static System.Drawing.Image OpenBrowser_OneAndAHalf { get { return lazy_OpenBrowser_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenBrowser_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenBrowser@2,67x.png"));
		public static System.Drawing.Image OpenBrowser_Double { get { return lazy_OpenBrowser_Double.Value; } }

		/// <summary>
		/// OpenBrowser lookup by IconSize.
		/// </summary>
		public static System.Drawing.Image OpenBrowserWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return OpenBrowser_Half;
				case IconSize.Normal: return OpenBrowser;
				case IconSize.NormalUnscaled: return OpenBrowser_Unscaled;
				case IconSize.OneAndAHalf: return OpenBrowser_OneAndAHalf;
				case IconSize.Double: return OpenBrowser_Double;
				// Unhandled sizes throw here.
				default: throw new System.NotSupportedException(string.Format("OpenBrowserWithSize does not support size {0}", iconSize));
			}
		}

		static System.Lazy<System.Drawing.Image> lazy_OpenDocument_Raw = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenDocument@4x.png"));
		public static System.Drawing.Image OpenDocument_Raw { get { return lazy_OpenDocument_Raw.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenDocument = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenDocument@1,33x.png"));
		public static System.Drawing.Image OpenDocument { get { return lazy_OpenDocument.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenDocument_Unscaled = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenDocument@1,66x.png"));
		public static System.Drawing.Image OpenDocument_Unscaled { get { return lazy_OpenDocument_Unscaled.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenDocument_Half = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenDocument@0,67x.png"));
		public static System.Drawing.Image OpenDocument_Half { get { return lazy_OpenDocument_Half.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenDocument_OneAndAHalf = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenDocument@2x.png"));
		public static System.Drawing.Image OpenDocument_OneAndAHalf { get { return lazy_OpenDocument_OneAndAHalf.Value; } }

		static System.Lazy<System.Drawing.Image> lazy_OpenDocument_Double = new System.Lazy<System.Drawing.Image>(() => global::Zenranix.Modeler.Utility.ResourceUtility.LoadDrawingImageFromEmbeddedResources("Theming.Resources.Icons.OpenDocument@2,5x.png"));
		public static System.Drawing.Image OpenDocument_Double { get { return lazy_OpenDocument_Double.Value; } }
	}
}

#pragma warning restore 1591
