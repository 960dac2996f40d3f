/*
 * Maps one REST parameter, found by identifier, to a settable microflow expression. It carries the
 * precomputed name, the value text, the type and the expression context. It can be checked and
 * postprocessed, and it reports whether it is outdated.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public interface IRestParameterMapping : IDocumentObject, ICheckable, IPostprocess
    {
        Identifier ParameterId { get; }

        /// <summary>
        /// Precalculated this.Parameter.Name, in the IMicroflowParameter it might not be set or wrong
        /// </summary>
        string ParameterName { get; }
        string ParameterValue { get; }
        DataType ParameterType { get; }

        IMicroflowExpressionContext ExpressionContext { get; }

        MicroflowExpression Value { get; set; }

        bool IsOutdated { get; }

        /// <summary>
        /// Adds to the given list instead of returning a new one, so callers can gather variable
        /// usages from several mappings into one list.
        /// </summary>
        void CollectVariableUsages(List<Pointer<string>> result);
    }
}
