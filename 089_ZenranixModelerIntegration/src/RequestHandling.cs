using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// How a microflow action builds what it sends: the SOAP header or body of a web service call, or
/// the body of a REST call. Subclasses check, rename and collect the variables they use.
/// </summary>
[ModelClass("Microflows", "RequestHandling", SdkName = "Microflows$RequestHandling")]
public abstract class RequestHandling : DocumentObject<MicroflowAction>
{
    protected RequestHandling(MicroflowAction container)
        : base(container)
    {
    }

    /// <summary>
    /// True for the handling that builds the SOAP header of a web service call.
    /// </summary>
    public bool IsSoapHeader => Container is WebServiceCallAction action && ReferenceEquals(action.RequestHeaderHandling, this);

    /// <summary>
    /// How errors name this handling: "request header" or "request body".
    /// </summary>
    public string RequestDescription => IsSoapHeader ? "request header" : "request body";

    /// <summary>
    /// The operation a web service call calls; null for other actions or when it does not resolve.
    /// </summary>
    public IOperationInfo OperationInfo => (Container as WebServiceCallAction)?.FindOperation();

    /// <summary>
    /// The variables in scope of the action.
    /// </summary>
    public IList<Variable> ScopeVariables => Container.ScopeVariables;

    /// <summary>
    /// Whether the request carries a body; only an empty custom template sends none.
    /// </summary>
    public virtual bool HasBody => true;

    public virtual void PostProcess()
    {
    }

    public abstract void Check(IProblems problems);

    public abstract void RenameVariable(string oldName, string newName);

    public abstract void CollectVariableUsages(List<string> usages);
}
