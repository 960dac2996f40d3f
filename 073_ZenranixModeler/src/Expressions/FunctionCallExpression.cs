/*
 * Models a call to a named function with an ordered list of argument expressions. The name starts
 * empty, and the arguments live in an UndoAwareList owned by this node.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "FunctionCallExpression", SdkName = "Expressions$FunctionCallExpression")]
  public sealed class FunctionCallExpression : Expression {
    public const string DEFAULT_FUNCTION_NAME = "";

    private readonly UndoAware<string> _functionName;
    private readonly UndoAwareList<Expression> arguments;

    public FunctionCallExpression(IDocumentObject container) : base(container) {
      // Starts empty, matching DEFAULT_FUNCTION_NAME. The setter accepts any string, including
      // null.
      _functionName = new UndoAware<string>(this, "");
      arguments = new UndoAwareList<Expression>(this);
    }

    [ModelProperty("FunctionName", RetentionType.Required, SdkName = "functionName")]
    public string FunctionName {
      get { return _functionName.Value; }
      set { _functionName.Value = value; }
    }

    [ModelProperty("Arguments", RetentionType.Required, SdkName = "arguments")]
    public IList<Expression> Arguments {
      get { return arguments; }
    }
  }
}
