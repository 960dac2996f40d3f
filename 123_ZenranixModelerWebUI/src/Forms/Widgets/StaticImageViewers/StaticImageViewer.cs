/*
 * Models an image widget whose image, size units and sizes, responsiveness, click action,
 * alternative text and native accessibility settings each sit in an undo-aware field set up in the
 * constructor. The image is stored as an identifier and resolved to the image itself on each read
 * of Image. Contained or owned values (action, alternative text, accessibility settings) get their
 * Container set to this viewer when assigned. Check adds an error for a missing image, then hands
 * the problems on to the click action and to any accessibility settings.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers
{
	/// <summary>
	/// Shows one image of the app's image collections, in a size given in pixels or percent (or
	/// its own), with an action on click and an alternative text for screen readers.
	/// </summary>
	[ModelClass("Forms", "StaticImageViewer", SdkName = "Pages$StaticImageViewer")]
	public class StaticImageViewer : ConditionallyVisibleWidget, IImageWidget, IActionContainer, INativeAccessible, IHasTexts
	{
		private readonly UndoAware<ImageIdentifier> _imageId;
		private readonly UndoAware<ImageSizeUnit> _widthUnit;
		private readonly UndoAware<ImageSizeUnit> _heightUnit;
		private readonly UndoAware<int> _width;
		private readonly UndoAware<int> _height;
		private readonly UndoAware<bool> _responsive;
		private readonly UndoAware<ClientAction> _action;
		private readonly UndoAware<Text> _alternativeText;
		private readonly UndoAware<AccessibilitySettings> _nativeAccessibilitySettings;

		public StaticImageViewer(IWidgetContainer container)
			: base(container)
		{
			_imageId = new UndoAware<ImageIdentifier>(this, null);
			// Both units start at Auto, with width and height 0.
			_widthUnit = new UndoAware<ImageSizeUnit>(this, ImageSizeUnit.Auto);
			_heightUnit = new UndoAware<ImageSizeUnit>(this, ImageSizeUnit.Auto);
			_width = new UndoAware<int>(this, 0);
			_height = new UndoAware<int>(this, 0);
			// A new image is responsive by default.
			_responsive = new UndoAware<bool>(this, true);
			// Every image starts without a click action, so Action is never null.
			_action = new UndoAware<ClientAction>(this, new DoNothingClientAction(this));
			// Null alternative text is allowed; CollectTexts then adds nothing.
			_alternativeText = new UndoAware<Text>(this, null);
			// Null settings are allowed; Check then skips them.
			_nativeAccessibilitySettings = new UndoAware<AccessibilitySettings>(this, null);
		}

		[ModelProperty("Image", RetentionType.Persistent, SdkName = "image")]
		public ImageIdentifier ImageId
		{
			get { return _imageId.Value; }
			// Only the image setter goes through UndoManager.PropDo, under "image"; the other
			// setters assign the field directly.
			set { UndoManager.PropDo(this, "image", () => _imageId.Value = value); }
		}

		public MxImage Image
		{
			// Resolved against this widget on every read; nothing is cached.
			get { return ImageId.ApplyResolve(this); }
		}

		[ModelProperty("WidthUnit", RetentionType.Persistent, SdkName = "widthUnit")]
		public ImageSizeUnit WidthUnit
		{
			get { return _widthUnit.Value; }
			set { _widthUnit.Value = value; }
		}

		[ModelProperty("HeightUnit", RetentionType.Persistent, SdkName = "heightUnit")]
		public ImageSizeUnit HeightUnit
		{
			get { return _heightUnit.Value; }
			set { _heightUnit.Value = value; }
		}

		[ModelProperty("Width", RetentionType.Persistent, SdkName = "width")]
		public int Width
		{
			get { return _width.Value; }
			set { _width.Value = value; }
		}

		[ModelProperty("Height", RetentionType.Persistent, SdkName = "height")]
		public int Height
		{
			get { return _height.Value; }
			set { _height.Value = value; }
		}

		[ModelProperty("Responsive", RetentionType.Persistent, SdkName = "responsive")]
		public bool Responsive
		{
			get { return _responsive.Value; }
			set { _responsive.Value = value; }
		}

		[ModelProperty("ClickAction", RetentionType.Contained, SdkName = "clickAction")]
		public ClientAction Action
		{
			get { return _action.Value; }
			set
			{
				// Use DoNothingClientAction for an image without a click action.
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				_action.Value = value;
				// The viewer takes ownership of the new action.
				value.Container = this;
			}
		}

		[ModelProperty("AlternativeText", RetentionType.Owned, SdkName = "alternativeText", Optional = true)]
		public Text AlternativeText
		{
			get { return _alternativeText.Value; }
			set
			{
				_alternativeText.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("NativeAccessibilitySettings", RetentionType.Contained, SdkName = "nativeAccessibilitySettings", Optional = true)]
		public AccessibilitySettings NativeAccessibilitySettings
		{
			get { return _nativeAccessibilitySettings.Value; }
			set
			{
				_nativeAccessibilitySettings.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// An image takes no tab index.
		/// </summary>
		public override bool HasTabIndex => false;

		/// <summary>
		/// An image added to a native page is decorative until it is made accessible.
		/// </summary>
		public bool DefaultAccessibility => false;

		public ImageIdentifier GetImageIdForExport()
		{
			// Export uses the stored identifier, not the resolved image.
			return ImageId;
		}

		public ActionConfig GetActionConfig(ClientAction clientAction)
		{
			// The same configuration is returned for any action: the entity found by
			// FindEnclosingEntity and the caption "On click".
			return new ActionConfig(FindEnclosingEntity(), "On click");
		}

		public void CollectTexts(TextOccurrences occurrences)
		{
			if (AlternativeText != null)
				occurrences.AddOccurrence(this, AlternativeText);
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// The error is attached to the Image property.
			if (ImageId == null)
				problems.LegacyAddError("No image selected.").AtProperty(this, "Image");
			// Needs no null check, because the constructor and the Action setter keep Action
			// non-null.
			Action.Check(problems);
			NativeAccessibilitySettings?.Check(problems);
		}
	}
}
