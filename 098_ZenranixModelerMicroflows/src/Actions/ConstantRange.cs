/*
 * Describes a fixed retrieve range that returns either a whole list or only the first object, held
 * in one undo-aware flag. IsList is the inverse of SingleObject. Check flags a single-object range
 * as invalid when the containing source reports that limits are unsupported. The range refers to
 * no variables, so the usage and rename hooks do nothing.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Actions
{
  [ModelClassAttribute("Microflows", "ConstantRange", SdkName = "Microflows$ConstantRange")]
  public sealed class ConstantRange : RetrieveRange
  {
    public const bool DEFAULT_SINGLE_OBJECT = false;
    private readonly UndoAware<bool> _singleObject;

    [ModelPropertyAttribute("SingleObject", RetentionType.Model, SdkName = "singleObject")]
    public bool SingleObject
    {
      get
      {
        return this._singleObject.Value;
      }
      set
      {
        this._singleObject.Value = value;
      }
    }

    public override bool IsList
    {
      get
      {
        return !this.SingleObject;
      }
    }

    public override void Check(IProblems problems)
    {
      // For example, SingleObject true with UseLimit false yields CE6100 ("First") on the Range
      // property, and every other combination passes.
      if (!this.SingleObject || this.Container.UseLimit)
        return;
      problems.AddError(ProblemDescriptions.CE6100__RANGE_INVALID("First")).AtProperty((IDocumentObject) this, "Range");
    }

    public override IEnumerable<string> GetUsedVariables()
    {
      return Enumerable.Empty<string>();
    }

    public override void RenameVariable(string oldName, string newName)
    {
    }

    public ConstantRange(IRangeContainer container)
      : base(container)
    {
      // Defaults to a list range (SingleObject false).
      this._singleObject = new UndoAware<bool>((IUndoManagerProvider) this, false, false);
    }

    public override string GetHelpPageName()
    {
      return "retrieve";
    }
  }
}
