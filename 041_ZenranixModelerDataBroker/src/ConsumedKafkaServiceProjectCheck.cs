#nullable disable
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using IProjectCheck = Zenranix.Modeler.Projects.Checks.IProjectCheck;
using Zenranix.Modeler.Utility;
#nullable enable
#nullable disable
#nullable enable

namespace Zenranix.Modeler.DataBroker
{
  /// <summary>
  /// Project-wide check that reports a single error when the model holds more consumed Kafka
  /// services than are supported.
  /// </summary>
  [ServiceAttribute]
  /// <summary>
  /// Implements an <see cref="T:Zenranix.Modeler.Common.IProjectCheck" /> that detects whether there are too many
  /// <see cref="T:Zenranix.Modeler.DataBroker.ConsumedKafkaService" />s in the model.
  /// </summary>
  public class ConsumedKafkaServiceProjectCheck : IProjectCheck
  {
    /// <summary>
    /// The check below uses the literal 5, not this constant, so changing the limit means changing
    /// both places.
    /// </summary>
    internal const int MAX_SUPPORTED_SERVICES = 5;

    /// <summary>
    /// Gets the weight of this check. The higher the weight, the later the check will be performed.
    /// </summary>
    public int Weight => 3;

    public void OnProjectClosed()
    {
    }

    /// <summary>Performs the check.</summary>
    /// <param name="project">The project to perform the check on.</param>
    /// <param name="changes">The changes to the project.</param>
    /// <param name="problems">Container for detected problems.</param>
    public void Check(Zenranix.Modeler.Core.IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
    {
      // Counts every consumed Kafka service document in the project, so the limit is per project
      // and not per module.
      int num = (ProjectUtil.GetDocuments<ConsumedKafkaService>(project, false, false)).Count<ConsumedKafkaService>();
      // Exactly five services is still allowed; the error starts at six.
      if (num <= 5)
        return;
      problems.AddError(ProblemDescriptions.CE4567__TOO_MANY_CONSUMED_SERVICES_IN_MODEL(5.ToString(), num.ToString()));
    }
  }
}
