/*
 * Declares how a page calls a callable document: the callee, its parameter mappings and the
 * operations to create, add and remove them. It also adds an extension that checks whether a page
 * variable's type fits the parameter a mapping points at.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms
{
    public interface IPageDocumentCall : IPostInsert, IHelpPageNameProvider, IHasContext
    {
        ICallableDocument Callee
        {
            get;
        }

        IEnumerable<IPageVariableMapping> ParameterMappings
        {
            get;
        }

        IPageVariableMapping CreateMapping(IIdentifier parameterId);

        void AddMapping(IPageVariableMapping mapping);

        void RemoveMapping(IPageVariableMapping mapping);

        /// <summary>
        /// Implementations answer false unless they allow it (no default body: the net48 runtime
        /// has no default interface implementations).
        /// </summary>
        bool AllowImplicitNonDefaultMapping
        {
            get;
        }
    }

    public static class PageVariableMappingUtil
    {
        public static bool MatchesVariableType<TParameter>(this IPageVariableMapping<TParameter> mapping, PageVariable variable) where TParameter : class, ICallableDocumentParameter
        {
            if (variable.Type.IsKnown)
            {
                // If ParameterId is null or does not resolve to a TParameter, the target type
                // falls back to DataType.Unknown. The mapping is passed as context to both Resolve
                // and CanBeUsedAs.
                return variable.Type.CanBeUsedAs(mapping, mapping.ParameterId?.Resolve<TParameter>(mapping)?.Type ?? DataType.Unknown);
            }
            // A variable whose type is unknown never matches, whatever the parameter's type.
            return false;
        }
    }
}
