/*
 * Creates list operations by reflection from a fixed list of allowed types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [Service]
    public class ListOperationFactory : IListOperationFactory
    {
        public ListOperation CreateListOperation(Type type, ListOperationAction container)
        {
            // Only an exact listed type passes; any other type, including a subclass, throws
            // ArgumentException.
            if (!AvailableTypes.Contains(type))
            {
                throw new ArgumentException("Invalid list operation type", "type");
            }

            // Invokes the first public constructor with the container as its only argument; each
            // shown operation type declares one such constructor.
            return (ListOperation) type.GetConstructors()[0].Invoke(new object[] {container});
        }

        public IEnumerable<Type> AvailableTypes
        { get; } = ListUtil.New<Type>
        (
            typeof(Union),
            typeof(Intersect),
            typeof(Subtract),
            typeof(Contains),
            typeof(Equals),
            typeof(Sort),
            typeof(Filter),
            typeof(FilterByExpression),
            typeof(Find),
            typeof(FindByExpression),
            typeof(Head),
            typeof(Tail),
            typeof(Range)
        );
    }
}
