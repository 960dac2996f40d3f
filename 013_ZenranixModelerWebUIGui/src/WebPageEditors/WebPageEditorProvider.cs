/*
 * Service that creates a web page editor for a form editor. The constructor receives twelve
 * dependencies and stores each one in a readonly field without checking it. Each call to Create
 * builds a new WebPageEditor from the given form editor and all twelve stored dependencies, so
 * every editor made here shares the same pool, managers and file system instances.
 */
namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    using Common;
    using Controls;
    using Main;
    using Main.FileSystems;
    using System.Diagnostics.CodeAnalysis;
    using Utility;
    using WebEditors.Pool;
    using WebUI.WebPageEditors;
    using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;

    /// <summary>
    /// Handles Web Page Editor
    /// </summary>
    [Service]
    public class WebPageEditorProvider : IWebPageEditorProvider
    {
        /// <summary>
        /// These fields are set once in the constructor and are read only by Create.
        /// </summary>
        private readonly IWebEditorPool pool;
        private readonly IIconManager iconManager;
        private readonly Utility.CommandLine.IOptionProvider optionProvider;
        private readonly WebUI.Forms.PageTemplates.IThemeSettingsManager themeSettingsManager;
        private readonly IKeysPressedProvider keysPressedProvider;
        private readonly Core.Gui.IGuiThreadExecutor guiThreadExecutor;
        private readonly IFileSystem fileSystem;
        private readonly IModelerSettingsManager settingsManager;
        private readonly IActiveProblemsManager problemsManager;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly Zenranix.Common.IUrlResolver urlResolver;
        private readonly ILegacyEmbedder legacyEmbedder;

        public WebPageEditorProvider(IWebEditorPool pool, IIconManager iconManager, Utility.CommandLine.IOptionProvider optionProvider, WebUI.Forms.PageTemplates.IThemeSettingsManager themeSettingsManager, IKeysPressedProvider keysPressedProvider, Core.Gui.IGuiThreadExecutor guiThreadExecutor, IFileSystem fileSystem, IModelerSettingsManager settingsManager, IActiveProblemsManager problemsManager, IFileSystemPluginRegistry fileSystemPluginRegistry, Zenranix.Common.IUrlResolver urlResolver, ILegacyEmbedder legacyEmbedder)
        {
            this.pool = pool;
            this.iconManager = iconManager;
            this.optionProvider = optionProvider;
            this.themeSettingsManager = themeSettingsManager;
            this.keysPressedProvider = keysPressedProvider;
            this.guiThreadExecutor = guiThreadExecutor;
            this.fileSystem = fileSystem;
            this.settingsManager = settingsManager;
            this.problemsManager = problemsManager;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.urlResolver = urlResolver;
            this.legacyEmbedder = legacyEmbedder;
        }

        /// <summary>
        /// Creates a web page editor for the given form editor
        /// </summary>
        public IWebPageEditor Create(WebUI.Forms.IFormEditor formEditor)
        {
            // A new editor is built on every call and nothing is cached here. The argument order
            // must match the WebPageEditor constructor.
            return new WebPageEditor(formEditor, pool, iconManager, optionProvider, themeSettingsManager, keysPressedProvider, guiThreadExecutor, fileSystem, settingsManager, problemsManager, fileSystemPluginRegistry, urlResolver, legacyEmbedder);
        }
    }
}
