/*
 * Service that builds framework dialogs and main forms from a form spec. It passes each one the
 * same shared services and calls Init before returning it, with debug log lines around each step.
 * CreateLegacyForm builds a main form the same way and moves its contents into a Windows Forms
 * form through a WPF element host.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Controls;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;

namespace Zenranix.Modeler.UIFramework;

[Service]
internal class UIFrameworkWindowFactory : IUIFrameworkWindowFactory, IUIFrameworkFormFactory {
    private IHelpPageOpener helpPageOpener;
    private IKeysPressedProvider keysPressedProvider;
    private IGuiThreadExecutor guiThreadExecutor;
    private IDialogs dialogs;
    private IFormButtonsPlatformHandler formButtonsPlatformHandler;
    private ILogManager logManager;
    private readonly ILogger logger;

    public UIFrameworkWindowFactory(IHelpPageOpener helpPageOpener, IKeysPressedProvider keysPressedProvider, IGuiThreadExecutor guiThreadExecutor, IDialogs dialogs,
        IFormButtonsPlatformHandler formButtonsPlatformHandler, ILogManager logManager) {
        this.helpPageOpener = helpPageOpener;
        this.keysPressedProvider = keysPressedProvider;
        this.guiThreadExecutor = guiThreadExecutor;
        this.dialogs = dialogs;
        this.formButtonsPlatformHandler = formButtonsPlatformHandler;
        this.logManager = logManager;

        logger = this.logManager.GetCurrentClassLogger();
    }

    public IUIFrameworkForm CreateDialog(IFormSpec formSpec) {
        logger.Debug("Start initializing UIFramework dialog.");
        var dialog = new UIFrameworkDialog(formSpec, formButtonsPlatformHandler, keysPressedProvider, guiThreadExecutor, dialogs, helpPageOpener, logManager);
        // Init is called on the new object before it is returned, for dialogs and main forms
        // alike.
        dialog.Init();
        logger.Debug("Finish initializing UIFramework dialog.");
        return dialog;
    }

    public IUIFrameworkForm CreateForm(IFormSpec formSpec) {
        logger.Debug("Start initializing UIFramework main form.");
        var form = new UIFrameworkForm(formSpec, formButtonsPlatformHandler, keysPressedProvider, guiThreadExecutor, dialogs, helpPageOpener, logManager);
        form.Init();
        logger.Debug("Finish initializing UIFramework main form.");
        return form;
    }

    /// <summary>
    /// The spec's form as a Windows Forms form, for a start that runs a Windows Forms message loop
    /// (the Version Selector's): the framework form is loaded as for showing, which builds its
    /// contents, and these are hosted in the Windows Forms form; closing either closes the other.
    /// </summary>
    public System.Windows.Forms.Form CreateLegacyForm(IFormSpec formSpec) {
        // The cast requires the object returned by CreateForm to be an Eto Form.
        var form = (Eto.Forms.Form)CreateForm(formSpec);
        form.AttachNative();
        var contents = form.Content;
        // The contents are detached from the Eto form before they are converted, so they have only
        // one parent.
        form.Content = null;

        // The Windows Forms form takes the Eto title and grows and shrinks with the hosted WPF
        // element.
        var legacyForm = new System.Windows.Forms.Form { Text = form.Title, AutoSize = true, AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink };
        legacyForm.Controls.Add(new System.Windows.Forms.Integration.ElementHost { AutoSize = true, Child = Eto.Forms.WpfHelpers.ToNative(contents) });
        // Set once the Eto form has closed, so the Windows Forms form closing in response does not
        // close the Eto form a second time.
        var closed = false;
        form.Closed += (sender, args) => {
            closed = true;
            if (!legacyForm.IsDisposed)
                legacyForm.Close();
        };
        legacyForm.FormClosed += (sender, args) => {
            if (!closed)
                form.Close();
        };
        return legacyForm;
    }
}
