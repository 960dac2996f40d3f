/*
 * Decides once, when the provider is built, whether developer mode is on, and exposes two stored
 * overrides that take effect only in that mode. Dev mode is on if any of three sources says so:
 * the stored start-in-dev-mode setting, a command-line option, or a modifier-plus-shift key
 * combination.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Input;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View;

[Service]
internal class DevSettingsProvider : IDevSettingsProvider
{
    private readonly ModelerSettings settings;

    [SuppressMessage("Performance", "CA1806:Do not ignore method results")]
    public DevSettingsProvider(
        IModelerSettingsManager modelerSettingsManager,
        IOptionProvider optionProvider,
        IKeysPressedProvider keysPressedProvider)
    {
        settings = modelerSettingsManager.Settings;

        // IsDevModeEnabled is computed only here, so the keys are sampled at construction and
        // pressing them later does not change this instance.
        IsDevModeEnabled = settings.StartInDevMode || optionProvider.Options.IsOptionSpecified<DevModeOption>() ||
                           keysPressedProvider.CommonModifierAndShiftPressed;
    }

    public bool IsDevModeEnabled { get; }

    public Option<DtapEnvironment> OverriddenDtapEnvironment =>
        IsDevModeEnabled && settings.OverrideDtapEnvironment
            ? Option.Some(settings.DtapEnvironment)
            : Option<DtapEnvironment>.None;

    public Option<string> ImpersonatedVersion => IsDevModeEnabled && settings.Impersonate
        ? Option.Some(settings.ImpersonateVersion)
        : Option<string>.None;
}
