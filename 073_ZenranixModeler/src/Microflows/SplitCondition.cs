/*
 * Abstract base for the conditions owned by an ExclusiveSplit; each subclass supplies its result
 * type, the variable names it uses, and its own validation.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows
{
    [ModelClassAttribute("Microflows", "SplitCondition")]
    public abstract class SplitCondition : DocumentObject<ExclusiveSplit>
    {
        public abstract DataType Type { get; }

        /// <summary>
        /// Pointers let callers read and rewrite every variable name the condition refers to.
        /// </summary>
        public abstract IEnumerable<Pointer<string>> Variables { get; }

        protected SplitCondition(ExclusiveSplit container) : base(container)
        {
        }

        public abstract void Check(IProblems problems);
    }
}
