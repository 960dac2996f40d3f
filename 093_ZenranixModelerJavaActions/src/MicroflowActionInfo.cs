/*
 * Model object owned by a Java action that holds how the action appears as a microflow action:
 * caption, category and icon, each undo-aware. Caption and category start empty, and the icon
 * starts null. The icon is reported as a usage so that references to the image can be tracked.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("JavaActions", "MicroflowActionInfo")]
	public sealed class MicroflowActionInfo : DocumentObject<JavaAction>, IHasUsages
	{
		public const string DEFAULT_CAPTION = "";
		public const string DEFAULT_CATEGORY = "";
		private readonly UndoAware<string> _caption;
		private readonly UndoAware<string> _category;
		private readonly UndoAware<ImageIdentifier> _iconId;

		[ModelProperty("Caption", RetentionType.OptimizeSize)]
		public string Caption
		{
			get
			{
				return _caption.Value;
			}
			set
			{
				_caption.Value = value;
			}
		}

		[ModelProperty("Category", RetentionType.OptimizeSize)]
		public string Category
		{
			get
			{
				return _category.Value;
			}
			set
			{
				_category.Value = value;
			}
		}

		[ModelProperty("Icon", RetentionType.OptimizeSize)]
		public ImageIdentifier IconId
		{
			get
			{
				return _iconId.Value;
			}
			set
			{
				_iconId.Value = value;
			}
		}

		public MicroflowActionInfo(JavaAction container)
			: base(container)
		{
			_caption = new UndoAware<string>((IUndoManagerProvider)this, "");
			_category = new UndoAware<string>((IUndoManagerProvider)this, "");
			_iconId = new UndoAware<ImageIdentifier>((IUndoManagerProvider)this, null);
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// Only the icon is reported; caption and category are plain text with no references.
			usages.AddUsage(this, IconId, "Icon");
		}
	}
}
