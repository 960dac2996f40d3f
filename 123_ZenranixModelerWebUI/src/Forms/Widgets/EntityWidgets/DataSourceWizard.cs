/*
 * Builds a dialog that lets the user choose where an entity widget gets its data. The constructor
 * asks the widget for its allowed data source types and builds one OptionsPerType for each,
 * holding ready-made candidate DataSource objects. It drops types with no candidates and then
 * picks an initial type and option. CollectControls renders type radio buttons, the options of the
 * chosen type, optional fields for a new microflow and an auto-fill checkbox, all bound to the
 * wizard's fields through Get/Set callbacks. After commit, AfterCommit creates the microflow when
 * the chosen option is "Create new microflow".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	/// <summary>
	/// Holds the user's choice in selectedType and selectedOption; callers read the result through
	/// DataSource and AutoFill.
	/// </summary>
	public class DataSourceWizard : FormObject
	{
		private readonly EntityWidget entityWidget;

		private readonly IEntity entity;

		/// <summary>
		/// Only types that produced at least one option are kept, so Options[0] is valid on every
		/// entry.
		/// </summary>
		private List<DataSourceWizard.OptionsPerType> optionsPerTypes;

		/// <summary>
		/// Kept in step with selectedOption: the option always comes from this type's Options,
		/// because every place that sets one also sets the other.
		/// </summary>
		private DataSourceWizard.OptionsPerType selectedType;

		private DataSourceWizard.Option selectedOption;

		/// <summary>
		/// Non-null means the matching "Pass ..." checkbox is checked; the checkbox reads its state
		/// from this null test.
		/// </summary>
		private Identifier<IEntity> passedEnclosingEntityId;

		/// <summary>
		/// Same pattern as passedEnclosingEntityId, but for the entity enclosing the widget that is
		/// the entity context.
		/// </summary>
		private Identifier<IEntity> passedEnclosedEnclosingEntityId;

		/// <summary>
		/// Bound to the Name text box and checked by ValidateMicroflowName; CreateNewMicroflow uses
		/// it as the new document's name.
		/// </summary>
		private string newMicroflowName;

		public bool AutoFill
		{
			get;
			private set;
		}

		public string Title
		{
			get
			{
				return string.Format("Data Source Options For {0}", Description.TypeAndName(this.entity, false, true));
			}
		}

		public ReadOnlyList<DataSourceWizard.OptionsPerType> OptionPerTypes
		{
			get
			{
				return EnumerableUtil.ReadOnly<DataSourceWizard.OptionsPerType>(this.optionsPerTypes);
			}
		}

		public DataSource DataSource
		{
			get
			{
				// Yields the data source of the selected option, or the null fallback passed to
				// Apply when nothing is selected.
				return Zenranix.Modeler.Utility.ObjectUtil.Apply<DataSourceWizard.Option, DataSource>(this.selectedOption, (DataSourceWizard.Option o) => o.DataSource, null);
			}
		}

		private IEntity Entity
		{
			get
			{
				return this.entity;
			}
		}

		public DataSourceWizard(EntityWidget entityWidget, IEntity entity)
		{
			this.entityWidget = entityWidget;
			this.entity = entity;
			// Auto-fill starts on only if the user setting DefaultAutoFill is on and either the
			// widget already listens to a grid or the wizard targets a different entity than the
			// widget currently shows. For example, with the setting off it is false in every case.
			this.AutoFill = (entityWidget.DataSource is ListenTargetSource || entityWidget.GetEntity() != entity) && ModelerGui.Instance.Settings.DefaultAutoFill;
			// Options must exist before SetInitialSelection runs, because it indexes into them.
			this.InitOptionsPerTypes();
			this.SetInitialSelection();
		}

		private void InitOptionsPerTypes()
		{
			// Builds an OptionsPerType for each allowed type, then discards those with an empty
			// Options list.
			this.optionsPerTypes = this.entityWidget.AllowedDataSources
				.Select((Type sourceType) => new { sourceType, optionsPerType = new DataSourceWizard.OptionsPerType(sourceType, this) })
				.Where(a => a.optionsPerType.Options.Any<DataSourceWizard.Option>())
				.Select(a => a.optionsPerType)
				.ToList<DataSourceWizard.OptionsPerType>();
		}

		private void SetInitialSelection()
		{
			// If the widget already uses a listen source and that type survived filtering, the
			// wizard keeps it preselected instead of jumping to the first type.
			DataSourceWizard.OptionsPerType listenType = this.optionsPerTypes.FirstOrDefault<DataSourceWizard.OptionsPerType>((DataSourceWizard.OptionsPerType type) => type.DataSourceType == typeof(ListenTargetSource) && this.entityWidget.DataSource is ListenTargetSource);
			if (listenType != null)
			{
				this.selectedType = listenType;
				this.selectedOption = listenType.Options[0];
				return;
			}
			// With no types left, both selections stay null.
			if (this.optionsPerTypes.Count > 0)
			{
				this.selectedType = this.optionsPerTypes[0];
				this.selectedOption = this.optionsPerTypes[0].Options[0];
			}
		}

		public override void CollectControls(FormSpec form)
		{
			GroupBoxSpec dataSourceGroup = GroupUtil.AddGroupBox(form, "Data source");
			// The final argument lists the allowed types that were dropped for lack of options.
			// This lets the radio group treat them apart from the selectable ones.
			GroupUtil.AddRadioButtons<Type>(dataSourceGroup, "Type", this.entityWidget.AllowedDataSources, Description.Type, false,
				this.entityWidget.AllowedDataSources.Where((Type d) => !this.optionsPerTypes.Any<DataSourceWizard.OptionsPerType>((DataSourceWizard.OptionsPerType o) => o.DataSourceType == d)))
				.Get(() => this.selectedType.DataSourceType)
				.Set((Type v) =>
				{
					// Changing the type resets the option to the first one of the new type, so the
					// old option never outlives its type.
					this.selectedType = this.optionsPerTypes.First<DataSourceWizard.OptionsPerType>((DataSourceWizard.OptionsPerType o) => o.DataSourceType == v);
					this.selectedOption = this.selectedType.Options[0];
				});
			GroupUtil.AddLabel(dataSourceGroup, this.selectedType.GetDescription(this.entityWidget), 0).IndentControlMargin();
			// A choice list appears only when there is more than one option. A single option is
			// shown as a fixed caption/value pair in a table.
			if (this.selectedType.Options.Count > 1)
			{
				GroupUtil.AddRadioButtons<DataSourceWizard.Option>(dataSourceGroup, this.selectedType.Caption, this.selectedType.Options, (DataSourceWizard.Option o) => o.Caption, true, null)
					.Get(() => this.selectedOption)
					.Set((DataSourceWizard.Option v) => this.selectedOption = v);
			}
			else
			{
				TableSpec table = GroupUtil.AddTable(dataSourceGroup, 0);
				GroupUtil.AddLabel(table.AddColumnMarginColumn(), this.selectedType.Caption, 0);
				GroupUtil.AddLabel(table.AddColumn(1, false), this.selectedOption.Caption, 0);
			}
			// Appears only while the "Create new microflow" option is selected, since only it has
			// no microflow id.
			if (this.ShouldCreateNewMicroflow())
			{
				this.CollectCreateMicroflowControls(form);
			}
			GroupUtil.AddCheckBox(GroupUtil.AddGroupBox(form, "Auto-Fill"), "Automatically fill the contents of the " + Description.Type(this.entityWidget, true) + ".")
				.Get(() => this.AutoFill)
				.Set((bool v) => this.AutoFill = v);
		}

		private void CollectCreateMicroflowControls(FormSpec form)
		{
			GroupBoxSpec microflowGroup = GroupUtil.AddGroupBox(form, "Microflow");
			// The nearest containing entity context supplies the entities that can be offered as
			// parameters.
			IEntityContext entityContext = DocumentObjectUtil.FindContaining<IEntityContext>(this.entityWidget);
			GroupUtil.AddTextBox(microflowGroup, "Name", null)
				.Get(() => this.newMicroflowName)
				.Set((string v) => this.newMicroflowName = v)
				.Validate(this.ValidateMicroflowName);
			// Without a context, only the name box is shown.
			if (entityContext == null)
			{
				return;
			}
			if (entityContext.EntityId != null)
			{
				GroupUtil.AddCheckBox(microflowGroup, string.Format("Pass {0}", entityContext.EntityId.Name))
					.Get(() => this.passedEnclosingEntityId != null)
					.Set((bool v) => this.passedEnclosingEntityId = v ? entityContext.EntityId : null)
					.IndentControlMargin();
			}
			EntityWidget enclosingWidget = entityContext as EntityWidget;
			// Looks one level further out: the entity enclosing the widget that is the context, if
			// that context is an EntityWidget.
			IEntity enclosedEnclosingEntity = enclosingWidget == null ? null : enclosingWidget.FindEnclosingEntity();
			if (enclosedEnclosingEntity != null)
			{
				GroupUtil.AddCheckBox(microflowGroup, string.Format("Pass {0}", enclosedEnclosingEntity.Name))
					.Get(() => this.passedEnclosedEnclosingEntityId != null)
					.Set((bool v) => this.passedEnclosedEnclosingEntityId = v ? enclosedEnclosingEntity.Identifier : null)
					.IndentControlMargin();
			}
		}

		private bool ShouldCreateNewMicroflow()
		{
			// True only for a MicroflowSource whose MicroflowId is null. In this code that is the
			// "Create new microflow" option, because options for existing microflows are built
			// with their identifier.
			return Zenranix.Modeler.Utility.ObjectUtil.Apply<MicroflowSource, bool>(this.selectedOption.DataSource as MicroflowSource, (MicroflowSource m) => m.MicroflowSettings.MicroflowId == null, false);
		}

		private Validation ValidateMicroflowName()
		{
			// The module checks the name against its rules for new microflow documents. Returning
			// null means no validation message.
			Result result = this.entityWidget.GetModule().ValidateNewDocumentName(this.newMicroflowName, MicroflowDocumentType.Instance);
			if (!result.Failed)
			{
				return null;
			}
			return new Validation(ValidationType.Error, result.ErrorMessage);
		}

		public override void AfterCommit()
		{
			// The base commit runs first. The microflow is then created only if the committed
			// choice still needs one.
			base.AfterCommit();
			if (this.ShouldCreateNewMicroflow())
			{
				this.CreateNewMicroflow();
			}
		}

		private void CreateNewMicroflow()
		{
			// The new microflow goes into the same folder as the widget's form.
			IFolder folder = this.entityWidget.GetFolderBase();
			Microflow microflow = new Microflow(folder, this.newMicroflowName);
			MicroflowSource microflowSource = (MicroflowSource)this.DataSource;
			MicroflowSettingsConfig config = microflowSource.DataSourceMicroflowConfig;
			NameAndType[] parameters = MicroflowSettings.GetNewMicroflowParameters(config);
			// Uses the same rule as the filter in CollectMicroflowSourceOptions: a list for list
			// widgets, a single object otherwise. The new microflow would therefore pass that
			// filter.
			DataType returnType = this.entityWidget.DataSourceIsList ? DataType.List(this.Entity) : DataType.Object(this.Entity);
			microflow.Init();
			microflow.InitParametersAndReturnType(parameters, returnType);
			// Runs the id assignment through the undo manager, so the link to the new microflow is
			// recorded as an undoable change on the source.
			UndoManager.JustDo<MicroflowIdentifier>(microflowSource, () => microflowSource.MicroflowSettings.MicroflowId = microflow.Identifier);
			// The document is added only after its parameters, return type and link are set.
			folder.AddDocument(microflow, true, true);
		}

		/// <summary>
		/// Computes, for one data source type, the concrete DataSource candidates that are valid
		/// for this widget and entity.
		/// </summary>
		public class OptionsPerType
		{
			private const string NO_ASSOCIATION_CAPTION = "No association";

			private readonly DataSourceWizard wizard;

			public string Caption
			{
				get
				{
					return Description.Type(this.DataSourceType);
				}
			}

			public Type DataSourceType
			{
				get;
				private set;
			}

			public List<DataSourceWizard.Option> Options
			{
				get;
				private set;
			}

			private IEntity Entity
			{
				get
				{
					return this.wizard.Entity;
				}
			}

			private EntityWidget EntityWidget
			{
				get
				{
					return this.wizard.entityWidget;
				}
			}

			public OptionsPerType(Type dataSourceType, DataSourceWizard wizard)
			{
				this.wizard = wizard;
				this.DataSourceType = dataSourceType;
				this.Options = new List<DataSourceWizard.Option>();
				this.SetOptions();
			}

			private void AddOption(string caption, DataSource dataSource)
			{
				this.Options.Add(new DataSourceWizard.Option(caption, dataSource));
			}

			/// <summary>
			/// Adds one option per association between the enclosing entity and the wizard's
			/// entity, each as a one-step path. Example: enclosing Order, entity Line, association
			/// Order_Line gives the caption "Over association 'Order_Line'", if the path check
			/// passes.
			/// </summary>
			private void AddPathOptions(string captionFormat, Func<EntityPath, AssociationSource> createAssociationSource)
			{
				// Without an enclosing entity there is no association to follow, so no options are
				// added.
				IEntity containedEntity = this.EntityWidget.FindEnclosingEntity();
				if (containedEntity == null)
				{
					return;
				}
				IEntity entity = this.Entity;
				if (entity == null)
				{
					return;
				}
				List<IAssociation> allAssociations = containedEntity.GetAssociations(true, AssociationDirection.Both, AssociationType.Any, true);
				foreach (IAssociation association in allAssociations)
				{
					// Associations leading to any other entity are skipped.
					if (association.OtherSide(containedEntity) != entity)
					{
						continue;
					}
					EntityPath path = new StepsEntityPath(new EntityPathStep[] { new EntityPathStep(association.Identifier, entity.Identifier) });
					AssociationSource source = createAssociationSource(path);
					// Candidates rejected by the source's own path configuration are never
					// offered.
					if (!CheckEntityPathWithConfig.Check(source.GetEntityPathConfig(), this.EntityWidget, containedEntity, path).Successful)
					{
						continue;
					}
					string caption = string.Format(captionFormat, association.Name);
					this.AddOption(caption, source);
				}
			}

			/// <summary>
			/// Association options come first; the plain root path option follows with a caption
			/// that depends on the type, and only if it passes the same path check.
			/// </summary>
			private void CollectAssociationSourceOptions(Func<EntityPath, AssociationSource> createDataSource, string onlyEntityCaption)
			{
				EntityPath path;
				this.CollectHasPathAssociationSourceOptions(createDataSource);
				path = new RootEntityPath(this.Entity);
				AssociationSource source = createDataSource(path);
				if (CheckEntityPathWithConfig.Check(source.GetEntityPathConfig(), this.EntityWidget, this.EntityWidget.FindEnclosingEntity(), path).Successful)
				{
					this.AddOption(onlyEntityCaption, source);
				}
			}

			private void CollectHasPathAssociationSourceOptions(Func<EntityPath, AssociationSource> createDataSource)
			{
				this.AddPathOptions("Over association '{0}'", (EntityPath path) => createDataSource(path));
			}

			private void CollectListenTargetSourceOptions()
			{
				IFormBase form = this.EntityWidget.GetForm();
				// Offers every grid on the form whose entity is the wizard's entity; each option
				// listens to that grid by name.
				IEnumerable<Grid> grids = 
					from grid in form.GetAllStorageObjects<Grid>()
					where grid.GetEntity() == this.Entity
					select grid;
				foreach (Grid grid2 in grids)
				{
					string caption;
					ListenTargetSource source;
					caption = string.Format("Listen to {0}", Description.TypeAndName(grid2, true, true));
					source = new ListenTargetSource(this.EntityWidget, grid2.Name);
					this.AddOption(caption, source);
				}
			}

			private void CollectMicroflowSourceOptions()
			{
				DataType expectedReturnType = this.EntityWidget.DataSourceIsList ? DataType.List(this.Entity) : DataType.Object(this.Entity);
				IEnumerable<Microflow> microflows = 
					from microflow in this.EntityWidget.GetVisibleDocuments<Microflow>()
					where microflow.ReturnType.Equals(expectedReturnType)
					select microflow;
				// Lists the objects a data source microflow could receive: the enclosing entity
				// and, when present, the entity one level further out.
				List<DataType> actuals = new List<DataType>();
				IEntity enclosingEntity = this.EntityWidget.FindEnclosingEntity();
				if (enclosingEntity != null)
				{
					actuals.Add(DataType.Object(enclosingEntity));
				}
				IEntity enclosingEntityOfEnclosingWidget = Zenranix.Modeler.Utility.ObjectUtil.Apply<EntityWidget, IEntity>(this.EntityWidget.FindEnclosingWidget<EntityWidget>(), (EntityWidget w) => w.FindEnclosingEntity(), null);
				if (enclosingEntityOfEnclosingWidget != null)
				{
					actuals.Add(DataType.Object(enclosingEntityOfEnclosingWidget));
				}
				foreach (Microflow microflow2 in microflows)
				{
					if (!DataSourceWizard.OptionsPerType.HasCompatibleParameters(microflow2, actuals.ToList<DataType>()))
					{
						continue;
					}
					// The caption is the microflow's identifier as rendered relative to the
					// widget's module.
					string caption = string.Format("{0}", microflow2.Identifier.ToString(this.EntityWidget.GetModule()));
					MicroflowSource microflowSource = new MicroflowSource(this.EntityWidget, microflow2.Identifier);
					this.AddOption(caption, microflowSource);
				}
				// Always appended, so the microflow type never has an empty list and is never
				// filtered out.
				this.AddOption("Create new microflow", new MicroflowSource(this.EntityWidget, null));
			}

			/// <summary>
			/// Returns true for no parameters, for one parameter that any actual can fill, or for
			/// two parameters matched by exactly two actuals in order or swapped. Example: actuals
			/// [Order, Customer] with formals (Customer, Order) fail in order and pass swapped.
			/// Three or more parameters always return false.
			/// </summary>
			private static bool HasCompatibleParameters(Microflow microflow, IList<DataType> actuals)
			{
				List<DataType> formals = (from p in microflow.GetParameters()
					select p.Type).ToList<DataType>();
				switch (formals.Count)
				{
					case 0:
					{
						return true;
					}
					case 1:
					{
						return actuals.Any((DataType t) => t.CanBeUsedAs(microflow, formals[0]));
					}
					case 2:
					{
						if (actuals.Count<DataType>() == 2)
						{
							if (!actuals[0].CanBeUsedAs(microflow, formals[0]) || !actuals[1].CanBeUsedAs(microflow, formals[1]))
							{
								// The swapped check runs only after the in-order match has failed.
								if (!actuals[0].CanBeUsedAs(microflow, formals[1]))
								{
									return false;
								}
								else
								{
									return actuals[1].CanBeUsedAs(microflow, formals[0]);
								}
							}
							else
							{
								return true;
							}
						}
						return false;
					}
				}
				return false;
			}

			/// <summary>
			/// Picks a collector by the exact data source type. Any type not listed throws, so
			/// every allowed type must appear here.
			/// </summary>
			private void SetOptions()
			{
				Type dataSourceType = this.DataSourceType;
				if (dataSourceType == typeof(DataViewSource))
				{
					// These four types share the association logic and differ only in the source
					// they build and the caption of the root option.
					this.CollectAssociationSourceOptions((EntityPath p) => new DataViewSource(this.EntityWidget, p), "Caller of the page");
					return;
				}
				if (dataSourceType == typeof(ImageViewerSource))
				{
					this.CollectAssociationSourceOptions((EntityPath p) => new ImageViewerSource(this.EntityWidget, p), "Enclosing object");
					return;
				}
				if (dataSourceType == typeof(DatabaseSource))
				{
					// DatabaseSource and ReferenceSetSource require the widget to be an
					// IGridBaseSourceContainer; the casts assume it.
					this.CollectAssociationSourceOptions((EntityPath p) => new DatabaseSource((IGridBaseSourceContainer)this.EntityWidget, p), "No association");
					return;
				}
				if (dataSourceType == typeof(ListViewSource))
				{
					this.CollectAssociationSourceOptions((EntityPath p) => new ListViewSource(this.EntityWidget, p), "No association");
					return;
				}
				if (dataSourceType == typeof(ListenTargetSource))
				{
					this.CollectListenTargetSourceOptions();
					return;
				}
				if (dataSourceType == typeof(GridAssociationSource))
				{
					this.CollectHasPathAssociationSourceOptions((EntityPath path) => new GridAssociationSource(this.EntityWidget, path));
					return;
				}
				if (dataSourceType == typeof(ReferenceSetSource))
				{
					this.CollectHasPathAssociationSourceOptions((EntityPath path) => new ReferenceSetSource((IGridBaseSourceContainer)this.EntityWidget, path));
					return;
				}
				if (dataSourceType != typeof(MicroflowSource))
				{
					throw new InvalidOperationException();
				}
				this.CollectMicroflowSourceOptions();
			}

			/// <summary>
			/// Uses the same type switch as SetOptions. The placeholder is filled with the widget's
			/// type description, and an unknown type throws.
			/// </summary>
			public string GetDescription(EntityWidget widget)
			{
				string str;
				if (this.DataSourceType == typeof(DataViewSource))
				{
					str = "The object of the {0} is supplied by the caller of the page or by following an association from the enclosing object.";
				}
				else if (this.DataSourceType == typeof(ImageViewerSource))
				{
					str = "The object of the {0} is the same as the object of the enclosing data view or the result of following an association from that object.";
				}
				else if (this.DataSourceType == typeof(DatabaseSource))
				{
					str = "The objects of the {0} are retrieved from the database. Optionally, you can follow an association from the enclosing entity.";
				}
				else if (this.DataSourceType == typeof(ListViewSource))
				{
					str = "The objects of the {0} are retrieved from the database. Optionally, you can follow an association from the enclosing entity.";
				}
				else if (this.DataSourceType == typeof(ListenTargetSource))
				{
					str = "The {0} object is determined by the selection in a grid.";
				}
				else if (this.DataSourceType == typeof(GridAssociationSource) || this.DataSourceType == typeof(ReferenceSetSource))
				{
					str = "The objects of the {0} are determined by the association of the enclosing entity.";
				}
				else if (this.DataSourceType == typeof(MicroflowSource))
				{
					str = "The objects of the {0} are calculated by a microflow.";
				}
				else
				{
					throw new InvalidOperationException();
				}
				return string.Format(str, Description.Type(widget, true));
			}
		}

		/// <summary>
		/// Pairs a caption with a data source that is already built, so selecting an option creates
		/// nothing new.
		/// </summary>
		public class Option
		{
			public string Caption
			{
				get;
				private set;
			}

			public DataSource DataSource
			{
				get;
				private set;
			}

			public Option(string caption, DataSource dataSource)
			{
				this.Caption = caption;
				this.DataSource = dataSource;
			}
		}
	}
}
