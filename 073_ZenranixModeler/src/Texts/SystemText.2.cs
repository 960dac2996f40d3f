/*
 * Holds one system text: an internal key plus a Text with its translations, owned by a
 * SystemTextCollection. The matching SystemTextInfo, with item, category and parameters, is looked
 * up in SystemTextCollection.AllSystemTexts by key the first time it is needed and then cached.
 * Edits to CurrentText go through the undo manager. Check reports an empty text and checks
 * placeholders against the number of parameters. CollectTexts hands the Text to text-occurrence
 * collection.
 */
#region AUTO GENERATED CONTENT

using static Zenranix.Modeler.Utility.StringUtil;
using Zenranix.Modeler.Storage;

//This class was GENERATED on 22 December 2014 at 23:24:21, NEVER modify it manually.

namespace Zenranix.Modeler.Texts
{
	[Storage.ModelClass("Texts", "SystemText", SdkName="Texts$SystemText")]
 	[Common.SelectableElement]
 	public sealed class SystemText : Common.DocumentObject<Texts.SystemTextCollection>, Utility.IDescribable, Texts.IHasTexts
 	{
		#region Constructors
		/// <summary>
		/// Starts the Text with the English and Dutch defaults from info.
		/// </summary>
		public SystemText(Texts.SystemTextCollection container, string internalKey, SystemTextInfo info): this(container, internalKey)
		{
			textText = new Texts.Text(this, info.English, info.Dutch);
		}

		#endregion

		#region Public properties
		public Texts.SystemTextInfo SystemTextInfo
		{
			get
			{
                // Looked up by key on first access and kept in the field afterwards.
                if (systemTextInfo == null)
                {
                    systemTextInfo = SystemTextCollection.AllSystemTexts[key];
                }
                return systemTextInfo;
			}
		}
		public string CurrentText
		{
			get
			{
				return TextText.CurrentText; 
			}
			set
            {
				// Wrapping the assignment in PropDo records it under the property "text" so it can
				// be undone.
				Utility.UndoManager.PropDo(this, "text", delegate { TextText.CurrentText = value; });
            }
		}

		#endregion

		#region Private fields
		private Texts.SystemTextInfo systemTextInfo;
		#endregion

		#region Member variables
		public const string DEFAULT_KEY = "";
		private Texts.Text textText;
		private string key;
		#endregion

		internal void Check(Common.IProblems problems)
		{
			TextText.WarningIfEmpty(problems, this, "", "Empty system text for item {0} in category {1}", SystemTextInfo.Item, SystemTextInfo.Category);
			// Placeholders in the text are checked against how many parameters the system text
			// defines.
			Microflows.TextTemplate.CheckPlaceHolders(GetProject(), problems, this, TextText, SystemTextInfo.Parameters.Length);
		}

		#region Implementation of IDescribable
		string Utility.IDescribable.GetCustomDescription(Utility.DescriptionType descriptionType)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(Utility.Description.Type(GetType()));
			// Neutral or higher adds item and category; Detail also adds the current text cut to
			// 25 characters, e.g. SystemText: item [category] "…".
			if (descriptionType >= Utility.DescriptionType.Neutral)
				builder.Append(": " + SystemTextInfo.Item + " [" + SystemTextInfo.Category + "]");
			if (descriptionType == Utility.DescriptionType.Detail)
				builder.Append(" \"" + textText.CurrentText.TruncateWithEllipsis(25) + "\"");
			return builder.ToString();
		}
		#endregion

		#region IHasTexts
		public void CollectTexts(Texts.TextOccurrences occurrences)
		{
		    if (TextText != null)
		    {
		        occurrences.AddOccurrence(this, TextText);
		    }
		}
		#endregion

		#region XML loading and creation
		/// <summary>
		/// Creates an empty Text owned by this object and stores the key.
		/// </summary>
		private SystemText(Texts.SystemTextCollection container, string key)
			: base(container)
		{
			textText = new Texts.Text((Common.IDocumentObject)this); 
			this.key = key;
		}
		
		/// <summary>
		/// The key defaults to "" when created with only a container.
		/// </summary>
		[Zenranix.Common.UsedImplicitly]
		private SystemText(Texts.SystemTextCollection container):this(container, "")
		{
		}

		[Storage.ModelProperty("Text", Storage.RetentionType.Container, SdkName = "text")]
		public Texts.Text TextText
		{
			get
			{
				return textText;
			}
			private set
			{
				// A null Text is rejected, and the new Text gets this object as its container so
				// it points back to its owner.
				if (value == null)
					throw new System.ArgumentNullException("value");
				textText = value;
				value.Container = this;
			}
		}

		[Storage.ModelProperty("InternalKey", Storage.RetentionType.Container, SdkName = "key")]
		public string InternalKey
		{
			get
			{
				return key;
			}
			private set
			{
				key = value;
			}
		}
		#endregion
		public override string GetHelpPageName()
		{
			return "system-texts";
		}
    }
}

#endregion //AUTO GENERATED CONTENT
