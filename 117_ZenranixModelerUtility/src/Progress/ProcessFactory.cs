/*
 * Creates a new, independent Process on each call, passing the title and cancel flag straight
 * through.
 */
using Zenranix.Modeler.Internationalization;
using SimpleInjector;

namespace Zenranix.Modeler.Utility.Progress;

[Service]
public class ProcessFactory() : IProcessFactory
{
    public IProcess Create(LocalizableString title, bool allowCancel = true) => new Process(title, allowCancel);
}
