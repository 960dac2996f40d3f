/*
 * Ties each command name to the class that carries it out. Every enum member has a
 * CommandExecutorClass attribute naming its executor type, so code holding a command member can
 * read that attribute to find the class to instantiate. With no access modifier, the enum is
 * internal to its assembly.
 */
namespace Zenranix.DataImporter.Implementations.PostMessageProcessor
{
    #region Command defs and command involing class instantiation
    /// <exclude/>
    enum CommandCode
    {
        /// <summary>
        /// Members have no explicit values, so they number from zero in declaration order.
        /// Inserting or reordering members shifts the number of every later member.
        /// </summary>
        [CommandExecutorClass(typeof(CommandExecutors.EntityValidator))]
        EntityValidate,
        [CommandExecutorClass(typeof(CommandExecutors.EntityCreator))]
        EntityCreation,
        /// <summary>
        /// Member names do not always match their executor names, as here with GetTemplateData and
        /// TemplateDataReader. The attribute, not the name, identifies the class.
        /// </summary>
        [CommandExecutorClass(typeof(CommandExecutors.TemplateDataReader))]
        GetTemplateData,
        [CommandExecutorClass(typeof(CommandExecutors.TemplateSelector))]
        TemplateSelector,
        [CommandExecutorClass(typeof(CommandExecutors.TemplateShow))]
        TemplateShow,
        [CommandExecutorClass(typeof(CommandExecutors.SaveActivityData))]
        SaveActivityData,
        [CommandExecutorClass(typeof(CommandExecutors.GetActivityData))]
        GetActivityData,
        [CommandExecutorClass(typeof(CommandExecutors.CloseActivityWindow))]
        CloseActivityWindow,
        [CommandExecutorClass(typeof(CommandExecutors.MessageServiceComponent))]
        MessageServiceComponent,
        [CommandExecutorClass(typeof(CommandExecutors.CheckMarketplaceModule))]
        CheckMarketplaceModule,
        [CommandExecutorClass(typeof(CommandExecutors.OpenUrl))]
        OpenUrl,
        [CommandExecutorClass(typeof(CommandExecutors.GetScopeVariables))]
        GetScopeVariables,
        [CommandExecutorClass(typeof(CommandExecutors.CheckDarkTheme))]
        CheckDarkTheme,
        [CommandExecutorClass(typeof(CommandExecutors.CheckFlowSelection))]
        CheckFlowSelection,
        [CommandExecutorClass(typeof(CommandExecutors.CloseFlowSelectionModal))]
        CloseFlowSelectionModal,
        [CommandExecutorClass(typeof(CommandExecutors.DocumentCreator))]
        DocumentCreator,
        [CommandExecutorClass(typeof(CommandExecutors.ModalWebLoaded))]
        ModalWebLoaded,
        [CommandExecutorClass(typeof(CommandExecutors.GetDataImporterElement))]
        GetDataImporterElement,
        [CommandExecutorClass(typeof(CommandExecutors.StructureCreator))]
        StructureCreator,
        [CommandExecutorClass(typeof(CommandExecutors.GetFeatureFlags))]
        GetFeatureFlags,
        /// <summary>
        /// A new command needs both a member and an attribute naming its executor. Without the
        /// attribute, the member has no class to map to.
        /// </summary>
        [CommandExecutorClass(typeof(CommandExecutors.UpdateDataImporterElement))]
        UpdateDataImporterElement,
    }
    #endregion
}
