/*
 * Wraps the best-practice context for security sub-detectors and adds a lazy cache of the module
 * list.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security;

using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

public class SecurityBotContext(BestPracticeBotContext bestPracticeBotContext)
{
    public BestPracticeBotContext BestPracticeBotContext { get; } = bestPracticeBotContext;
    private IReadOnlyList<IModule>? _moduleCache;
    /// <summary>
    /// The module provider is asked once, on the first call. Later calls reuse that list, so
    /// modules added afterwards are not seen.
    /// </summary>
    public IReadOnlyList<IModule> GetModulesCached() => _moduleCache ??= BestPracticeBotContext.ModuleProvider.GetModules();
}
