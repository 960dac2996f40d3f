/*
 * Enums for Mars model action properties: aggregate functions, list changes and operations, commit
 * modes, log levels, error handling, message kinds, multiplicity, value types, ranges and split
 * conditions.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public enum AggregateFunctionType
    {
        Average,
        Count,
        Maximum,
        Minimum,
        Sum
    }

    public enum ChangeFunctionType
    {
        Add,
        Clear,
        Remove,
        Set
    }

    public enum CommitType
    {
        Yes,
        YesWithoutEvents,
        No
    }

    public enum ListOperationType
    {
        Contains,
        Equals,
        Filter,
        Find,
        Head,
        Intersect,
        Sort,
        Subtract,
        Tail,
        Union
    }

    public enum LogLevelType
    {
        Critical,
        Debug,
        Error,
        Info,
        Trace,
        Warning
    }

    public enum MarsErrorHandlingType
    {
        Rollback,
        Custom,
        CustomWithoutRollback,
        Continue
    }

    public enum MessageType
    {
        Error,
        Information,
        Warning
    }

    /// <summary>
    /// IRetrieveByAssociationAction stores this alongside its MxType return type.
    /// </summary>
    public enum MultiplicityType
    {
        OneToOne,
        OneToMany,
        ManyToMany
    }

    /// <summary>
    /// PE and NPE each have a list form; RetrieveActionRecommendationCreator treats PEList and
    /// NPEList as the list return types.
    /// </summary>
    public enum MxType
    {
        Binary,
        Boolean,
        DateTime,
        Enumeration,
        NPE,
        NPEList,
        Number,
        PE,
        PEList,
        String,
        Void
    }

    public enum RangeType
    {
        All,
        First,
        Custom
    }

    public enum SplitConditionType
    {
        Expression,
        Rule
    }
}
