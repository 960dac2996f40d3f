/*
 * Applies a new contract description to an existing attribute's documentation during re-import,
 * and words that change as a warning line. Execute overwrites the documentation, while
 * FormatWarningMessageLine compares the current documentation with the new description, so the
 * warning must be built before Execute runs to show the old text.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public class ChangeAttributeDocumentationCommand : AttributeCommand, IReImportCommand
{
    private readonly AttributeTypeModel newType;

    public ChangeAttributeDocumentationCommand(AttributeTypeModel newType, string attributeName, string eventName,
        IEntity entity)
        : base(attributeName, eventName, entity)
    {
        this.newType = newType;
    }

    public void Execute(IModel model)
    {
        Attribute.Documentation = newType.Description;
    }

    public string FormatWarningMessageLine()
    {
        var prefix = $"The documentation of the attribute {attributeName} of event {eventName} will be";
        // An empty current documentation is checked first, so it reports "added" even when the new
        // description is also empty.
        if (string.IsNullOrEmpty(Attribute.Documentation))
        {
            return $"{prefix} added.";
        }

        if (string.IsNullOrEmpty(newType.Description))
        {
            return $"{prefix} removed.";
        }
        
        // Long texts are not quoted: for example, 100 + 60 = 160 characters gives the short
        // "changed." line.
        if ((newType.Description + Attribute.Documentation).Length >= 150)
        {
            return $"{prefix} changed.";
        }

        return $"{prefix} changed from:{Environment.NewLine}{Attribute.Documentation}{Environment.NewLine}to:{Environment.NewLine}{newType.Description}";
    }
}
