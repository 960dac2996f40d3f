/*
 * Lists experimental features and a per-feature setting contract. RegisterAll lets many
 * implementations register, each naming its Feature and answering GetValue with a bool.
 */
using Generic.DI.Attributes;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Settings {

    /// <summary>
    /// Members take implicit values 0 to 14 by position, so inserting one mid-list shifts every
    /// later value up by one.
    /// </summary>
    public enum ExperimentalFeature {
        ModernTextEditor,
        BetaMappingEditor,
        WebStructureMode,
        ModernToolbox,
        AIGeneratedTranslations,
        MaiaDomainModelGeneration,
        MaiaWorkflowGeneration,
        MaiaPageGeneration,
        MaiaExplain,
        ModernAppExplorer,
        WebSystemTextsEditor,
        PublishGraphQL,
        WebErrorsPane,
        OnlineSyncMode,
        MaiaOqlGeneration
    }

    [RegisterAll]
    public interface IExperimentalSetting {
        ExperimentalFeature Feature { get; }
        bool GetValue ();
    }

}
