/*
 * Models a page-layout template: page size in inches (stored as strings), pixels per inch,
 * margins, canvas width, a root style, optional header and footer drop zones, and an ordered list
 * of top-level widgets. Each stored value lives in an UndoAware holder created in the constructor,
 * and most public setters wrap their changes in UndoManager calls so edits can be undone as one
 * step. Traversals in this class (checking, style cascading, widget collection, hit-testing) visit
 * the header first, then the top-levels in list order, then the footer. Postprocess pushes the
 * root style down the tree, and the insertion methods either fill a drop zone found by hit-testing
 * or add to the top-level list in vertical order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Versioning;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
	[ModelClass("DocumentTemplates", "DocumentTemplate", SdkName = "DocumentTemplates$DocumentTemplate")]
	// ReSharper disable ClassNeverInstantiated.Local
	public sealed class DocumentTemplate : NamedDocument, IHasStyling, IHandlePaste, IWidgetContainer, IPostprocess
	// ReSharper restore ClassNeverInstantiated.Local
	{
		/// <summary>
		/// Every holder is owned by this template and starts from its default. The root style
		/// starts with all six font and color override flags on. Header and footer start null, so
		/// EnableHeader and EnableFooter read false until they are switched on.
		/// </summary>
		public DocumentTemplate(IFolder container, string name) : base(container, name)
		{
			// I'm lazy. I don't want to write undo/redo code for each individual field.
			toplevels = new UndoAwareList<Widget>(this);
			_canvasWidth = new UndoAware<Int32>(this, DEFAULT_CANVAS_WIDTH, false);
			_pageWidth = new UndoAware<String>(this, DEFAULT_PAGE_WIDTH, false);
			_pageHeight = new UndoAware<String>(this, DEFAULT_PAGE_HEIGHT, false);
			_ppi = new UndoAware<Int32>(this, DEFAULT_PPI, false);
			_marginLeftInInch = new UndoAware<Double>(this, DEFAULT_MARGIN_LEFT_IN_INCH, false);
			_marginRightInInch = new UndoAware<Double>(this, DEFAULT_MARGIN_RIGHT_IN_INCH, false);
			_marginTopInInch = new UndoAware<Double>(this, DEFAULT_MARGIN_TOP_IN_INCH, false);
			_marginBottomInInch = new UndoAware<Double>(this, DEFAULT_MARGIN_BOTTOM_IN_INCH, false);
			_style = new UndoAware<MxStyle>(this, new MxStyle(this)
			{
				OverrideFontFamily = true,
				OverrideFontSize = true,
				OverrideBold = true, 
				OverrideItalic = true,
				OverrideFontColor = true,
				OverrideBackgroundColor = true
			}, false);
			_header = new UndoAware<MxHeaderDropZone>(this, null, false);
			_footer = new UndoAware<MxFooterDropZone>(this, null, false);
			_showHeaderAndFooterOnFirstPage = new UndoAware<Boolean>(this, DEFAULT_SHOW_HEADER_AND_FOOTER_ON_FIRST_PAGE, false);
		}


		/// <summary>
		/// Marked as used implicitly, so its callers are not visible here. It forwards with a null
		/// container and an empty name.
		/// </summary>
		[UsedImplicitly]
		private DocumentTemplate() : this(null, "")
		{
		}

		/// <summary>
		/// Also marked as used implicitly. It forwards the container with an empty name.
		/// </summary>
		[UsedImplicitly]
		private DocumentTemplate(IFolder container) : this(container, "")
		{
		}

		public const Int32 DEFAULT_CANVAS_HEIGHT = 600;

		public const Int32 DEFAULT_CANVAS_WIDTH = 800;

		/// <summary>
		/// The default width and height strings are also the values Format compares against, so
		/// changing them changes which stored sizes count as A4 or as one of the formats built from
		/// them.
		/// </summary>
		public const String DEFAULT_PAGE_WIDTH = "8.268";

		public const String DEFAULT_PAGE_HEIGHT = "11.693";

		public const Int32 DEFAULT_PPI = 120;

		public const Double DEFAULT_MARGIN_LEFT_IN_INCH = 0.5;

		public const Double DEFAULT_MARGIN_RIGHT_IN_INCH = 0.5;

		public const Double DEFAULT_MARGIN_TOP_IN_INCH = 0.5;

		public const Double DEFAULT_MARGIN_BOTTOM_IN_INCH = 0.5;

		public const Boolean DEFAULT_SHOW_HEADER_AND_FOOTER_ON_FIRST_PAGE = true;

		/// <summary>
		/// CanInsertTopLevel tests the exact runtime type against this array, so a subclass of a
		/// listed type is not accepted as a top-level.
		/// </summary>
		public static readonly Type[] ToplevelWidgetTypes = {
			typeof (MxDataView),
			typeof (MxDataGrid),
			typeof (MxTemplateGrid),
			typeof (MxTable),
			typeof (MxPageBreak),
			typeof (MxLineBreak),
			typeof (MxTitle),
			typeof (StaticImageViewer),
			};

		/// <summary>
		/// Exposes the same UndoAwareList instance to the model storage. Toplevels below gives
		/// internal callers a read-only enumeration of it.
		/// </summary>
		[ModelProperty("Toplevels", RetentionType.Composite, Mergeable = true, SdkName = "toplevels")]
		private IList<Widget> ToplevelsStorage
		{
			get { return toplevels; }
		}

		private readonly UndoAwareList<Widget> toplevels;

		internal IEnumerable<Widget> Toplevels
		{
			get { return toplevels; }
		}

		[ModelProperty("CanvasWidth", RetentionType.State, SdkName = "canvasWidth")]
		private Int32 CanvasWidthStorage
		{
			get { return _canvasWidth.Value; }
			set { _canvasWidth.Value = value; }
		}

		private readonly UndoAware<Int32> _canvasWidth;
		/// <summary>
		/// The setter clamps inside an undoable step: 6000 is stored as 5000, 300 as 500, and 1200
		/// as is. CanvasWidth then scales the stored setting through DpiUtil.DpiAware.
		/// </summary>
		public Int32 CanvasWidthSetting
		{
			get { return CanvasWidthStorage;  }

			set
			{
				UndoManager.PropDo(this, "canvas width", () =>
				{
					var newValue = value;
					if (newValue > 5000) newValue = 5000;
					if (newValue < 500) newValue = 500;
					CanvasWidthStorage = newValue;
				});
			}
		}

		public Int32 CanvasWidth
		{
			get
			{
				return DpiUtil.DpiAware(CanvasWidthSetting);
			}
		}

		[ModelProperty("PageWidth", RetentionType.Composite, SdkName = "pageWidth")]
		private String PageWidthStorage
		{
			get { return _pageWidth.Value; }
			set { _pageWidth.Value = value; }
		}

		private readonly UndoAware<String> _pageWidth;
		[UsedImplicitly]
		public String PageWidth
		{
			get { return _pageWidth.Value; }
			// Parsing uses the invariant format, so a comma separator fails. A null value makes
			// Trim throw inside the try, which shows the same error. On any error the lambda
			// returns and the stored width is unchanged. The trimmed string, not the parsed
			// number, is stored, so " 8.268 " is saved as "8.268" and still matches a format in
			// Format.
			set
			{
				UndoManager.PropDo(this, "page width", () =>
				{
					Double xxx;
					try { xxx = Double.Parse(value.Trim(), DoubleUtil.InvariantNumberFormatInfo); }
					catch { dialogs.Value.Error("Page width should be a floating-point number with a dot as decimal separator."); return; }

					if (xxx < 1) { dialogs.Value.Error("Page width cannot be smaller than 1."); return; }

					PageWidthStorage = value.Trim();
				});
			}
		}

		[ModelProperty("PageHeight", RetentionType.Composite, SdkName = "pageHeight")]
		private String PageHeightStorage
		{
			get { return _pageHeight.Value; }
			set { _pageHeight.Value = value; }
		}

		private readonly UndoAware<String> _pageHeight;
		[UsedImplicitly]
		public String PageHeight
		{
			get { return _pageHeight.Value; }
			set
			{
				// Same rules as PageWidth: invariant parse of the trimmed text, a minimum of 1, an
				// error dialog with no change on failure, and the trimmed string stored.
				UndoManager.PropDo(this, "page height", () =>
				{
					Double xxx;
					try { xxx = Double.Parse(value.Trim(), DoubleUtil.InvariantNumberFormatInfo); }
					catch { dialogs.Value.Error("Page height should be a floating-point number with a dot as decimal separator."); return; }

					if (xxx < 1) { dialogs.Value.Error("Page height cannot be smaller than 1."); return; }

					PageHeightStorage = value.Trim();
				});
			}
		}

		[UsedImplicitly]
		public DocumentTemplateFormat Format
		{
			// Matching is by exact string, not by number: a width of "8.27" or "8.2680" yields
			// Custom even though it is close to the default. For example, width "11.693" with
			// height "8.268" matches A4Landscape, the default pair swapped.
			get
			{
				if(PageWidthStorage == "16.535" && PageHeightStorage == DEFAULT_PAGE_HEIGHT) return DocumentTemplateFormat.A3Landscape;
				if(PageWidthStorage == DEFAULT_PAGE_HEIGHT && PageHeightStorage == "16.535") return DocumentTemplateFormat.A3Portrait;
				if(PageWidthStorage == DEFAULT_PAGE_HEIGHT && PageHeightStorage == DEFAULT_PAGE_WIDTH) return DocumentTemplateFormat.A4Landscape;
				if(PageWidthStorage == DEFAULT_PAGE_WIDTH && PageHeightStorage == DEFAULT_PAGE_HEIGHT) return DocumentTemplateFormat.A4Portrait;
				if(PageWidthStorage == DEFAULT_PAGE_WIDTH && PageHeightStorage == "5.827") return DocumentTemplateFormat.A5Landscape;
				if(PageWidthStorage == "5.827" && PageHeightStorage == DEFAULT_PAGE_WIDTH) return DocumentTemplateFormat.A5Portrait;
				return DocumentTemplateFormat.Custom;
			}
			set
			{
				// Width and height are written inside one PropDo, so a format change undoes as a
				// single step. Custom, or any value without a case, leaves both sizes unchanged.
				UndoManager.PropDo(this, "page format", () =>
				{
					switch(value)
					{
						case DocumentTemplateFormat.A3Landscape:
							PageWidthStorage = "16.535";
							PageHeightStorage = DEFAULT_PAGE_HEIGHT;
							break;
						case DocumentTemplateFormat.A3Portrait:
							PageWidthStorage = DEFAULT_PAGE_HEIGHT;
							PageHeightStorage = "16.535";
							break;
						case DocumentTemplateFormat.A4Landscape:
							PageWidthStorage = DEFAULT_PAGE_HEIGHT;
							PageHeightStorage = DEFAULT_PAGE_WIDTH;
							break;
						case DocumentTemplateFormat.A4Portrait:
							PageWidthStorage = DEFAULT_PAGE_WIDTH;
							PageHeightStorage = DEFAULT_PAGE_HEIGHT;
							break;
						case DocumentTemplateFormat.A5Landscape:
							PageWidthStorage = DEFAULT_PAGE_WIDTH;
							PageHeightStorage = "5.827";
							break;
						case DocumentTemplateFormat.A5Portrait:
							PageWidthStorage = "5.827";
							PageHeightStorage = DEFAULT_PAGE_WIDTH;
							break;
					}

				});
			}
		}

		[ModelProperty("PPI", RetentionType.Composite, SdkName = "ppi")]
		public Int32 PPI
		{
			get { return _ppi.Value; }
			set { _ppi.Value = value; }
		}

		private readonly UndoAware<Int32> _ppi;


		[ModelProperty("MarginLeftInInch", RetentionType.Composite, SdkName = "marginLeftInInch")]
		public Double MarginLeftInInch
		{
			get { return _marginLeftInInch.Value; }
			set { _marginLeftInInch.Value = value; }
		}

		private readonly UndoAware<Double> _marginLeftInInch;


		[ModelProperty("MarginRightInInch", RetentionType.Composite, SdkName = "marginRightInInch")]
		public Double MarginRightInInch
		{
			get { return _marginRightInInch.Value; }
			set { _marginRightInInch.Value = value; }
		}

		private readonly UndoAware<Double> _marginRightInInch;


		[ModelProperty("MarginTopInInch", RetentionType.Composite, SdkName = "marginTopInInch")]
		public Double MarginTopInInch
		{
			get { return _marginTopInInch.Value; }
			set { _marginTopInInch.Value = value; }
		}

		private readonly UndoAware<Double> _marginTopInInch;


		[ModelProperty("MarginBottomInInch", RetentionType.Composite, SdkName = "marginBottomInInch")]
		public Double MarginBottomInInch
		{
			get { return _marginBottomInInch.Value; }
			set { _marginBottomInInch.Value = value; }
		}

		private readonly UndoAware<Double> _marginBottomInInch;


		[ModelProperty("Style", RetentionType.Composite, SdkName = "style")]
		public MxStyle Style
		{
			get { return _style.Value; }
			// Null is rejected. After the new style is stored, its Container is pointed back at
			// this template.
			set
			{
				if(value == null) throw new ArgumentNullException("value");
				_style.Value = value;
				value.Container = this;
			}
		}

		private readonly UndoAware<MxStyle> _style;

		[ModelProperty("Header", RetentionType.Composite, SdkName = "header", Optional = true)]
		public MxHeaderDropZone Header
		{
			get { return _header.Value; }
			// Only EnableHeader changes the header from outside. A non-null zone has its Container
			// set to this template.
			private set
			{
				_header.Value = value;
				if(value != null) value.Container = this;
			}
		}

		private readonly UndoAware<MxHeaderDropZone> _header;

		[ModelProperty("Footer", RetentionType.Composite, SdkName = "footer", Optional = true)]
		public MxFooterDropZone Footer
		{
			get { return _footer.Value; }
			// Mirrors Header: a private setter driven by EnableFooter, and a non-null zone is
			// re-parented here.
			private set
			{
				_footer.Value = value;
				if(value != null) value.Container = this;
			}
		}

		private readonly UndoAware<MxFooterDropZone> _footer;

		[UsedImplicitly]
		public Boolean EnableHeader
		{
			get { return Header != null; }

			// Turning the header on creates an empty drop zone only when none exists. Turning it
			// off drops the existing zone together with its contents. Setting the current value
			// again does nothing.
			set
			{
				UndoManager.PropDo(this, "enable header", () =>
				{
					if(value && Header == null) Header = new MxHeaderDropZone(this);
					else if(!value && Header != null) Header = null;
				});
			}
		}

		[UsedImplicitly]
		public Boolean EnableFooter
		{
			get { return Footer != null; }

			// Same rules as EnableHeader, applied to the footer drop zone.
			set
			{
				UndoManager.PropDo(this, "enable footer", () =>
				{
					if(value && Footer == null) Footer = new MxFooterDropZone(this);
					else if(!value && Footer != null)Footer = null;
				});
			}
		}

		[ModelProperty("ShowHeaderFooterFirstPage", RetentionType.Composite, SdkName = "showHeaderAndFooterOnFirstPage")]
		public Boolean ShowHeaderAndFooterOnFirstPage
		{
			get { return _showHeaderAndFooterOnFirstPage.Value; }
			set { _showHeaderAndFooterOnFirstPage.Value = value; }
		}

		private readonly UndoAware<Boolean> _showHeaderAndFooterOnFirstPage;

		/// <summary>
		/// The dialog service is resolved on first use, which happens only when a page size fails
		/// validation.
		/// </summary>
		private readonly Lazy<IDialogs> dialogs = new Lazy<IDialogs>(() => DIContainer.ServiceLocator.ObsoleteResolve<IDialogs>());

		public void Postprocess()
		{
			CascadeStyles();
		}

		/// <summary>
		/// The root style cascades itself first, so its resolved values are in place before it is
		/// handed to the header, each top-level, and the footer.
		/// </summary>
		private void CascadeStyles()
		{
			Style.CascadeYourself();
			if(Header != null) Header.CascadeStyle(Style);
			toplevels.ForEach(w => w.CascadeStyle(Style));
			if(Footer != null) Footer.CascadeStyle(Style);
		}

		public override void Check(IProblems problems)
		{
			// The deprecation notice is added before anything else, so every check of a template
			// reports it.
			problems.AddDeprecation(ProblemDescriptions.CW9514__DOCUMENT_TEMPLATES_ARE_DEPRECATED).At(this);

			base.Check(problems);
			// Names are compared case-insensitively with the invariant culture, so "Label1" and
			// "label1" give one error attached to both widgets. Widgets in the header and footer
			// are included.
			foreach(var duplicate in GetAllWidgets().DuplicatesAsDictionary(w => w.Name, StringComparer.InvariantCultureIgnoreCase))
				problems.AddError(ProblemDescriptions.CE0406__DUPLICATE_WIDGET_NAME(duplicate.Key)).AtMany(duplicate.Value);
			if(Header != null) Header.Check(problems);
			foreach(var toplevel in toplevels) toplevel.Check(problems);
			if (Footer != null) Footer.Check(problems);
		}

		public void RemoveToplevel(Widget toplevel)
		{
			// Removal is recorded as a single undoable step.
			UndoManager.Do(this, "remove toplevel", () => toplevels.Remove(toplevel));
		}

		public List<Widget> GetAllWidgets()
		{
			var allWidgets = new List<Widget>();
			ForEachWidgetDo(allWidgets.Add);
			return allWidgets;
		}

		public List<string> GetAllWidgetNames()
		{
			return GetAllWidgets().ConvertAll(w => w.Name);
		}

		/// <summary>
		/// Unlike the duplicate check in Check, this uses case-sensitive ==. It returns null both
		/// when no widget has the name and when two or more do.
		/// </summary>
		public Widget GetWidgetByName(string name)
		{
			var matchingWidgets = new List<Widget>();
			ForEachWidgetDo(widget =>
			{
				if (widget.Name == name)
				{
					matchingWidgets.Add(widget);
				}
			});
			
			if (matchingWidgets.Count != 1)
			{
				return null;
			}
			return matchingWidgets[0];
		}

		/// <summary>
		/// Only widgets whose parameter type is known are added. Dictionary.Add throws
		/// ArgumentException if two such widgets share the exact same name.
		/// </summary>
		public Dictionary<string, DataType> GetParameters()
		{
			var result = new Dictionary<string, DataType>();
			ForEachWidgetDo(widget =>
			{
				var parameterType = widget.GetParameterType();
				if (parameterType.IsKnown)
				{
					result.Add(widget.Name, parameterType);
				}
			});
			return result;
		}

		/// <summary>
		/// Delegates to the header's, each top-level's, and the footer's own ForEachWidgetDo, in
		/// that order. GetAllWidgets, GetParameters and GetWidgetByName all rely on this order.
		/// </summary>
		private void ForEachWidgetDo(Action<Widget> code)
		{
			if (Header != null) Header.ForEachWidgetDo(code);
			foreach (var toplevel in toplevels) toplevel.ForEachWidgetDo(code);
			if (Footer != null) Footer.ForEachWidgetDo(code);
		}
		 

		#region identification
		public override String GetHelpPageName() { return "document-templates"; }

		/// <summary>
		/// The template is the styling root: it offers font styling but no border or background
		/// styling, and GetBorderRectangle returns an empty rectangle.
		/// </summary>
		public Boolean IsRoot { get { return true; } }
		public Boolean HasFontStyling { get { return true; } }
		public Boolean HasBorderAndBackgroundStyling { get { return false; } }

		public DocumentTemplateIdentifier Identifier
		{ get { return new DocumentTemplateIdentifier(GetModule().Identifier, Name); } }

		public Rectangle GetBorderRectangle() { return Rectangle.Empty; }
		public Result CanPaste(Object obj)
		{
			// A null object makes GetType throw, since CanInsertTopLevel does no null check.
			return CanInsertTopLevel(obj);
		}

		private static Result CanInsertTopLevel(Object obj)
		{
			return Result.Conditional(ToplevelWidgetTypes.Contains(obj.GetType()), "A document template only accepts widgets.");
		}

		[SupportedOSPlatform("windows")]
		public void Paste(Object obj, Point location)
		{
			// The cast assumes CanPaste has already accepted the object.
			InsertTopLevel((Widget) obj, location);
		}

		[SupportedOSPlatform("windows")]
		public void InsertTopLevel(Widget newToplevel, Point location)
		{
			// The index counts the leading top-levels whose top edge is at or above the drop
			// point. With top-levels at Y 0, 100 and 200 and a drop at Y 150, the loop passes 0
			// and 100, breaks at 200, and inserts at index 2. This method records no undo step of
			// its own.
			var index = 0;
			foreach(Widget toplevel in toplevels)
			{
				if(location.Y < toplevel.Rectangle.Y) break;
				index++;
			}
			toplevels.Insert(index, newToplevel);
			newToplevel.Container = this;
		}

		//Here, container is only used if type does not need a DocumentTemplate as parameter of its constructor.
		//This only applies to future toolbox widgets (future widgets implement IToolboxWidget).
		//Example: widget in team model contains an additional dependency before it can be placed on a document template.
		public Widget CreateWidgetInstance(Type type, IWidgetContainer container, bool isToolboxWidget)
		{
			// Constructors are tried in order: (container, string) receives the active language
			// code; (container, bool) always receives true; otherwise TypeUtil invokes the
			// single-container constructor. A null container falls back to this template before
			// the language lookup. IsToolboxWidget is then set from the parameter whichever
			// constructor ran.
			Widget instance = null;
			UndoManager.JustDo(this, () =>
			{
				if (container == null) container = this;
				var languageCode = container.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
				
				//Note: the constructor with language is typically used in real runtime widgets.
				//It is not significant in document templates, thus typical widgets that are only used
				//in document templates only implement the second constructor (with the isToolboxWidget being thrown away).
				var constructorWithLanguage = type.GetConstructor(new[] { typeof(IWidgetContainer), typeof(String) });
				var constructorWithIsToolboxWidget = type.GetConstructor(new[] { typeof(IWidgetContainer), typeof(bool) });
				instance = constructorWithLanguage != null ? (Widget)constructorWithLanguage.Invoke(new object[] { container, languageCode })
					: constructorWithIsToolboxWidget != null ? (Widget)constructorWithIsToolboxWidget.Invoke(new object[] { container, true })
					: (Widget)TypeUtil.InvokeConstructor(type, new[] { typeof(IWidgetContainer) }, new object[] { container });

				instance.IsToolboxWidget = isToolboxWidget;
			});

			return instance;
		}

		// We can't generalize this method, because the toolbox only allows querying by widget type 
		public Widget CreatePageNumberWidget(IWidgetContainer container, bool isToolboxWidget)
		{
			// The label is created through CreateWidgetInstance. Its caption, holding page-number
			// and total-page placeholders, is then set in a separate JustDo.
			var label = (MxStaticLabel) CreateWidgetInstance(typeof(MxStaticLabel), container, isToolboxWidget);
			UndoManager.JustDo(this, () => label.Caption = "Page [%pageNumber%] of [%totalPageCount%]");
			return label;
		}

		[SupportedOSPlatform("windows")]
		internal IBox FindBox(Point point)
		{
			// The first part whose rectangle contains the point decides the result: the header,
			// then the first matching top-level, then the footer. A point outside all of them
			// returns null.
			if (Header != null && Header.Rectangle.Contains(point)) return Header.FindBox(point);

			foreach (var toplevel in toplevels) if (toplevel.Rectangle.Contains(point)) return toplevel.FindBox(point);

			if (Footer != null && Footer.Rectangle.Contains(point)) return Footer.FindBox(point);

			return null;
		}

		[SupportedOSPlatform("windows")]
		public bool InsertWidget(Widget widget, Point point)
		{
			bool result = true;
			
			// When no box is hit, the widget becomes a top-level positioned by Y and the method
			// returns true. When the hit box is a drop zone, its Widget is replaced. Any other box
			// returns false and nothing is inserted.
			var box = FindBox(point);

			if(box == null)
				InsertTopLevel(widget, point);
			else
			{
				var zone = box as IDropZone;
				if(zone != null)
					zone.Widget = widget;
				else result = false;
			}

			return result;
		}

		[SupportedOSPlatform("windows")]
		public bool CanInsertWidget(Point point, Widget widget)
		{
			// Open canvas accepts only the top-level types.
			var box = FindBox(point);
				
			if (box == null)
				return CanInsertTopLevel(widget).Successful;
				
			// A point inside the dragged widget's own rectangle is refused.
			if (widget.Rectangle.Contains(point))
				return false;
				
			// Otherwise a box that is a drag-drop target decides through Accepts, and any other
			// box refuses.
			if (box is IDragDropTarget target)
				return target.Accepts(widget).Successful;
				
			return false;
		}

		#endregion		
	}
}
