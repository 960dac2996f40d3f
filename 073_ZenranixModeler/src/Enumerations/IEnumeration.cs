/*
 * Contracts for enumerations in the model. An enumeration document holds a sequence of values,
 * each with a caption, an identifier and an image, and FindValue looks one up by a string. A
 * condition container ties its list of conditions to one enumeration through an identifier.
 * Enumerations that come from an external schema are built by a creator, which is obtained from a
 * factory for a particular remote entity source document.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Logging;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Converters;
using Zenranix.Modeler.Storage.Elements;
using Zenranix.Modeler.Storage.Parsing;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using CoreLogging = Zenranix.Modeler.Core.Logging;

namespace Zenranix.Modeler.Enumerations
{
    public interface IEnumeration : INamedDocument, IElement, IDomainElement, IHasExportLevel
    {
        EnumerationIdentifier Identifier { get; }
        
        /// <summary>
        /// Exposed as an IEnumerable, so callers get no count or index and must enumerate to
        /// inspect the values.
        /// </summary>
        IEnumerable<IEnumerationValue> Values { get; }

        string ValuesString { get; }
        
        RemoteEnumerationSource RemoteSource { get; }

        IEnumerationValue FindValue(string value);

        Zenranix.Modeler.Integration.DataContract.Schema.IEnumeration SchemaEnumeration { get; }
    }

    public interface IEnumerationValue : IIdentifiable, INamedObject, IHasContext, IElement
    {
        string Caption { get; set; }

        EnumerationValueIdentifier Identifier { get; }

        /// <summary>
        /// UsedImplicitly marks CaptionText as read without a direct code reference.
        /// </summary>
        [UsedImplicitly]
        Zenranix.Modeler.Texts.Text CaptionText { get; }

        ImageIdentifier ImageId { get; set; }

        MxImage Image { get; }

        string ToExpressionString();
    }

    public interface IConditionsContainer : IDocumentObject, IHasContext, IElement
    {
        IList<Condition> Conditions { get; }

        /// <summary>
        /// The enumeration is referenced by identifier, not by object, so the conditions can be
        /// held without a loaded enumeration instance.
        /// </summary>
        Identifier<IEnumeration> EnumId { get; }
    }

    public interface IExternalEnumerationCreator
    {
        EnumerationIdentifier GetOrCreateEnumeration(EnumerationZenranixType enumType);

        Enumeration CreateEnumeration(Zenranix.Modeler.Integration.DataContract.Schema.IEnumeration schemaEnumeration);
    }

    public interface IExternalEnumerationCreatorFactory
    {
        /// <summary>
        /// Each creator is bound to the remote entity source document passed in when it is created.
        /// </summary>
        IExternalEnumerationCreator Create(RemoteEntitySourceDocument remoteEntitySourceDocument);
    }
}
