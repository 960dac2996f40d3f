/*
 * Defines a property spec that edits an Image through a file-selector control, either inline in a
 * form group or in a modal dialog. Fluent setters store background colour, fallback image,
 * shrink-to-fit and editability in fields, and CreateInnerControl copies them and the current
 * value into a new view model. UpdateInnerControl copies them again into a reused control's view
 * model, together with SetValue as its store callback. EditValue opens a dialog whose form adds a
 * nested selector spec with the same name and sizes. GroupUtil.AddImageFileSelector creates the
 * spec and appends it to a group.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework
{
	public class ImageFileSelectorSpec : FluentPropertySpec<Image, ImageFileSelectorSpec>, IPropertyEditor
	{
		private readonly IDialogs dialogs;
		private readonly IProcessRunnerFactory processRunnerFactory;
		private readonly IFileSystem fileSystem;
		private readonly IDialogManager dialogManager;
		private readonly IImageParser imageParser;
		private readonly Size previewSize;
		private readonly Size imageMaxSize;
		private Image fallbackImage;
		private Color imageBackgroundColor = ColorScheme.Controls.ImageSelector.ImageBackground;
		private bool shrinkImageToFit;
		private bool isEditable = true;

		protected override PropertyKind Kind => PropertyKind.ImageSelector;

		public ImageFileSelectorSpec(LocalizableString name, Size previewSize, Size imageMaxSize) : base(name)
		{
			// Services are resolved from the service locator once per spec, at construction, and
			// kept for every control this spec builds.
			dialogs = DIContainer.ServiceLocator.ObsoleteResolve<IDialogs>();
			processRunnerFactory = DIContainer.ServiceLocator.ObsoleteResolve<IProcessRunnerFactory>();
			fileSystem = DIContainer.ServiceLocator.ObsoleteResolve<IFileSystem>();
			dialogManager = DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>();
			imageParser = DIContainer.ServiceLocator.ObsoleteResolve<IImageParser>();
			this.previewSize = previewSize;
			this.imageMaxSize = imageMaxSize;
		}

		protected override IPropertyViewState GetPropertyViewState()
		{
			// The view state carries a true flag and the fallback image, whereas SelectorSpec
			// passes false and no image.
			return new ImageActionButtonPropertyViewState(true, fallbackImage);
		}

		internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
		{
			// SetValue becomes the view model's store callback, so an image chosen in the control
			// is written through this spec's setter; previewSize goes to the constructor, while
			// imageMaxSize becomes BitmapSize.
			var viewModel = new ImageFileSelectorViewModel(processRunnerFactory, fileSystem, dialogs, imageParser, previewSize, SetValue)
			{
				Bitmap = GetValue(),
				FallbackBitmap = fallbackImage,
				BitmapSize = imageMaxSize,
				ShrinkImageToFit = shrinkImageToFit,
				IsEditable = isEditable,
				BackgroundColor = imageBackgroundColor
			};
			return new ImageFileSelector(viewModel, dialogs);
		}

		internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
		{
			var imageFileSelector = (ImageFileSelector)innerControl;
			var viewModel = ((ImageFileSelectorViewModel)imageFileSelector.DataContext);
			// The store callback is replaced because the control may have been built for an
			// earlier spec; without this, selections would go to that spec's setter.
			viewModel.StoreImage = SetValue;
			viewModel.Bitmap = GetValue();
			viewModel.FallbackBitmap = fallbackImage;
			viewModel.BitmapSize = imageMaxSize;
			// PreviewSize is assigned as a property here, since at creation it was only a
			// constructor argument.
			viewModel.PreviewSize = this.previewSize;
			viewModel.ShrinkImageToFit = shrinkImageToFit;
			viewModel.IsEditable = isEditable;
			viewModel.BackgroundColor = imageBackgroundColor;
		}

		protected override bool InnerEquals(PropertySpec<Image> other)
		{
			// Sizes, fallback image and options are not compared; any ImageFileSelectorSpec
			// matches, and those settings are re-applied in UpdateInnerControl.
			return other is ImageFileSelectorSpec;
		}

		public ImageFileSelectorSpec ImageBackgroundColor(Color color)
		{
			imageBackgroundColor = color;
			return this;
		}

		public ImageFileSelectorSpec FallbackImage(Image image)
		{
			fallbackImage = image;
			return this;
		}

		public ImageFileSelectorSpec ShrinkImageToFit(bool shrinkToFit)
		{
			shrinkImageToFit = shrinkToFit;
			return this;
		}

		/// <summary>
		/// Called with no argument, it sets true, which matches the field's initial value.
		/// </summary>
		public ImageFileSelectorSpec Editable(bool _editable = true)
		{
			isEditable = _editable;
			return this;
		}

		public object EditValue(IPropertyContext propertyContext)
		{
			// The dialog's editability comes from the property context rather than from this
			// spec's isEditable.
			var form = new ImageFileSelectorForm(this, propertyContext.PropertyInfo.IsEditable);
			// When ShowEtoDialog returns false, the value from the property context is returned,
			// so cancelling leaves the property as it was.
			return dialogManager.ShowEtoDialog(form) ? form.Image : propertyContext.PropertyInfo.GetValue();
		}

		private class ImageFileSelectorForm : DefaultFormSpec
		{
			private readonly ImageFileSelectorSpec imageFileSelectorSpec;

			/// <summary>
			/// Set only by the nested selector's setter and read by EditValue after the dialog
			/// closes; it stays null if no image was chosen.
			/// </summary>
			internal Image Image { get; private set; }

			public ImageFileSelectorForm(ImageFileSelectorSpec imageFileSelectorSpec, bool canEdit)
			{
				this.imageFileSelectorSpec = imageFileSelectorSpec;
				this.CanEdit = canEdit;
			}

			protected override bool CanEdit { get; }

			public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
			{
				// The nested selector reads the outer spec's value but writes only into Image, so
				// the outer property changes only through EditValue's return value.
				grp.AddImageFileSelector(imageFileSelectorSpec.Name, imageFileSelectorSpec.previewSize, imageFileSelectorSpec.imageMaxSize)
					.Get(imageFileSelectorSpec.GetValue)
					.Set(image => Image = image)
					.FallbackImage(imageFileSelectorSpec.fallbackImage)
					.ShrinkImageToFit(imageFileSelectorSpec.shrinkImageToFit);
			}

			public override string Title => "Upload Image";
		}
	}

	public static partial class GroupUtil
	{
		/// <summary>
		/// Adds an image selector with a preview of the given size and an upload button; uploaded images are limited to imageMaxSize.
		/// </summary>
		public static ImageFileSelectorSpec AddImageFileSelector(this IGroup grp, LocalizableString name, Size previewSize, Size imageMaxSize)
		{
			// The spec is in the group before it is returned, so fluent calls on the result
			// configure the element already added.
			var spec = new ImageFileSelectorSpec(name, previewSize, imageMaxSize);
			grp.Elements.Add(spec);
			return spec;
		}
	}
}
