/*
 * Base for find-query factories that ties the query type to the generic parameter, so subclasses
 * write only a typed CreateQuery and the untyped interface members forward to it.
 */
using System;

namespace Zenranix.Modeler.Core.View.Find
{
    public abstract class DefaultFindQueryFactory<TQuery> : IFindQueryFactory where TQuery : IFindQuery
    {
        public abstract string Name { get; }
        public abstract string Info { get; }

        public abstract TQuery CreateQuery(IProject project);
        
        Type IFindQueryFactory.QueryType
        {
            get { return typeof(TQuery); }
        }

        IFindQuery IFindQueryFactory.CreateQuery(IProject project)
        {
            return CreateQuery(project);
        }
    }
}
