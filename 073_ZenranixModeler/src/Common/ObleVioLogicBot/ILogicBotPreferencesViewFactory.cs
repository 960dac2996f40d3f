/*
 * Declares Create, which returns an ILogicBotPreferencesView.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common.ObleVioLogicBot
{
    public interface ILogicBotPreferencesViewFactory
    {
        ILogicBotPreferencesView Create();
    }
}
