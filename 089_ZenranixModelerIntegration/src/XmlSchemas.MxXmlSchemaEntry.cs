/*
 * One stored schema document: its target namespace, the location it was imported from and its raw
 * text, plus two localized-format strings kept as cache. An entry can be built from a loaded
 * XmlSchema, from explicit values, or empty. Every string defaults to empty, and each setter
 * simply assigns its field.
 */
using System.Xml.Schema;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("XmlSchemas", "XmlSchemaContents", SdkName = "XmlSchemas$XmlSchemaEntry")]
	public sealed class MxXmlSchemaEntry : DocumentObject<IDocumentObject>
	{
		public const string DEFAULT_TARGET_NAMESPACE = "";

		public const string DEFAULT_LOCATION = "";

		public const string DEFAULT_CONTENTS = "";

		public const string DEFAULT_LOCALIZED_LOCATION_FORMAT = "";

		public const string DEFAULT_LOCALIZED_CONTENTS_FORMAT = "";

		private string targetNamespace;

		private string location;

		private string contents;

		private string localizedLocationFormat;

		private string localizedContentsFormat;

		/// <summary>
		/// A null schema leaves all fields empty. A null target namespace or source URI keeps the
		/// empty default. XmlSchemaUtil.GetContents produces the text.
		/// </summary>
		public MxXmlSchemaEntry(IDocumentObject container, XmlSchema schema)
			: this(container)
		{
			if (schema != null)
			{
				if (schema.TargetNamespace != null)
				{
					this.TargetNamespace = schema.TargetNamespace;
				}
				if (schema.SourceUri != null)
				{
					this.Location = schema.SourceUri;
				}
				this.Contents = XmlSchemaUtil.GetContents(schema);
			}
		}

		/// <summary>
		/// Stores the given strings as they are, null included. The localized formats always start
		/// empty.
		/// </summary>
		public MxXmlSchemaEntry(IDocumentObject container, string targetNamespace, string location, string contents)
			: base(container)
		{
			this.targetNamespace = targetNamespace;
			this.location = location;
			this.contents = contents;
			this.localizedLocationFormat = "";
			this.localizedContentsFormat = "";
		}

		/// <summary>
		/// Marked as used implicitly; builds an entry with every string empty.
		/// </summary>
		[UsedImplicitly]
		private MxXmlSchemaEntry(IDocumentObject container)
			: this(container, "", "", "")
		{
		}

		[ModelProperty("TargetNamespace", RetentionType.Ast, SdkName = "targetNamespace")]
		public string TargetNamespace
		{
			get
			{
				return this.targetNamespace;
			}
			set
			{
				this.targetNamespace = value;
			}
		}

		[ModelProperty("Location", RetentionType.Ast, SdkName = "location")]
		public string Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location = value;
			}
		}

		[ModelProperty("Contents", RetentionType.Ast, SdkName = "contents")]
		public string Contents
		{
			get
			{
				return this.contents;
			}
			set
			{
				this.contents = value;
			}
		}

		/// <summary>
		/// Retained as cache rather than in the AST, unlike the three properties above.
		/// </summary>
		[ModelProperty("LocalizedLocationFormat", RetentionType.Cache, SdkName = "localizedLocationFormat")]
		public string LocalizedLocationFormat
		{
			get
			{
				return this.localizedLocationFormat;
			}
			set
			{
				this.localizedLocationFormat = value;
			}
		}

		[ModelProperty("LocalizedContentsFormat", RetentionType.Cache, SdkName = "localizedContentsFormat")]
		public string LocalizedContentsFormat
		{
			get
			{
				return this.localizedContentsFormat;
			}
			set
			{
				this.localizedContentsFormat = value;
			}
		}
	}
}
