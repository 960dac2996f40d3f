/*
 * Models a variable reference by a plain name string, attached under a VariableRefExpression. The
 * name starts empty.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "GlobalVariableRef", SdkName = "Expressions$GlobalVariableRef")]
  public sealed class GlobalVariableRef : VariableRef {
    public const string DEFAULT_REFERRED_NAME = "";

    private readonly UndoAware<string> _referredName;

    public GlobalVariableRef(VariableRefExpression container) : base(container) {
      // Starts empty, matching DEFAULT_REFERRED_NAME. The setter accepts any string without
      // checking it.
      _referredName = new UndoAware<string>(this, "");
    }

    [ModelProperty("ReferredName", RetentionType.Required, SdkName = "referredName")]
    public string ReferredName {
      get { return _referredName.Value; }
      set { _referredName.Value = value; }
    }
  }
}
