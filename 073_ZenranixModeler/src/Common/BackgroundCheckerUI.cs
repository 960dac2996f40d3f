/*
 * Runs the background checker synchronously inside a progress indicator labelled as an error
 * check, and returns the problems it produces.
 */
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
  [Service]
  internal class BackgroundCheckerUI : IBackgroundCheckerUI
  {
    private readonly IBackgroundChecker backgroundChecker;

    public BackgroundCheckerUI(IBackgroundChecker backgroundChecker)
    {
      this.backgroundChecker = backgroundChecker;
    }

    public IProblems Check()
    {
      return ProgressUtil.Do("Checking for errors...", () => this.backgroundChecker.Check());
    }
  }
}
