/*
 * Declares factories that each build one microflow action activity and return it as an
 * IActionActivity. Every method takes the IModel first. Objects and lists that the action reads or
 * writes are named by variable-name strings. Entities, attributes and associations are passed as
 * model objects, and values as IMicroflowExpression. Several methods end in a params array, so
 * sorting keys or initial values can be left out.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IMicroflowActivitiesService
{
    /// <summary>
    /// Each initialValues tuple pairs a member name with the expression assigned to it; leaving
    /// them out passes an empty array.
    /// </summary>
    IActionActivity CreateCreateObjectActivity(IModel model, IEntity entity, string outputVariableName,
        CommitEnum commit, bool refreshInClient, params (string memberName, IMicroflowExpression memberValueExpression)[] initialValues);

    /// <summary>
    /// changeVariableName names the object whose attribute is changed, and changeType picks how
    /// newValueExpression is applied.
    /// </summary>
    IActionActivity CreateChangeAttributeActivity(IModel model, IAttribute attribute, ChangeActionItemType changeType, IMicroflowExpression newValueExpression, string changeVariableName, CommitEnum commit);
    IActionActivity CreateChangeAssociationActivity(IModel model, IAssociation association, ChangeActionItemType changeType, IMicroflowExpression newValueExpression, string changeVariableName, CommitEnum commit);
    /// <summary>
    /// By default the commit runs events and does not refresh the client.
    /// </summary>
    IActionActivity CreateCommitObjectActivity(IModel model, string commitVariableName, bool withEvents = true, bool refreshInClient = false);
    IActionActivity CreateRollbackObjectActivity(IModel model, string rollbackVariableName, bool refreshInClient = false);
    IActionActivity CreateDeleteObjectActivity(IModel model, string deleteVariableName);

    /// <summary>
    /// This overload limits the retrieval to a range given as begin and end expressions.
    /// </summary>
    IActionActivity CreateDatabaseRetrieveSourceActivity(IModel model, string outputVariableName, IEntity entity, string xPathConstraint,
        (IMicroflowExpression beginExpression, IMicroflowExpression endExpression) range, params AttributeSorting[] attributesToSortBy);

    /// <summary>
    /// This overload instead uses retrieveJustFirstItem to choose between the first item and the
    /// whole result.
    /// </summary>
    IActionActivity CreateDatabaseRetrieveSourceActivity(IModel model, string outputVariableName, IEntity entity, string xPathConstraint,
        bool retrieveJustFirstItem, params AttributeSorting[] attributesToSortBy);

    /// <summary>
    /// Follows the association from the object in entityVariableName and stores the result in
    /// outputVariableName.
    /// </summary>
    IActionActivity CreateAssociationRetrieveSourceActivity(IModel model, IAssociation association, string outputVariableName, string entityVariableName);

    IActionActivity CreateCreateListActivity(IModel model, IEntity entity, string outputVariableName);
    IActionActivity CreateChangeListActivity(IModel model, ChangeListActionOperation operation, string listVariableName, IMicroflowExpression changeValueExpression);
    IActionActivity CreateSortListActivity(IModel model, string listVariableName, string outputVariableName, params AttributeSorting[] attributesToSortBy);
    /// <summary>
    /// The two filter variants differ only in whether the list is filtered on an association or on
    /// an attribute.
    /// </summary>
    IActionActivity CreateFilterListByAssociationActivity(IModel model, IAssociation association, string listVariableName, string outputVariableName, IMicroflowExpression filterExpression);
    IActionActivity CreateFilterListByAttributeActivity(IModel model, IAttribute attribute, string listVariableName, string outputVariableName, IMicroflowExpression filterExpression);

    /// <summary>
    /// The find variants mirror the filters; this expression-only form needs no attribute or
    /// association.
    /// </summary>
    IActionActivity CreateFindByExpressionActivity(IModel model, string listVariableName, string outputVariableName, IMicroflowExpression findExpression);
    IActionActivity CreateFindByAttributeActivity(IModel model, IAttribute attribute, string listVariableName, string outputVariableName, IMicroflowExpression findExpression);
    IActionActivity CreateFindByAssociationActivity(IModel model, IAssociation association, string listVariableName, string outputVariableName, IMicroflowExpression findExpression);

    IActionActivity CreateListOperationActivity(IModel model,
        string listVariableName, string outputVariableName, IListOperation listOperation);

    /// <summary>
    /// Aggregates the list itself, while the two overloads below aggregate over an expression or
    /// over an attribute.
    /// </summary>
    IActionActivity CreateAggregateListActivity(IModel model,
        string inputListVariableName, string outputVariableName, AggregateFunctionEnum aggregateFunction);

    IActionActivity CreateAggregateListByExpressionActivity(IModel model, IMicroflowExpression expression,
        string inputListVariableName, string outputVariableName, AggregateFunctionEnum aggregateFunction);

    IActionActivity CreateAggregateListByAttributeActivity(IModel model, IAttribute attribute,
       string inputListVariableName, string outputVariableName, AggregateFunctionEnum aggregateFunction);

    /// <summary>
    /// Unlike the other aggregates, reducing takes a starting value and an explicit DataType for
    /// the result.
    /// </summary>
    IActionActivity CreateReduceAggregateActivity(IModel model, string inputListVariableName, string outputVariableName,
        IMicroflowExpression initialValueExpression, IMicroflowExpression expression, DataType dataType);
}
