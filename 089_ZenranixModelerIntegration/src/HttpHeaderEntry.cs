/*
 * Models one custom HTTP header as a key string and a value expression inside an
 * IHttpHeaderEntryContainer. The container supplies the scope variables for the entry's String
 * expression context and the description used in check messages. Each operation here, including
 * variable listing, renaming, post-processing, checking and usage collection, acts on the value
 * expression only and is a no-op or empty when the value is null. Check is the exception and
 * reports a missing value as an error naming the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "HttpHeaderEntry", SdkName = "Microflows$HttpHeaderEntry", IndependentProperties = true)]
    public sealed class HttpHeaderEntry : DocumentObject<IHttpHeaderEntryContainer>, IPostprocess, IHasUsages
    {
        public const string DEFAULT_KEY = "";
        private readonly UndoAware<string> _key;
        private readonly UndoAware<MicroflowExpression> _value;

        /// <summary>
        /// Reads Container.ScopeVariables, so the entry needs a container before this is used; a
        /// new context is built on each read.
        /// </summary>
        public MicroflowExpressionContext Context => new MicroflowExpressionContext(this, Container.ScopeVariables, DataType.String);

        /// <summary>
        /// The chained constructor first creates default wrappers, then these lines replace them
        /// with wrappers holding the given key and value.
        /// </summary>
        public HttpHeaderEntry(IHttpHeaderEntryContainer container, string key, MicroflowExpression value)
            : this(container)
        {
            _key = new UndoAware<string>(this, key);
            _value = new UndoAware<MicroflowExpression>(this, value);
        }

        /// <summary>
        /// Yields an empty sequence when no value is set.
        /// </summary>
        public IEnumerable<string> GetReferredVariables()
        {
            return Value != null ? Value.GetReferredVariables() : Enumerable.Empty<string>();
        }

        public void RenameVariable(string oldName, string newName)
        {
            // The expression is replaced by the value RenameVariable returns.
            Value = Value?.RenameVariable(oldName, newName);
        }

        public void Postprocess()
        {
            Value?.PostProcess(Context);
        }

        /// <summary>
        /// A set value is checked with a label built from the container's description. A missing
        /// value gets CE0237 with the key, which may be the empty default.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (Value != null)
            {
                Value.Check(this, problems, "Value of header of " + Container.GetDescription().OriginalValue);
            }
            else
            {
                problems.AddError(ProblemDescriptions.CE0237__NO_VALUE_SPECIFIED_FOR_CUSTOM_HTTP_HEADER_KEY(Key)).At(this);
            }
        }

        /// <summary>
        /// Starts with the empty DEFAULT_KEY and no value.
        /// </summary>
        public HttpHeaderEntry(IHttpHeaderEntryContainer container)
            : base(container)
        {
            _key = new UndoAware<string>(this, DEFAULT_KEY);
            _value = new UndoAware<MicroflowExpression>(this);
        }

        [ModelProperty("Key", RetentionType.Content, SdkName = "key")]
        public string Key
        {
            get
            {
                return _key.Value;
            }

            set
            {
                _key.Value = value;
            }
        }

        /// <summary>
        /// Optional in the model, although Check reports it when absent.
        /// </summary>
        [ModelProperty("Value", RetentionType.Content, SdkName = "value", Optional = true)]
        public MicroflowExpression Value
        {
            get
            {
                return _value.Value;
            }

            set
            {
                _value.Value = value;
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (Value != null)
            {
                Value.CollectUsages(addUsage, this, "Value");
            }
        }
    }
}
