/*
 * Models an expression that refers to one enumeration value through an EnumerationValueIdentifier
 * and reports that reference as a usage. The identifier starts as null and can then only be
 * replaced with a non-null one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "EnumerationValueRefExpression", SdkName = "Expressions$EnumerationValueRefExpression")]
  public sealed class EnumerationValueRefExpression : Expression, IHasUsages {
    private readonly UndoAware<EnumerationValueIdentifier> _valueId;

    public EnumerationValueRefExpression(IDocumentObject container) : base(container) {
      // Starts as null, so ValueId reads null until it is first assigned, even though the setter
      // refuses null.
      _valueId = new UndoAware<EnumerationValueIdentifier>(this, null);
    }

    [ModelProperty("Value", RetentionType.Required, SdkName = "value")]
    public EnumerationValueIdentifier ValueId {
      get { return _valueId.Value; }
      set {
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _valueId.Value = value;
        }
      }
    }

    /// <summary>
    /// The interface member wraps the callback in UsagesInfo and forwards to the public overload,
    /// which records one usage labelled Value.
    /// </summary>
    void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
    public void CollectUsages(UsagesInfo usages) {
      usages.AddUsage(this, ValueId, "Value");
    }
  }
}
