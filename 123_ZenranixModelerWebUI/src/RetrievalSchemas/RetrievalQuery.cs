/*
 * A model object that records one stored retrieval: its id, an XPath or a microflow as the source,
 * the entity path, the page and widget it belongs to, the user roles allowed to run it, the
 * associations and attributes it uses, and its parameters. Every property is registered with
 * Structure retention under its model name and SDK name. The public constructor takes the query
 * id. The list properties start as empty lists, so callers can add to them at once.
 */
#nullable enable
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
    [ModelClass("Forms", "RetrievalQuery", SdkName = "Pages$RetrievalQuery")]
    public sealed class RetrievalQuery : DocumentObject<IDocumentObject>
    {
        public RetrievalQuery(IDocumentObject container, string queryId) : base(container)
        {
            QueryId = queryId;
        }

        /// <summary>
        /// Marked UsedImplicitly, so nothing in code is expected to call it. It chains to the
        /// public constructor with an empty QueryId.
        /// </summary>
        [UsedImplicitly]
        private RetrievalQuery(IDocumentObject container) : this(container, "")
        { }

        [ModelProperty("QueryId", RetentionType.Structure, SdkName = "queryId")]
        public string QueryId { get; set; }

        [ModelProperty("XPath", RetentionType.Structure, SdkName = "xPath")]
        public string? XPath { get; set; }

        /// <summary>
        /// MicroflowId is the only property here whose ModelProperty is flagged Optional.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.Structure, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier? MicroflowId { get; set; }

        [ModelProperty("EntityPath", RetentionType.Structure, SdkName = "entityPath")]
        public string? EntityPath { get; set; }

        [ModelProperty("PageName", RetentionType.Structure, SdkName = "pageName")]
        public string? PageName { get; set; }
        
        [ModelProperty("WidgetName", RetentionType.Structure, SdkName = "widgetName")]
        public string? WidgetName { get; set; }

        [ModelProperty("AllowedUserRoles", RetentionType.Structure, SdkName = "allowedUserRoles")]
        public IList<UserRoleIdentifier> AllowedUserRoleIds { get; set; } = new List<UserRoleIdentifier>();

        [ModelProperty("UsedAssociations", RetentionType.Structure, SdkName = "usedAssociations")]
        public IList<string> UsedAssociations { get; set; } = new List<string>();

        [ModelProperty("UsedAttributes", RetentionType.Structure, SdkName = "usedAttributes")]
        public IList<string> UsedAttributes { get; set; } = new List<string>();

        [ModelProperty("Parameters", RetentionType.Structure, SdkName = "parameters")]
        public IList<RetrievalQueryParameter> Parameters { get; set; } = new List<RetrievalQueryParameter>();
    }
}
