/*
 * Serves as the abstract base of mapping elements. It stores schema occurrence bounds, a nillable
 * flag and undoable documentation, and declares the lookup, schema-check, completeness, usage,
 * checking, menu and equivalence operations that subclasses implement. A maxOccurs of -1 stands
 * for unbounded, as OccursMoreThanOnce and Occurrence treat it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
	[FocusObject]
	[ModelClass("ExportMappings", "MappingElement")]
	public abstract class MappingElement : DocumentObject<IMappingElementContainer>, IDocumentedObject, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IContextMenu
	{
		private int minOccurs;

		private int maxOccurs;

		private bool nillable;

		private readonly UndoAware<string> documentation;

		[Browsable(false)]
		[ModelProperty("MinOccurs", RetentionType.Required)]
		public int MinOccurs
		{
			get
			{
				return minOccurs;
			}
			internal set
			{
				minOccurs = value;
			}
		}

		[Browsable(false)]
		[ModelProperty("MaxOccurs", RetentionType.Required)]
		public int MaxOccurs
		{
			get
			{
				return maxOccurs;
			}
			internal set
			{
				maxOccurs = value;
			}
		}

		[Browsable(false)]
		public bool OccursMoreThanOnce
		{
			get
			{
				// MaxOccurs 1 gives false, while 2 or -1 (unbounded) give true.
				return maxOccurs == -1 || maxOccurs > 1;
			}
		}

		[Category("XSD")]
		public string Occurrence
		{
			get
			{
				// For example, 0 and -1 give "0..*", 0 and 3 give "0..3", and 1 and 1 give "1".
				if (minOccurs != maxOccurs)
				{
					return minOccurs + ".." + ((maxOccurs != -1) ? maxOccurs.ToString() : "*");
				}
				return minOccurs.ToString();
			}
		}

		[ModelProperty("Nillable", RetentionType.Required)]
		[Category("XSD")]
		public bool Nillable
		{
			get
			{
				return nillable;
			}
			internal set
			{
				nillable = value;
			}
		}

		[ModelProperty("Documentation", RetentionType.Optional)]
		[Category("Common")]
		public string Documentation
		{
			get
			{
				return documentation.Value;
			}
			set
			{
				UndoManager.PropDo(this, "documentation", delegate
				{
					documentation.Value = value;
				});
			}
		}

		protected MappingElement(IMappingElementContainer container, int minOccurs, int maxOccurs, bool nillable)
			: base(container)
		{
			this.minOccurs = minOccurs;
			this.maxOccurs = maxOccurs;
			this.nillable = nillable;
			// Documentation starts as an empty string.
			documentation = new UndoAware<string>(this, "");
		}

		internal abstract MappingNamedElement FindElementByPath(ElementPath path);

		/// <summary>
		/// Requires exact equality of minOccurs, maxOccurs and nillable; overrides call this first
		/// and then add their own checks.
		/// </summary>
		internal virtual bool CheckAgainstSchema(Element element)
		{
			if (element.MinOccurs != minOccurs || element.MaxOccurs != maxOccurs || element.Nillable != Nillable)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A domain type of kind Error is accepted without comparison; any other type passes only
		/// if it can be used as the XML type.
		/// </summary>
		internal static bool CheckType(DataType domainType, DataType xmlType)
		{
			if (domainType.Kind == DataTypeKind.Error)
			{
				return true;
			}
			if (domainType.CanBeUsedAs(xmlType))
			{
				return true;
			}
			return false;
		}

		internal abstract bool IsEverythingMapped();

		public abstract void CollectUsages(Usages usages);

		internal abstract void Check(Problems problems);

		public abstract List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location);

		/// <summary>
		/// Returns the first child that is equivalent to the schema element, or null when no child
		/// matches.
		/// </summary>
		public static MappingElement FindEquivalentChildElement(IMappingElementContainer mappingContainer, Element exportElement)
		{
			return ObjectUtil.Apply(mappingContainer, (IMappingElementContainer mc) => mc.Children.FirstOrDefault((MappingElement mappingElement) => mappingElement.IsEquivalentTo(exportElement)), null);
		}

		public abstract bool IsEquivalentTo(Element exportElement);
	}
}
