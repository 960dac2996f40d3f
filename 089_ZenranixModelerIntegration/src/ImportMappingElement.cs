using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	#region Documentation

	/// <summary>
	/// Base class for XML mapping elements.
	/// </summary>

	#endregion

	[ModelClass("ImportMappings", "MappingElement")]
	[FocusObject]
	[DebuggerDisplay("XmlMappingElement {Path}")]
	public abstract class ImportMappingElement : DocumentObject<IImportMappingElementContainer>, IDocumentedObject
	{
		// How the element maps to the XML document
		private ElementPath path;

		// Does the XML schema define it as "many"
		private bool isMany;

		// XML Occurence value as defined in the schema; initially the same as minOccurs
		// other values are 0, 1, unbounded
		private string occurrence;

		// The documenation
		private readonly UndoAware<string> documentation;

		#region Constructor

		/// <summary>
		/// occurrence is stored as given and later compared as a plain string against the schema's
		/// value.
		/// </summary>
		protected ImportMappingElement(IImportMappingElementContainer container, ElementPath path, bool isMany, string occurrence)
			: base(container)
		{
			this.path = path;
			this.isMany = isMany;
			this.occurrence = occurrence;

			documentation = new UndoAware<string>(this, "");
		}

		#endregion

		#region Abstract

		internal abstract ImportMappingElement FindElementByPath(ElementPath path);
		internal abstract bool IsEverythingMapped();
		internal abstract void Check(Problems problems);
		#endregion

		#region Impl

		#region Proprties

		[Category("XSD")]
		public string Name
		{
			// Name, QualifiedName and NamespaceUri all read the path's last step, so the path must
			// have at least one step.
			get { return path.LastStep.QualifiedElementName.Name; }
		}

		[Browsable(false)]
		public XmlQualifiedName QualifiedName
		{
			get { return path.LastStep.QualifiedElementName; }
		}

		[DisplayName("Namespace URI")]
		[Category("XSD")]
		public string NamespaceUri
		{
			get { return path.LastStep.QualifiedElementName.Namespace; }
		}

		[Browsable(false)]
		[ModelProperty("Path", RetentionType.Element)]
		public ElementPath Path
		{
			get { return path; }
			internal set { path = value; }
		}

		/// <summary>
		/// Memory retention of the path, with value elements dropping their last step as the
		/// comment below notes.
		/// </summary>
		[ModelProperty("Path", RetentionType.Memory)]
		[Browsable(false)]
		protected ElementPath DbPath
		{
			get
			{
				// Value elements should store their paths without the last step (that is the value element itself)
				// In memory everything *should* be OK but for model consistency checks stuff below object element
				// is different
				return Name != Zenranix.Modeler.Integration.Resources.DefaultContentName ? path : path.RemoveLastStep();
			}
		}

		[Category("XSD")]
		[DisplayName("Path")]
		public string DisplayPath
		{
			get { return path.ToString(); }
		}

		[ModelProperty("OccursMoreThanOnce", RetentionType.Definition)]
		[Browsable(false)]
		public bool IsMany
		{
			get { return isMany; }
			internal set { isMany = value; }
		}

		[Category("XSD")]
		[DisplayName("Occurrence")]
		[ModelProperty("Occurrence", RetentionType.Definition)]
		public string Occurrence
		{
			get { return occurrence; }
			internal set { occurrence = value; }
		}

		[Category("Common")]
		public string Documentation
		{
			get { return documentation.Value; }
			set { UndoManager.PropDo(this, "documentation", () => documentation.Value = value); }
		}

		#endregion

		/// <summary>
		/// True only when the schema element at Path exists, has the right kind (object or value),
		/// has the same occurrence text and agrees on being many.
		/// </summary>
		internal virtual bool CheckAgainstSchema(Element element)
		{
			Element found = element.FindElementByPath(Path);

			if (found == null)
				return false;

			if (this is ImportMappingObjectElement && !found.IsObjectType)
				return false;

			if (this is ImportMappingValueElement && !found.IsValueType)
				return false;

			if (found.Occurrence != occurrence)
				return false;

			bool foundIsMany = found.IsMany;

			// Do some smart matching (i.e. tolerate 'wrapper parents')
			if (Container is ImportMappingObjectElement imoe)
			{
				for (Element p = found.Container; p != null && p.IsObjectType && p.LocalName != imoe.Name; p = p.Container)
				{
					if (p.IsMany)
					{
						foundIsMany = true;
						break;
					}
				}
			}

			if (IsMany != foundIsMany)
				return false;

			return true;
		}

		#endregion

		#region Static utilities

		/// <summary>
		/// An unknown domain type accepts any XML type; otherwise the XML type must be usable as
		/// the domain type.
		/// </summary>
		internal static bool CheckType(DataType xmlType, DataType domainType)
		{
			if (domainType.Kind == DataTypeKind.Unknown)
				return true;
			
			return xmlType.CanBeUsedAs(domainType);
		}
		#endregion
	}
}
