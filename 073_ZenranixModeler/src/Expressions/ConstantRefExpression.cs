/*
 * Models an expression that refers to a constant through a ConstantIdentifier and reports that
 * reference as a usage. The identifier starts as null and afterwards can only be replaced with a
 * non-null one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "ConstantRefExpression", SdkName = "Expressions$ConstantRefExpression")]
  public sealed class ConstantRefExpression : Expression, IHasUsages {
    private readonly UndoAware<ConstantIdentifier> _constantId;

    public ConstantRefExpression(IDocumentObject container) : base(container) {
      // Starts as null, so ConstantId reads null until it is first assigned, even though the
      // setter refuses null.
      _constantId = new UndoAware<ConstantIdentifier>(this, null);
    }

    [ModelProperty("Constant", RetentionType.Required, SdkName = "constant")]
    public ConstantIdentifier ConstantId {
      get { return _constantId.Value; }
      set {
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _constantId.Value = value;
        }
      }
    }

    /// <summary>
    /// The explicit interface member wraps the callback in UsagesInfo and forwards to the public
    /// overload. Both entry points therefore record the same single usage, labelled Constant.
    /// </summary>
    void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
    public void CollectUsages(UsagesInfo usages) {
      usages.AddUsage(this, ConstantId, "Constant");
    }
  }
}
