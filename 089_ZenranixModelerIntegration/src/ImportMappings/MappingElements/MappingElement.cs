using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings.MappingElements {
	/// <summary>
	/// The base class for all mapping elements, except content.
	/// </summary>
	[DebuggerDisplay("XmlMappingElement {Path}"), FocusObject]
	[ModelClass("ImportMappings", "MappingElement")]
	public abstract class MappingElement : DocumentObject<IMappingElementContainer>, IDocumentedObject {
		private ElementPath path;
		private bool isMany;
		private string occurrence;
		private readonly UndoAware<string> documentation;

		#region Constructor.

		protected MappingElement(IMappingElementContainer container, ElementPath path, bool isMany, string occurrence) : base(container) {
			this.path = path;
			this.isMany = isMany;
			this.occurrence = occurrence;
			// Documentation starts empty, not null, so Documentation never returns null before a
			// value is set.
			documentation = new UndoAware<string>(this, "");
		}
		#endregion

		#region Properties.

		/// <summary>
		/// The name of this element as used in the Xml schema.
		/// </summary>
		[Category("XSD")]
		public string Name {
			get {
				return path.LastStep.QualifiedElementName.Name;
			}
		}

		[Browsable(false)]
		public XmlQualifiedName QualifiedName {
			get {
				return path.LastStep.QualifiedElementName;
			}
		}

		/// <summary>
		/// The namespace URI of this element as used in the Xml schema.
		/// </summary>
		[Category("XSD"), DisplayName("Namespace URI")]
		public string NamespaceUri {
			get {
				return path.LastStep.QualifiedElementName.Namespace;
			}
		}

		[ModelProperty("Path", RetentionType.Persist), Browsable(false)]
		public ElementPath Path {
			get {
				return path;
			}
			internal set {
				path = value;
			}
		}

		[ModelProperty("Path", RetentionType.Store), Browsable(false)]
		protected ElementPath DbPath {
			get {
				// For the default content element the stored path leaves out the last step, while
				// the persisted Path keeps the full path.
				return Name == Resources.DefaultContentName ? path.RemoveLastStep() : path;
			}
		}


		/// <summary>
		/// The path of this element as used in the Xml schema.
		/// </summary>
		[Category("XSD"), DisplayName("Path")]
		public string DisplayPath {
			get {
				return path.ToString();
			}
		}

		/// <summary>
		/// Whether or not this element can occur more than once within the root element.
		/// </summary>
		[ModelProperty("OccursMoreThanOnce", RetentionType.Default), Browsable(false)]
		public bool IsMany {
			get {
				return isMany;
			}
			internal set {
				isMany = value;
			}
		}

		/// <summary>
		/// The part of an attribute or element declaration in a W3C XML Schema that must specify the number of times the element or attribute can occur.
		/// </summary>
		[Category("XSD"), ModelProperty("Occurrence", RetentionType.Default), DisplayName("Occurrence")]
		public string Occurrence {
			get {
				return occurrence;
			}
			internal set {
				occurrence = value;
			}
		}

		/// <summary>
		/// The documentation of this mapping element.
		/// </summary>
		[Category("Common"), ModelProperty("Documentation", RetentionType.Persist)]
		public string Documentation {
			get { return documentation.Value; }
			set {
				// Going through UndoManager lets the change be undone; setting the field directly
				// would bypass undo.
				UndoManager.PropDo(this, "documentation", () => documentation.Value = value);
			}
		}
		#endregion

		#region Methods.

		/// <summary>
		/// Finds element based on its path, that is equal to the path provided.
		/// </summary>
		/// <param name="path">The path to search for.</param>
		/// <returns>The element, if found.</returns>
		internal abstract MappingElement FindElementByPath(ElementPath path);
		internal abstract bool IsEverythingMapped();
		public abstract void CollectUsages(Usages usages);
		internal abstract void Check(Problems problems);

		internal virtual bool CheckAgainstSchema(Element element) {
			Element elementToCheck = element.FindElementByPath(Path);
			if (elementToCheck == null) {
				return false;
			}
			if (this is MappingObjectElement && !elementToCheck.IsObjectType) {
				return false;
			}
			if (this is MappingValueElement && !elementToCheck.IsValueType) {
				return false;
			}
			// Occurrence is compared as text, so any change in how the schema writes it counts as
			// a mismatch.
			if (elementToCheck.Occurrence != occurrence) {
				return false;
			}
			// Starts from the schema flag and turns it true if any object ancestor up to the
			// container repeats, since intermediate levels with no mapping of their own still
			// repeat this element.
			bool isxMany = elementToCheck.IsMany;
			MappingObjectElement container = Container as MappingObjectElement;
			if (container != null) {
				Element currentElement = elementToCheck.Container;
				// The climb stops at the first ancestor whose local name matches the container, by
				// name only, or at the first non-object element.
				while (currentElement != null && currentElement.IsObjectType && currentElement.LocalName != container.Name) {
					if (currentElement.IsMany) {
						isxMany = true;
						break;
					}
					currentElement = currentElement.Container;
				}
			}
			// A mismatch in either direction fails, because the mapping was made for the other
			// cardinality.
			if (IsMany != isxMany) {
				return false;
			}

			return true;
		}

		internal static bool CheckType(DataType xmlType, DataType domainType) {
			// AutoNumber attributes accept any schema type, since their values come from the
			// domain and not from the import.
			if (domainType.Kind == DataTypeKind.AutoNumber) {
				return true;
			}

			if (xmlType.CanBeUsedAs(domainType)) {
				return true;
			}

			return false;
		}
		#endregion

		#region Context.

		public abstract System.Collections.Generic.List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor,
			Point location);
		#endregion
	}
}
