/*
 * Model object for one value of an enumeration. It holds a plain name, a translatable caption Text
 * and an optional image reference that is kept through an undo-aware wrapper. Caption reads and
 * writes the caption's current text. The identifier is rebuilt on every access from the
 * container's identifier and the current name, so renaming a value changes its identifier. Check
 * reports name problems under a config that permits empty names and warns when the caption is
 * empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Serialization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Enumerations
{
	[SelectableElement]
	[ModelClass("Enumerations", "EnumerationValue", SdkName = "Enumerations$EnumerationValue")]
	public sealed class EnumerationValue : DocumentObject<Enumeration>, IEnumerationValue
	{
		public const string DEFAULT_NAME = "";

		/// <summary>
		/// Shared blank 16x16 bitmap returned by GridImage when no image is set.
		/// </summary>
		private static readonly Bitmap emptyBmp = new Bitmap(16, 16);
		private static readonly Image errorIcon = Icons.Error;

		private string name;
		private Text captionText;
		private readonly UndoAware<ImageIdentifier> _imageId;

		private static readonly NameConfig nameConfig = new NameConfig { AllowEmpty = true };

		public EnumerationValue(Enumeration container, string name, string caption) : this(container, name)
		{
			// Runs the caption assignment through UndoManager.JustDo, filling both the English and
			// the default text with the same string.
			UndoManager.JustDo(this, () => CaptionText.SetEnglishAndDefault(caption));
		}

		public string Caption
		{
			get { return captionText.CurrentText; }
			set { captionText.CurrentText = value; }
		}

		public Image GridImage
		{
			get
			{
				if (ImageId == null)
					return emptyBmp;

				MxImage image = ImageId.Resolve(this);
				// An image id that does not resolve falls back to the error icon rather than
				// returning null.
				return image != null ? image.Image : errorIcon;
			}
		}

		public static NameConfig NameConfig => nameConfig;

		public MxImage Image => ImageId.Resolve(this);
		public override string ToString() { return this.name; }
		/// <summary>
		/// Yields the container identifier's string form, a dot, then the value name.
		/// </summary>
		public string ToExpressionString() { return this.Container.Identifier + "." + this.Name; }

		internal void Check(IProblems problems)
		{
			problems.CheckName(nameConfig, this, this.Name);
			this.CaptionText.WarningIfEmpty(problems, this, "Caption", "Empty enumeration value caption");
		}

		[Browsable(false)]
		public EnumerationValueIdentifier Identifier => new EnumerationValueIdentifier(this.Container.Identifier, Name);

		Identifier IIdentifiable.Identifier => Identifier;

		private EnumerationValue(Enumeration container, string name) : base(container)
		{
			this.name = name;
			this.captionText = new Text(this);
			this._imageId = new UndoAware<ImageIdentifier>(this, null, false);
		}

		[UsedImplicitly]
		private EnumerationValue(Enumeration container) : this(container, "") { }

		[ModelProperty("Name", RetentionType.ChangeTracking, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		[ModelProperty("Caption", RetentionType.ChangeTracking, SdkName = "caption")]
		public Text CaptionText
		{
			get { return this.captionText; }
			// Rejects null and re-points the new Text's Container at this value so the text stays
			// owned by it.
			private set
			{
				if (value == null) throw new ArgumentNullException("value");
				this.captionText = value;
				value.Container = this;
			}
		}

		[ModelProperty("Image", RetentionType.ChangeTracking, SdkName = "image", Optional = true)]
		public ImageIdentifier ImageId
		{
			get { return this._imageId.Value; }
			set { this._imageId.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, this.ImageId, "Image");
		}

		public void CollectTexts(TextOccurrences occurrences)
		{
			// Only a non-null caption is reported as a text occurrence.
			if (this.CaptionText != null)
				occurrences.AddOccurrence(this, this.CaptionText);
		}

		public override string GetHelpPageName() { return "enumerations"; }
	}
}
