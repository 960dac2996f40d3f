/*
 * Same pattern for Studio Pro UI services: MEF injects them and the constructor stores them in
 * static properties, so static code across the extension can use them without holding an instance.
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using System.ComponentModel.Composition;

namespace Zenranix.DatabaseConnector.Services.UI;

[Export(typeof(StudioProUiServices))]
public class StudioProUiServices
{
    /// <summary>
    /// These stay null until MEF constructs this class, which MxAppExplorerExtension and
    /// MxDocumentMenu trigger by importing it in their constructors.
    /// </summary>
    internal static IDockingWindowService DockingWindowService { get; private set; }
    internal static ISelectorDialogService SelectorDialogService { get; private set; }
    internal static IDialogService DialogService { get; private set; }
    internal static IMessageBoxService MessageBoxService { get; private set; }
    internal static IMicroflowExpressionEditorService MicroflowExpressionEditorService { get; private set; }
    internal static ILocalRunConfigurationsService LocalRunConfigurationsService { get; private set; }
    internal static IRuntimeService RuntimeService { get; private set; }

    /// <summary>
    /// Each construction replaces all seven statics; the import attribute marks this as the
    /// constructor MEF calls.
    /// </summary>
    [ImportingConstructor]
    protected internal StudioProUiServices(
        IDockingWindowService dockingWindowService,
        ISelectorDialogService selectorDialogService,
        IDialogService dialogService,
        IMessageBoxService messageBoxService,
        IMicroflowExpressionEditorService microflowExpressionEditorService,
        ILocalRunConfigurationsService localRunConfigurationsService,
        IRuntimeService runtimeService)
    {
        DockingWindowService = dockingWindowService;
        SelectorDialogService = selectorDialogService;
        DialogService = dialogService;
        MessageBoxService = messageBoxService;
        MicroflowExpressionEditorService = microflowExpressionEditorService;
        LocalRunConfigurationsService = localRunConfigurationsService;
        RuntimeService = runtimeService;
    }
}
