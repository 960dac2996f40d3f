/*
 * Extends the action-button view model so that the button also shows a preview image and a short
 * text for image values. Image and Text both look at the current Value, which may be an ImageInfo,
 * an Eto image or an ImageIdentifier. A second property monitor announces Image whenever Value
 * changes, so the preview follows each edit.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyImageActionViewModel : PropertiesPropertyActionViewModel
	{
		private readonly IProjectManager projectManager;
		private readonly IMxImageCache mxImageCache;

		private readonly Eto.Drawing.Image defaultImage;
		private readonly PropertyChangeMonitor propertyChangeMonitor = new PropertyChangeMonitor();

		/// <summary>
		/// An ImageIdentifier is resolved against the open project and fetched from the image
		/// cache. With no project open, or for any other value, the view state's default image is
		/// shown.
		/// </summary>
		public Eto.Drawing.Image Image
		{
			get
			{
				var value = Value;
				var imageInfo = value as ImageInfo;
				if (imageInfo != null)
				{
					return imageInfo.Image;
				}
				switch (value)
				{
					case Eto.Drawing.Image image:
						return image;
					case ImageIdentifier imageIdentifier when this.projectManager.Project != null:
						return this.mxImageCache.GetImage(
							IdentifierUtil.Resolve(imageIdentifier, this.projectManager.Project));
					default:
						return this.defaultImage;
				}
			}
		}

		/// <summary>
		/// An ImageInfo without an image gives empty text. An Eto image is labelled as the default
		/// only when it is the same as the default image, and any other image is labelled as
		/// selected. An identifier shows its ToString even when no project is open.
		/// </summary>
		public override string Text
		{
			get
			{
				var value = Value;
				var imageInfo = value as ImageInfo;
				if (imageInfo != null)
				{
					return imageInfo.Image != null ? imageInfo.Description : string.Empty;
				}
				switch (value)
				{
					case Eto.Drawing.Image image:
						if (image == this.defaultImage)
						{
							return (string) Localizations.I18n("(Default)");
						}
						return (string) Localizations.I18n("(Selected)");

					case ImageIdentifier imageIdentifier:
						return imageIdentifier.ToString();
					default:
						return string.Empty;
				}
			}
		}

		public PropertiesPropertyImageActionViewModel(IPropertyContext propertyContext, IProjectManager projectManager,
			IMxImageCache mxImageCache, IPropertyEditorFactory propertyEditorFactory) : base(propertyContext, propertyEditorFactory)
		{
			this.projectManager = projectManager;
			this.mxImageCache = mxImageCache;
			// The base constructor has already accepted the view state as an action-button state,
			// so it must pass both checks.
			if (!(propertyContext.PropertyInfo.ViewState is ImageActionButtonPropertyViewState viewState))
			{
				throw new InvalidOperationException();
			}
			this.defaultImage = viewState.DefaultImage;
			// Text needs no handler here because the base Execute already announces it after each
			// edit.
			this.propertyChangeMonitor.AddPropertyEvent(this, nameof(PropertiesPropertyViewModel<object>.Value), () =>
			{
				OnPropertyChanged(nameof(Image));
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// This clears only this class's monitor; the base Dispose clears the monitor that
				// holds the command's handler.
				this.propertyChangeMonitor.ClearPropertyEvents();
			}
			base.Dispose(disposing);
		}
	}
}
