/*
 * Builds the built-in palette of microflow action types and the category tree that groups them.
 * CreateTypes returns one entry for each fixed action class, then one AggregateAction entry for
 * each aggregate function, then one ListOperationAction entry for each list operation type the
 * injected factory reports. The generated entries use the sub-category names that CreateCategories
 * nests under the list category, so the two methods must agree on those strings. Category names
 * are properties rather than fields, so each read localizes the text again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	/// <summary>
	/// <see cref="IMicroflowActionProvider"/> that provides the core actions
	/// </summary>
	[Service]
	public class CoreMicroflowActionProvider : MicroflowActionProvider
	{
		/// <summary>
		/// Supplies the available list operation types and builds the operation object for each
		/// generated ListOperationAction entry.
		/// </summary>
		private readonly IListOperationFactory listOperationFactory;

		/// <summary>
		/// Read through a getter, so each access calls Localizations.I18n again instead of caching
		/// the first result.
		/// </summary>
		private static string OBJECT_CATEGORY_NAME { get => Localizations.I18n("Object activities"); }

		private static string LIST_CATEGORY_NAME { get => Localizations.I18n("List activities"); }

		public static string ACTION_CALL_CATEGORY_NAME { get => Localizations.I18n("Action call activities"); }

		private static string VARIABLE_CATEGORY_NAME { get => Localizations.I18n("Variable activities"); }

		private static string LOGGING_CATEGORY_NAME { get => Localizations.I18n("Logging activities"); }

		private static string METRICS_CATEGORY_NAME { get => Localizations.I18n("Metrics activities"); }

		/// <summary>
		/// Taken from the action's type description and not passed through I18n. It is both the
		/// sub-category name and the category of every generated list operation entry.
		/// </summary>
		private static string ListOperationsSubCategoryName => Description.Type(typeof(ListOperationAction));

		private static string AggregateSubCategoryName => Description.Type(typeof(AggregateAction));

		/// <summary>
		/// Initializes an instance of <see cref="CoreMicroflowActionProvider"/>
		/// </summary>
		public CoreMicroflowActionProvider(IListOperationFactory listOperationFactory)
		{
			this.listOperationFactory = listOperationFactory;
		}

		/// <summary>
		/// The fixed entries come first, in this order. The generated aggregate and list operation
		/// entries follow. AggregateAction and ListOperationAction therefore appear once as plain
		/// entries and again once per variant. ToArray runs both iterators right away, so the
		/// factory's types are read only during this call.
		/// </summary>
		protected override IList<IMicroflowActionType> CreateTypes()
		{
			return new IMicroflowActionType[]
				{
					CreateAction<CastAction>(OBJECT_CATEGORY_NAME, a => new CastAction(a)),
					CreateAction<ChangeAction>(OBJECT_CATEGORY_NAME, a => new ChangeAction(a)),
					CreateAction<CommitAction>(OBJECT_CATEGORY_NAME, a => new CommitAction(a)),
					CreateAction<CreateChangeAction>(OBJECT_CATEGORY_NAME, a => new CreateChangeAction(a)),
					CreateAction<DeleteAction>(OBJECT_CATEGORY_NAME, a => new DeleteAction(a)),
					CreateAction<RollbackAction>(OBJECT_CATEGORY_NAME, a => new RollbackAction(a)),
					CreateAction<RetrieveAction>(OBJECT_CATEGORY_NAME, a => new RetrieveAction(a)),
					CreateAction<AggregateAction>(LIST_CATEGORY_NAME, a => new AggregateAction(a)),
					CreateAction<ChangeListAction>(LIST_CATEGORY_NAME, a => new ChangeListAction(a)),
					CreateAction<CreateListAction>(LIST_CATEGORY_NAME, a => new CreateListAction(a)),
					CreateAction<ListOperationAction>(LIST_CATEGORY_NAME, a => new ListOperationAction(a)),
					CreateAction<MicroflowCallAction>(ACTION_CALL_CATEGORY_NAME, a => new MicroflowCallAction(a)),
					CreateAction<ChangeVariableAction>(VARIABLE_CATEGORY_NAME, a => new ChangeVariableAction(a)),
					CreateAction<CreateVariableAction>(VARIABLE_CATEGORY_NAME, a => new CreateVariableAction(a)),
					CreateAction<LogMessageAction>(LOGGING_CATEGORY_NAME, a => new LogMessageAction(a)),
					CreateAction<GaugeMeterAction>(METRICS_CATEGORY_NAME, a => new GaugeMeterAction(a)),
					CreateAction<CounterMeterAction>(METRICS_CATEGORY_NAME, a => new CounterMeterAction(a)),
					CreateAction<IncrementCounterMeterAction>(METRICS_CATEGORY_NAME, a => new IncrementCounterMeterAction(a))
				}
				.Concat(CreateAggregateListTypes())
				.Concat(CreateListOperationTypes())
				.ToArray();
		}

		/// <summary>
		/// The caption is the localized type description of T. The factory delegate builds a new
		/// action inside the given ActionActivity.
		/// </summary>
		private static MicroflowActionType<T> CreateAction<T>(string categoryName, Func<ActionActivity, T> createAction) where T : MicroflowAction
		{
			return new MicroflowActionType<T>(Localizations.I18n(Description.Type(typeof(T))), categoryName, createAction);
		}

		protected override IList<IMicroflowActionCategory> CreateCategories()
		{
			// The list category holds two sub-categories, and their names match the ones used by
			// the generated aggregate and list operation types.
			return new List<IMicroflowActionCategory>
			{
				new MicroflowActionCategory(OBJECT_CATEGORY_NAME, 0),
				new MicroflowActionCategory(LIST_CATEGORY_NAME, 1, new List<IMicroflowActionCategory>
				{
					new MicroflowActionCategory(ListOperationsSubCategoryName, 0),
					new MicroflowActionCategory(AggregateSubCategoryName, 1)
				}),
				new MicroflowActionCategory(ACTION_CALL_CATEGORY_NAME, 2),
				new MicroflowActionCategory(VARIABLE_CATEGORY_NAME, 3),
				new MicroflowActionCategory(LOGGING_CATEGORY_NAME, 6),
				new MicroflowActionCategory(METRICS_CATEGORY_NAME, 7)
			};
		}

		private static IEnumerable<IMicroflowActionType> CreateAggregateListTypes()
		{
			// Produces one entry per value of AggregateFunctionEnum. A foreach variable is fresh
			// on each iteration, so each lambda keeps its own function value.
			foreach (var aggregateFunction in (AggregateFunctionEnum[])Enum.GetValues(typeof(AggregateFunctionEnum)))
			{
				yield return new MicroflowActionType<AggregateAction>(LocalizedEnumUtil.GetLocalizedCaption(aggregateFunction), AggregateSubCategoryName, a =>
				{
					var aggregateListAction = new AggregateAction(a);
					// The action is built with its default settings first and then switched to
					// this entry's aggregate function.
					aggregateListAction.UpdateFunction(aggregateFunction);
					return aggregateListAction;
				});
			}
		}

		private IEnumerable<IMicroflowActionType> CreateListOperationTypes()
		{
			// Lazy iterator. Nothing runs until the caller enumerates it, which CreateTypes does
			// with ToArray.
			foreach (var listOperationType in listOperationFactory.AvailableTypes)
			{
				yield return new MicroflowActionType<ListOperationAction>(
					Localizations.I18n(Description.Type(listOperationType)),
					ListOperationsSubCategoryName,
					a =>
					{
						var listOperationAction = new ListOperationAction(a);
						// The operation is created with the new action as an argument, so it can
						// only be assigned after the action exists.
						listOperationAction.Operation = listOperationFactory.CreateListOperation(listOperationType, listOperationAction);
						return listOperationAction;
					});
			}
		}
	}
}
