/*
 * Abstract base for widgets that pick a value through an association path. It keeps an undo-aware
 * selector source, select-page settings, an on-change microflow, and legacy constraint and
 * sort-bar properties that are only loaded. Check validates the attribute path first and goes on
 * to the page, microflow and source only if that passes. WriteWidgetProperties exports the same
 * parts to the client. SelectPageConfig is rebuilt on each read and is used by page checks, usage
 * collection, export and page generation.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.SelectPages;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
	[ModelClass("Forms", "SelectorBase")]
	public abstract class SelectorBase : AttributeWidget, ISelectorWidget, IXPathConstraintContextProvider, IGridSortBarContainer, IPageSettingsContainer
	{
		/// <summary>
		/// Wrapped so that replacing the source goes through undo; ConstrainedBy reads the source's
		/// paths, so it always follows whichever source is current.
		/// </summary>
		private readonly UndoAware<SelectorSource> _selectorSource;
		private PageSettings selectPageSettings;
		private MicroflowSettings onChangeMicroflowSettings;
		private XPathConstraint oldXPathConstraint = null;
		/// <summary>
		/// Filled only from stored models; the live constraint paths come from the selector source
		/// instead.
		/// </summary>
		private readonly List<EntityPath> oldConstrainedByPaths = new List<EntityPath>();
		private GridSortBar oldSortBar;

		public abstract bool UseFormToSelect { get; }

		protected abstract GridSelectionMode SelectionModeForGeneratedGrids { get; }

		protected SelectorBase(IWidgetContainer container) 
			: base(container)
		{
			// Each new selector starts with a database source.
			_selectorSource = new UndoAware<SelectorSource>(this, new SelectorDatabaseSource(this));
			selectPageSettings = new PageSettings(this, null, false);
			onChangeMicroflowSettings = new MicroflowSettings(this, null);
			oldSortBar = new GridSortBar(this);
		}

		[ModelProperty("ConstrainedBy", RetentionType.LoadOnly)]
		public List<EntityPath> OldConstrainedBy
		{
			get { return oldConstrainedByPaths; }
		}

		public UndoAwareList<EntityPath> ConstrainedBy
		{
			get { return SelectorSource.ConstrainedByPaths; }
		}

		[ModelProperty("XPathConstraint", RetentionType.LoadOnly)]
		public XPathConstraint OldXPathConstraint
		{
			get { return oldXPathConstraint; }
			set { oldXPathConstraint = value; }
		}

		[ModelProperty("SelectorSource")]
		public SelectorSource SelectorSource
		{
			get { return _selectorSource.Value; }
			set { _selectorSource.Value = value; }
		}

		[ModelProperty("PopupFormSettings")]
		public PageSettings SelectPageSettings
		{
			get { return selectPageSettings; }
			internal set { selectPageSettings = value; }
		}

		public Result<IEntity> GetSelectorEntity()
		{
			// Both failure cases, no path and a path whose last step resolves to no entity, return
			// this same message.
			var error = string.Format("The {0} does not refer to a (valid) attribute.", Description.Type(this, true));
			if (AttributePath == null)
				return Result.Failure<IEntity>(error);
			var lastEntityOrNull = AttributePath.GetLastStepEntity(this);
			if (lastEntityOrNull == null)
				return Result.Failure<IEntity>(error);
			return Result.Success(lastEntityOrNull);
		}

		[ModelProperty("SortBar", RetentionType.LoadOnly)]
		public GridSortBar OldSortBar
		{
			get { return oldSortBar; }
			set { oldSortBar = value; }
		}

		[ModelProperty("OnChangeMicroflowSettings")]
		public MicroflowSettings OnChangeMicroflowSettings
		{
			get { return onChangeMicroflowSettings; }
			set { onChangeMicroflowSettings = value; }
		}

		public MicroflowSettingsConfig OnChangeMicroflowConfig
		{
			get
			{
				// Built fresh on each read; EnclosingEntity stays null when no entity widget
				// encloses the selector.
				return new MicroflowSettingsConfig("On change")
				{
					SupportsValidation = true,
					SupportsWidgetValidation = true,
					SupportsProgress = true,
					SupportsAsynchronous = true,
					Entity = FindEnclosingEntity(),
					EnclosingEntity = this.FindEnclosingWidget<EntityWidget>().Apply(ew => ew.FindEnclosingEntity())
				};
			}
		}

		public override void CollectUsages(UsagesInfo usages)
		{
			base.CollectUsages(usages);

			SelectPageSettings.CollectUsages(usages, SelectPageConfig);
			usages.AddUsage(OnChangeMicroflowSettings, OnChangeMicroflowSettings.MicroflowId, "On change");
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// An invalid attribute path ends the check here, so page, microflow and source
			// problems show up only once the path is valid.
			if (!CheckAttributePath(problems))
				return;

			SelectPageSettings.Check(problems, SelectPageConfig);

			// On-change settings are checked only inside an entity context; inside a template
			// grid, a set microflow also gets a warning.
			var entityContext = this.FindContaining<IEntityContext>();
			if (entityContext != null)
			{
				OnChangeMicroflowSettings.Check(problems, this, OnChangeMicroflowConfig);
				if (entityContext is TemplateGrid && OnChangeMicroflowSettings.MicroflowId != null)
					problems.AddWarning("Events have no effect inside a non-editable context.").AtProperty(this, "On change");
			}

			SelectorSource.Check(problems);
		}

		protected override Text GetDefaultLabel()
		{
			// The label is the de-camel-cased name of the entity at the path's end point; with no
			// path or an unresolved entity it falls back to Label.
			var label = AttributePath
				.Apply(ap => ap.EntityPath.EndPointId.ApplyResolve(this))
				.Apply(e => e.Name.DeCamelCase());
			return new Text(this).SetEnglishAndDefault(label ?? "Label");
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			// The client path is made relative to the enclosing entity.
			writer.WriteProperty("attributePath", AttributePath.GetClientPath(FindEnclosingEntity()));
			SelectorSource.WriteWidgetProperties(writer);
			// The select page is exported only for selectors that pick through a page.
			if (UseFormToSelect)
				SelectPageSettings.WritePropertiesObject(writer, context.LanguageCode, "selectForm", SelectPageConfig);
			
			// The events object is written only when an on-change microflow is set, and holds that
			// microflow under change.
			if (OnChangeMicroflowSettings.MicroflowId != null)
			{
				writer.WriteStartObjectProperty("events");
				OnChangeMicroflowSettings.WritePropertiesObject(writer, context.LanguageCode, "change", OnChangeMicroflowConfig);
				writer.WriteEndObject();
			}
		}

		/// <summary>
		/// Returns null unless a subclass overrides it, so there is no default sort attribute by
		/// default.
		/// </summary>
		internal virtual AttributePath GetDefaultSortAttributePath()
		{
			return null;
		}

		/// <summary>
		/// The entity the selector's path starts from: that of its enclosing data container.
		/// </summary>
		public IEntity GetSourceEntity()
		{
			return FindEnclosingEntity();
		}

		/// <summary>
		/// The sort-bar interface is served by the load-only legacy sort bar.
		/// </summary>
		GridSortBar IGridSortBarContainer.SortBar => oldSortBar;

		public XPathConstraintContext GetXPathConstraintContext()
		{
			// Without an attribute path, the context gets no entity.
			return new XPathConstraintContext(this, AttributePath == null ? null : AttributePath.GetLastStepEntity(this), true);
		}

		IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();

		/// <summary>
		/// The config of the page the settings open: the select page here; a reference selector
		/// also has its go-to page.
		/// </summary>
		public virtual PageSettingsConfig GetPageSettingsConfig(PageSettings settings) => SelectPageConfig;

		public virtual PageSettingsConfig SelectPageConfig
		{
			get
			{
				// Resolved once per read and captured by both lambdas below, so they use the
				// attribute as it was when the config was built.
				var attribute = AttributePath.Apply(a => a.Resolve(this));
				// A page is required only when the selector picks through a page and Editable is
				// not Never. Page generation and page checks work only when the attribute
				// resolves; otherwise generation reports that no valid attribute is selected, and
				// the check does nothing.
				return new PageSettingsConfig("Select page")
				{
					IsPageRequired = UseFormToSelect && Editable != ConditionSettings.EditableEnum.Never,
					CustomCreatePage = attribute != null
						? Result.Success((Func<IFolder, Page>)(container => SelectPageGenerator.GenerateSelectPage(container, attribute.Container, attribute, SelectionModeForGeneratedGrids)))
						: Result.Failure<Func<IFolder, Page>>("No valid attribute selected"),
					CustomCheckPage = (problems, page) =>
					{
						if (attribute != null)
							SelectPageChecker.CheckSelectPage(problems, page, this, attribute.Container);
					},
					IsSelectPage = true,
					EnforcePageSecurity = false
				};
			}
		}

		public EntityIdentifier EntityId
		{
			// Null when there is no attribute path.
			get { return AttributePath.Apply(p => p.EntityPath.EndPointId); }
		}

		/// <summary>
		/// Shared path rules for selector data sources: paths need at least one step, association
		/// paths at most one step, and only the listed attribute types can be chosen.
		/// </summary>
		protected abstract class DataSourceConfig<T> : IAttributePathConfig
			where T : SelectorBase
		{
			protected readonly T container;

			protected DataSourceConfig(T container)
			{
				this.container = container;
			}

			public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				// A null path fails with its own message instead of being checked.
				if (entityPath != null)
					return entityPath.CheckRequireSteps();
				return Result.Failure("The path should contain at least one step.");
			}

			public virtual Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				// The two results are joined with And, so the association is valid only if both
				// checks pass.
				var valid1 = path.CheckForbidMoreThanOneStep();
				var entity = path.EndPointId.ApplyResolve(context);
				// Reports that the entity lacks the association, unless the entity specializes the
				// association's parent or the association is owned by both sides.
				var valid2 = Result.CheckIf(!(entity.IsSpecializationOf(association.Parent) || association.Owner == Zenranix.Modeler.DomainModels.AssociationOwner.Both), 
					() => EntityPathConfigUtil.EntityDoesNotHaveAssociation(association, entity));
				return valid1.And(valid2);
			}

			public IEnumerable<Type> AllowedTypes
			{
				get
				{
					// A new array of nine attribute types is built on each read.
					return new[] { 
						typeof (AutoNumberAttributeType),
						typeof (CurrencyAttributeType),
						typeof (DateTimeAttributeType),
						typeof (EnumerationAttributeType),
						typeof (FloatAttributeType),
						typeof (IntegerAttributeType),
						typeof (LongAttributeType),
						typeof (StringAttributeType),
						typeof (DecimalAttributeType)
					};
				}
			}
		}
	}
}
