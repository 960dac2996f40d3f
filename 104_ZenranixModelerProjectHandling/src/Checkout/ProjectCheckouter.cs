/*
 * Checks out a project from a version-control URL into a local directory, and reports a progress
 * message before it starts. ProjectCheckouter gets a fresh connector from the injected factory on
 * each call and disposes it when the checkout ends. A false result from the connector becomes a
 * ProjectCheckoutException, so callers only need to handle that exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Common;
using NotNullAttribute = Zenranix.Common.NotNullAttribute;

namespace Zenranix.Modeler.ProjectHandling.Checkout
{
  public interface IProjectCheckouter
  {
    void Checkout(Uri urlToCheckout, string projectDirectory, IProgressInfo info);
  }

  [Service]
  internal class ProjectCheckouter : IProjectCheckouter
  {
    private readonly ISvnConnectorFactory svnConnectorFactory;

    public ProjectCheckouter([NotNull] ISvnConnectorFactory svnConnectorFactory)
    {
      if (svnConnectorFactory == null)
      {
        throw new ArgumentNullException(nameof(svnConnectorFactory));
      }

      this.svnConnectorFactory = svnConnectorFactory;
    }

    public void Checkout(Uri urlToCheckout, string projectDirectory, IProgressInfo info)
    {
      info.ReportMessage("Downloading App...");
      using (var connector = svnConnectorFactory.Create())
      {
        if (!connector.Checkout(urlToCheckout, projectDirectory))
        {
          throw new ProjectCheckoutException("Downloading the App failed.");
        }
      }
    }
  }
}
