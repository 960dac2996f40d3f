/*
 * Holds one condition of a ConditionSettings collection: an attribute value and a visibility flag,
 * both stored locally as model properties. Visible is wrapped in UndoAware and set through
 * UndoManager.PropDo, whereas AttributeValue is a plain field that is set directly.
 * UnifiedConditionConversion copies these values into new Condition objects.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting
{
  [ModelClass("DocumentTemplates", "Condition")]
  public class OldCondition : DocumentObject<ConditionSettings>
  {
    public OldCondition(ConditionSettings collection, string value, bool enabled)
      : base(collection)
    {
      _visible = new UndoAware<bool>(this, enabled);
      attributeValue = value;
    }

    /// <summary>
    /// Chains to the public constructor with an empty attribute value and Visible set to true.
    /// </summary>
    [UsedImplicitly]
    protected OldCondition(ConditionSettings collection)
      : this(collection, "", true)
    { }

    [ModelProperty("AttributeValue", RetentionType.StorageLocal)]
    public string AttributeValue
    {
      get { return attributeValue; }
      set { attributeValue = value; }
    }


    [ModelProperty("Visible", RetentionType.StorageLocal)]
    public bool Visible
    {
      get
      {
        return _visible.Value;
      }

      set
      {
        UndoManager.PropDo(this, "visible", () => { _visible.Value = value; });
      }
    }

    private readonly UndoAware<bool> _visible;

    private string attributeValue;
  }
}
