/*
 * Contract for objects that expose auto-complete signatures through a single enumerable property,
 * so that callers can read the signatures an object offers without knowing its concrete type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CopyPaste;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Converters;
using Zenranix.Modeler.Microflows.Exceptions;
using Zenranix.Modeler.Microflows.Expressions.Functions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Appearances;
using Zenranix.Modeler.Microflows.Functions;
using Zenranix.Modeler.Microflows.Model;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Elements;
using Zenranix.Modeler.Storage.Load;
using Zenranix.Modeler.Storage.Parsing;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public interface IHasSignatures
    {
        /// <summary>
        /// Because this is an IEnumerable rather than a list, callers get no count or indexer and
        /// must enumerate it to inspect the entries.
        /// </summary>
        IEnumerable<AutoCompleteSignature> Signatures { get; }
    }
}
