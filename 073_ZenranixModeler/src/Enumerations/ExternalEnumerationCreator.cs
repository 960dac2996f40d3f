/*
 * Builds Enumeration documents from a remote entity source's schema enumerations. The factory
 * looks up the Enumeration document type once and hands it, with the source document, to each
 * creator it makes. GetOrCreateEnumeration finds the schema enumeration for a type, then reuses
 * the enumeration already linked to it or creates one. CreateEnumeration places a uniquely named
 * enumeration in the source document's folder and gives each schema value a unique name and a
 * caption in the active language. It adds the document to the folder last.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using SchemaEnumeration = Zenranix.Modeler.Integration.DataContract.Schema.IEnumeration;

namespace Zenranix.Modeler.Enumerations;

[Service]
public class ExternalEnumerationCreatorFactory : IExternalEnumerationCreatorFactory
{
    private readonly INamedDocumentType documentType;

    public ExternalEnumerationCreatorFactory(IDocumentTypeRegistry documentTypeRegistry)
    {
        documentType = documentTypeRegistry.Get<Enumeration>();
    }

    public IExternalEnumerationCreator Create(RemoteEntitySourceDocument remoteEntitySourceDocument)
    {
        return new ExternalEnumerationCreator(remoteEntitySourceDocument, documentType);
    }
}

public class ExternalEnumerationCreator : IExternalEnumerationCreator
{
    private readonly RemoteEntitySourceDocument remoteEntitySourceDocument;
    private readonly INamedDocumentType documentType;

    public ExternalEnumerationCreator(RemoteEntitySourceDocument remoteEntitySourceDocument,
                                      INamedDocumentType documentType)
    {
        this.remoteEntitySourceDocument = remoteEntitySourceDocument;
        this.documentType = documentType;
    }


    public EnumerationIdentifier? GetOrCreateEnumeration(EnumerationZenranixType enumType)
    {
        SchemaEnumeration? schemaEnumeration = remoteEntitySourceDocument.Schema.GetSchemaEnumeration(enumType);
        // Returns null when the schema has no enumeration for this type; nothing is created in
        // that case.
        if (schemaEnumeration == null) return null;
        // The first lambda returns the identifier of an enumeration already linked to the schema
        // enumeration; the second creates one and returns its identifier.
        return remoteEntitySourceDocument.GetEnumeration(schemaEnumeration).Fold(
            e => e.Identifier,
            () => CreateEnumeration(schemaEnumeration).Identifier
        );
    }

    public Enumeration CreateEnumeration(SchemaEnumeration schemaEnumeration)
    {
        IFolder container = remoteEntitySourceDocument.Container;
        // The name is made unique within the module for the Enumeration document type, so it can
        // differ from the schema name.
        string name = container.GetModule().GetUniqueDocumentName(documentType, schemaEnumeration.Name);
        RemoteEnumerationSource? remote = remoteEntitySourceDocument.GetRemoteEnumerationSource(schemaEnumeration);

        // The RemoteSource setter re-parents the remote source to the new enumeration.
        var enumeration = new Enumeration(container, name) { RemoteSource = remote };
        string activeLanguageCode = container.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
        // One set is shared across every value of this enumeration, so the generated names are
        // unique within it.
        var enumValueNames = new HashSet<string>();
        schemaEnumeration.Values
            .Select(v => CreateEnumerationValue(v, activeLanguageCode, enumValueNames))
            .ForEach(enumeration.AddEnumValue);

        // The document joins the folder only after all its values are attached.
        container.AddDocument(enumeration);
        return enumeration;
    }

    private EnumerationValue CreateEnumerationValue(string value, string activeLanguageCode, HashSet<string> existingNames)
    {
        // The schema string is turned into a valid name not yet in the set and then recorded, so a
        // later value that maps to the same name gets a different one. The caption keeps the raw
        // schema string.
        string name = NameUtil.GetValidUniqueName(value, existingNames);
        existingNames.Add(name);
        
        // The null container is replaced when AddEnumValue sets Container on this value.
        return new EnumerationValue(null!, name, value, activeLanguageCode) {
            RemoteValue = remoteEntitySourceDocument.GetRemoteEnumerationValue(value)
        };
    }
}
