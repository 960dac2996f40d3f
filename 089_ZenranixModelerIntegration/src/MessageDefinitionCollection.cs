/*
 * A named document that owns an undoable list of message definitions. Its identifier comes from
 * its document type. Its check adds one error for each name used by more than one definition.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Integration;

[ModelClass("MessageDefinitions", "MessageDefinitionCollection", SdkName = "MessageDefinitions$MessageDefinitionCollection")]
public sealed class MessageDefinitionCollection : Zenranix.Modeler.Common.NamedDocument
{
    private readonly UndoAwareList<MessageDefinition> messageDefinitions;

    public MessageDefinitionCollection(IFolder container, string name) : base(container, name)
    {
        messageDefinitions = new UndoAwareList<MessageDefinition>(this);
    }

    [UsedImplicitly]
    private MessageDefinitionCollection(IFolder container) : this(container, "")
    {
    }

    [ModelProperty("MessageDefinitions", RetentionType.Required, SdkName = "messageDefinitions", IsPublic = true)]
    public IList<MessageDefinition> MessageDefinitions => messageDefinitions;

    [UsedImplicitly]
    public Image Image => EtoIcons.MessageDefinitionCollection;

    /// <summary>
    /// The cast relies on the document type creating a MessageDefinitionCollectionIdentifier, as
    /// MessageDefinitionCollectionDocumentType does.
    /// </summary>
    public MessageDefinitionCollectionIdentifier Identifier => (MessageDefinitionCollectionIdentifier)DocumentType.CreateIdentifier(GetModule(), Name);

    public override void Check(IProblems problems)
    {
        base.Check(problems);
        // Names are compared exactly, so "Order" and "order" are not duplicates, although the
        // generator's naming ignores case. For example, names A, A, A, B give one error for A.
        var duplicatedMessages = MessageDefinitions.GroupBy(d => d.Name)
            .Where(g => g.Count() > 1).Select(g => g.Key);
        foreach (var name in duplicatedMessages)
        {
            problems.AddError(ProblemDescriptions.CE5113__MESSAGE_DEFINITIONS_SHOULD_HAVE_UNIQUE_NAMES_BUT_THERE_ARE_MULTIPLE_MESSAGE_DEFINITIONS_NAMED_PERSON(name)).At(this);
        }
    }

    public override string GetHelpPageName() => "message-definitions";
}
