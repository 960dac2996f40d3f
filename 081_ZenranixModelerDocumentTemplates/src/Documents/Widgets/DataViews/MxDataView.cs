/*
 * Models a data view widget in a document template: it binds to an entity through an entity path,
 * holds exactly one drop zone for its nested widgets, and may name a microflow as its data source.
 * Check validates the path first and only then checks the microflow and the contents. Layout is
 * two-step: ComputeHeight stores the widget and drop-zone heights, and GetHeight later returns the
 * stored value. GetConnectorNodes and InitMicroflow use the enclosing entity to offer member trees
 * and to seed a new microflow's parameter and return type.
 */
using System.Collections.Generic;

using System;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews
{
	[UINameAttribute("Data view")]
	[ModelClass("DocumentTemplates", "DataView", SdkName="DocumentTemplates$DataView")]
	public sealed class MxDataView : EntityWidget, IHasMicroflow
	{
		/// <summary>
		/// Both heights are written only by ComputeHeight, so they stay zero until a layout pass
		/// has run.
		/// </summary>
		internal int widgetHeight;
		internal int dataViewDropZoneHeight;
		internal static readonly int headerHeight = DpiUtil.DpiAware(20);
		private MxDataViewDropZone contents;
		/// <summary>
		/// Undo-aware holder for the data-source microflow; it starts out null.
		/// </summary>
		private readonly UndoAware<Zenranix.Modeler.Microflows.MicroflowIdentifier> _microflowId;

		protected override Result Accepts(EntityPath entityPath)
		{
			// Paths are checked against the private config below, which accepts only associations
			// that yield a single object.
			return CheckEntityPathWithConfig.Check(new DocumentTemplateDataViewConfig(), this, FindEnclosingEntity(), entityPath);
		}

		/// <summary>
		/// When the view sits inside an entity context, the new microflow gets one object parameter
		/// of that entity at (0, -50). If the path end point resolves, it becomes the return type.
		/// The method returns true in both cases.
		/// </summary>
		public bool InitMicroflow(Microflow mf)
		{
			IEntity entityId = FindEnclosingEntity();
			if (entityId != null)
			{
				DataType type = DataType.Object(entityId);
				mf.ObjectCollection.AddMicroflowObject(new Zenranix.Modeler.Microflows.MicroflowParameter(mf.ObjectCollection, new Location(0, -50), type.ToParameterName(), type));
			}
			if (EntityPath != null && EntityPath.EndPointId.Resolve(this) != null)
			{
				mf.ReturnType = DataType.Object(EntityPath.EndPointId.Resolve(this));
			}
			return true;
		}

		/// <summary>
		/// Each failure returns early, so the microflow and contents checks run only once the path
		/// exists and is accepted.
		/// </summary>
		internal override void Check(IProblems problems)
		{
			base.Check(problems);
			if (EntityPath == null)
			{
				problems.AddError(ProblemDescriptions.CE0407__NO_ENTITY_PATH_SPECIFIED).At(this);
				return;
			}
			Result result = this.Accepts(EntityPath);
			if (result.Failed)
			{
				problems.AddError(ProblemDescriptions.CE0831__ENTITY_PATH_ERROR(result.ErrorMessage)).AtProperty(this, "Entity (path)");
				return;
			}
			this.CheckMicroflow(problems);
			contents.Check(problems);
		}

		/// <summary>
		/// A data-source microflow is allowed only when there is an enclosing entity and the path
		/// has no steps, and such a view must have one. For example, a top-level view that names a
		/// microflow gets CE0421, and a nested view with a step-free path and no microflow gets
		/// CE0422.
		/// </summary>
		private void CheckMicroflow(IProblems problems)
		{
			IEntity owningEntity = FindEnclosingEntity();
			if ((owningEntity == null || EntityPath.HasSteps) && MicroflowId != null)
			{
				problems.AddError(ProblemDescriptions.CE0421__DATA_SOURCE_MICROFLOW_ONLY_ALLOWED_ON_NESTED_DATA_VIEW_CONNECTED_TO_ENTITY_NOT_PATH).AtProperty(this, "Microflow");
				return;
			}
			if (owningEntity != null && !EntityPath.HasSteps && MicroflowId == null)
			{
				problems.AddError(ProblemDescriptions.CE0422__NESTED_DATA_VIEW_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW).At(this);
			}
			else
			{
				// This branch also covers views with no microflow that need none. An unresolved
				// microflow is skipped here rather than reported.
				if (MicroflowId == null)
				{
					return;
				}
				IMicroflow microflow = MicroflowId.Resolve(this);
				if (microflow == null)
				{
					return;
				}
				// The microflow must return a single object of the path's end-point entity.
				if (!microflow.ReturnType.IsObject || !EntityPath.EndPointId.Resolve(this).Equals(microflow.ReturnType.EntityId.Resolve(this)))
				{
					problems.AddError(ProblemDescriptions.CE0423__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_BUT(EntityPath.EndPointId.Resolve(this).ToString(), microflow.ReturnType.ToString())).At(microflow).AtProperty(this, "Microflow");
				}
				List<IMicroflowParameter> param = microflow.GetParameters().ToList<IMicroflowParameter>();
				// Exactly one parameter is required, and it must be an object of the enclosing
				// entity.
				if (param.Count != 1 || !param[0].Type.IsObject || !param[0].Type.EntityId.Resolve(this).Equals(owningEntity))
				{
					problems.AddError(ProblemDescriptions.CE0419__DATA_SOURCE_MICROFLOW_SHOULD_HAVE_SINGLE_PARAMETER_OF_TYPE((owningEntity == null) ? "(unknown)" : owningEntity.Identifier.ToString())).At(microflow).AtProperty(this, "Microflow");
				}
			}
		}

		/// <summary>
		/// A nested view defers to the base class. A top-level view derives its type from the path
		/// end point and yields Unknown if the path is missing or unresolved.
		/// </summary>
		public override DataType GetParameterType()
		{
			if (FindEnclosingEntityWidget() != null)
			{
				return base.GetParameterType();
			}
			if (EntityPath == null)
			{
				return DataType.Unknown;
			}
			IEntity type = EntityPath.EndPointId.Resolve(this);
			if (type == null)
			{
				return DataType.Unknown;
			}
			return DataType.Object(type);
		}

		protected override string GetNamePrefix()
		{
			return "dataView";
		}

		internal override void ForEachWidgetDo(Action<Widget> code)
		{
			base.ForEachWidgetDo(code);
			contents.ForEachWidgetDo(code);
		}

		internal override IBox FindBox(Point point)
		{
			// Points inside the contents rectangle are resolved by the drop zone, while the header
			// and padding resolve to the view itself.
			return (!contents.Rectangle.Contains(point)) ? this : contents.FindBox(point);
		}

		protected internal override int GetHeight()
		{
			return widgetHeight;
		}

		/// <summary>
		/// Padding is taken from both sides. For example, with a width of 300, padding of 5, a
		/// header of 20 and contents measuring 40, the contents are laid out at width 290 and the
		/// view is 20 + 40 + 10 = 70 tall.
		/// </summary>
		internal override int ComputeHeight(Graphics graphics, int width)
		{
			dataViewDropZoneHeight = contents.ComputeHeight(graphics, width - 2 * StyleSheet.DropZonePadding);
			widgetHeight = MxDataView.headerHeight + dataViewDropZoneHeight + 2 * StyleSheet.DropZonePadding;
			return widgetHeight;
		}

		public override Result<IReadOnlyList<INode>> GetConnectorNodes()
		{
			List<Node> results;
			// A top-level view offers only the entity trees. A nested view also offers its
			// enclosing entity's member tree, limited to reference associations, and fails if that
			// entity does not resolve.
			if (FindEnclosingWidget<MxDataView>() == null)
			{
				results = Trees.Entities(this, true, true, null);
			}
			else
			{
				IEntity enclosingEntity = this.FindEnclosingEntity();
				IEntity entity = enclosingEntity;
				if (enclosingEntity == null)
				{
					return Result.Failure<IReadOnlyList<INode>>("Containing data view does not refer to a valid entity.", Array.Empty<object>());
				}
				MemberTreeConfig config = new MemberTreeConfig
				{
					AllowedAssociationTypes = AllowedAssociationType.Reference,
					AllowDraggingEntities = true
				};
				results = ListUtil.New<Zenranix.Modeler.Controls.Tree.Node>(new Zenranix.Modeler.Controls.Tree.Node[]
				{
					entity.GetMemberTree(this.EntityPath, config)
				});
				results.AddRange(Trees.Entities(this, true, true, null));
			}
			return results;
		}

		protected override IEnumerable<IDropZone> GetContainedDropZones()
		{
			yield return contents;
			yield break;
		}

		public MxDataView(IWidgetContainer container) : base(container)
		{
			// The drop zone is created here, so contents is non-null from construction on.
			this.contents = new MxDataViewDropZone(this);
			this._microflowId = new UndoAware<Zenranix.Modeler.Microflows.MicroflowIdentifier>(this, null, false);
		}

		[Zenranix.Modeler.Storage.ModelPropertyAttribute("Contents", Zenranix.Modeler.Storage.RetentionType.Internal, SdkName="contents")]
		public MxDataViewDropZone Contents
		{
			get
			{
				return this.contents;
			}
			// Null is rejected, and the drop zone's Container is pointed back at this view so the
			// two stay linked.
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				contents = value;
				value.Container = this;
			}
		}

		[ModelProperty("Microflow", RetentionType.Internal, SdkName = "microflow", Optional = true)]
		public MicroflowIdentifier MicroflowId
		{
			get
			{
				return _microflowId.Value;
			}
			set
			{
				_microflowId.Value = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the microflow reference under the "Microflow" property so usages of that
			// microflow can be found.
			addUsage(this, MicroflowId, "Microflow", null, null, true, false);
		}

		public override string GetHelpPageName()
		{
			return "data-view-document-template";
		}

		private class DocumentTemplateDataViewConfig : IEntityPathConfig
		{
			public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				IEntity enclosingEntity = path.EndPointId.Resolve(context);
				// An association that resolves to a list from the end-point entity fails with this
				// message naming the association and the entity.
				return Result.Conditional(association.GetDataType(enclosingEntity).IsObject, string.Format("Following association '{0}' from entity '{1}' does not result in a single object.", association.Name, enclosingEntity.Identifier));
			}

			public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				// Every path shape is accepted; only individual associations are restricted.
				return Result.Success();
			}
		}
	}
}
