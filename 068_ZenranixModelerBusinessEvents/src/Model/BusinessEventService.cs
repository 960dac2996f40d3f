/*
 * Forms the named document at the top of the business events model. It holds an optional
 * BusinessEventDefinition, a free-form Document string, a list of ServiceOperation implementations
 * and an optional SourceApi. Setting Definition or SourceApi also makes this service the container
 * of the assigned object, so ownership follows the assignment. Definition starts as null, the
 * document as an empty string and the operation list with no entries.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.IntegrationOverview.ApiSources;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "BusinessEventService", SdkName = "BusinessEvents$BusinessEventService")]
    public sealed class BusinessEventService : NamedDocument
    {
        #region Fields
        readonly UndoAware<BusinessEventDefinition> _definition;
        readonly UndoAware<string> _document;
        readonly UndoAwareList<ServiceOperation> operationImplementations;
        readonly UndoAware<SourceApi> _sourceApi;

        public const string DEFAULT_DOCUMENT = "";
        #endregion

        #region Construction
        public BusinessEventService(IFolder container, string name) : base(container, name)
        {
            // Starts as null, which matches the Definition property being marked Optional.
            _definition = new UndoAware<BusinessEventDefinition>(this, null);
            _document = new UndoAware<string>(this, DEFAULT_DOCUMENT);

            operationImplementations = new UndoAwareList<ServiceOperation>(this);

            // Created without a start value, unlike the other wrappers.
            _sourceApi = new UndoAware<SourceApi>(this);
        }

        /// <summary>
        /// Marked as used implicitly; it forwards to the public constructor with an empty name, so
        /// every field is set up the same way.
        /// </summary>
        [UsedImplicitly]
        BusinessEventService(IFolder container) : this(container, "")
        {

        }
        #endregion

        #region Properties
        [ModelProperty("Definition", RetentionType.Document, SdkName = "definition", Optional = true)]
        public BusinessEventDefinition Definition
        {
            get { return _definition.Value; }
            set
            {
                // The value is stored first and then re-parented; assigning null clears the
                // definition and skips the container step.
                _definition.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Document", RetentionType.Document, SdkName = "document")]
        public string Document
        {
            get { return _document.Value; }
            set { _document.Value = value; }
        }

        [ModelProperty("OperationImplementations", RetentionType.Document, SdkName = "operationImplementations")]
        public IList<ServiceOperation> OperationImplementations
        {
            get { return operationImplementations; }
        }

        /// <summary>
        /// Unlike the other properties, this one is kept with RetentionType.Value rather than
        /// Document.
        /// </summary>
        [ModelProperty("SourceApi", RetentionType.Value, SdkName = "sourceApi", Optional = true)]
        public SourceApi SourceApi
        {
            get { return _sourceApi.Value; }
            set
            {
                _sourceApi.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }
        #endregion
    }
}
