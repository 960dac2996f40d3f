/*
 * Pairs an attribute value string with an editable/visible flag inside a conditions container. The
 * model class also lists the older qualified name Forms$Condition. Only the flag is held in an
 * UndoAware wrapper; the attribute value is a plain field.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using UsedImplicitlyAttribute = Zenranix.Common.UsedImplicitlyAttribute;
using Zenranix.Common;

namespace Zenranix.Modeler.Enumerations;

[ModelClass("Enumerations", "Condition", SdkName = "Enumerations$Condition",
    OldQualifiedNames = new[] { "Forms$Condition" })]
public sealed class Condition : DocumentObject<IConditionsContainer>
{
    public Condition(IConditionsContainer container, string attributeValue, bool editableVisible)
        : base(container)
    {
        // The attribute value goes into a plain field, so unlike EditableVisible its changes are
        // not wrapped in UndoAware.
        this.attributeValue = attributeValue;
        _editableVisible = new UndoAware<bool>(this, editableVisible);
    }

    // Used with the container alone; it starts from an empty attribute value and EditableVisible
    // set to true.
    [UsedImplicitly]
    private Condition(IConditionsContainer container)
        : this(container, DEFAULT_ATTRIBUTE_VALUE, DEFAULT_EDITABLE_VISIBLE)
    {
    }

    public const string DEFAULT_ATTRIBUTE_VALUE = "";
    public const bool DEFAULT_EDITABLE_VISIBLE = true;

    [ModelProperty("AttributeValue", RetentionType.Storage, SdkName = "attributeValue")]
    public string AttributeValue
    {
        get => attributeValue;
        set => attributeValue = value;
    }

    [ModelProperty("EditableVisible", RetentionType.Storage, SdkName = "editableVisible")]
    public bool EditableVisible
    {
        get => _editableVisible.Value;
        set => _editableVisible.Value = value;
    }

    private string attributeValue;
    private readonly UndoAware<bool> _editableVisible;
}
