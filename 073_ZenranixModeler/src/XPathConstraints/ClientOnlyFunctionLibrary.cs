/*
 * Builds a function library from the functions of FunctionLibrary(false), excluding reversed, the
 * aggregations count/min/max/avg/sum, and every function whose name contains "dateTime" as a
 * case-sensitive substring.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
  class ClientOnlyFunctionLibrary : CommonFunctionLibrary<Expr>
  {
    private readonly IList<string> unsupportedFunctions = new List<string>()
    {
      "reversed",
      "count", "min", "max", "avg", "sum",
    };

    public ClientOnlyFunctionLibrary()
    {
      new FunctionLibrary(false).GetFunctions().Values.Where(IsSupported).ForEach(AddFunction);
    }

    private bool IsSupported(IFunctionDefinition<Expr> f)
    {
      return !f.Name.Contains("dateTime") && !unsupportedFunctions.Contains(f.Name);
    }
  }
}
