/*
 * Shared base for function definitions: it holds the immutable name and leaves type-checking of a
 * call to subclasses.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.TextEditor;
using System.Collections.Generic;

namespace Zenranix.Modeler.Expressions {
  public abstract class FunctionDefinitionBase<TExpr> : IFunctionDefinition<TExpr> {
    private readonly string name;

    protected FunctionDefinitionBase(string name) {
      this.name = name;
    }

    public string Name {
      get {
        return name;
      }
    }

    /// <summary>
    /// Subclasses return the call's result type, or add an error and return an unknown type when
    /// the arguments do not fit.
    /// </summary>
    public abstract DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<TExpr> arguments, IList<DataType> argumentTypes);
  }
}
