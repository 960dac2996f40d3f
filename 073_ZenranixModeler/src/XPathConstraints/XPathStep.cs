/*
 * Abstract base for the steps of a path, which form a singly linked chain through NextStep; each
 * step also exposes its result type and hooks for postprocessing, identifier collection and error
 * checking.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    public abstract class XPathStep : IParsedNode
    {
        public TextRange Range { get; set; }

        /// <summary>
        /// Follows NextStep to the end of the chain; a step with no successor is its own last step.
        /// </summary>
        internal XPathStep LastStep
        {
            get
            {
                XPathStep result = this;
                while (result.NextStep != null)
                {
                    result = result.NextStep;
                }
                return result;
            }
        }
        public abstract XPathStep NextStep { get; }

        public abstract DataType Type { get; }

        internal abstract void Postprocess(IXPathConstraintContext context);
        internal abstract void CollectIdentifiers(List<Identifier> identifiers);
        internal abstract void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors);  
    }
}
