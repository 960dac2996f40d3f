/*
 * Holds process-wide mutable state for the extension in a singleton created on first use: a
 * session id, the current model and module, and a data importer element. EditDocument sets Model
 * and Module, and helpers such as CheckDuplicateAndResolveSharedDocName read them. Reads made
 * before EditDocument has run therefore see null, unless other code has set the values.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DataImporter.Implementations
{
    // SA 6.0 suppressed because usage is to follow Singleton design pattern.
    [SuppressMessage("Major Code Smell", "S6012:Make mutable global state private.", Justification = "Need to Access all over the extension")]
    internal sealed class ExtensionState
    {
        private static ExtensionState instance;

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string SessionID { get; internal set; } = string.Empty;

        // SA 6.0 suppressed reason : its a model obj.
        [SuppressMessage("Minor Code Smell", "S1104:Fields should not have public accessibility", Justification = "Need to Access all over the extension")]
        internal IModel Model { get; set; }

        [SuppressMessage("Minor Code Smell", "S1104:Fields should not have public accessibility", Justification = "Need to Access all over the extension")]
        internal IModule Module { get; set; }

        [SuppressMessage("Minor Code Smell", "S1104:Fields should not have public accessibility", Justification = "Need to Access all over the extension")]
        internal IDataImporterElement DataImporterElement { get; set; }
        private ExtensionState()
        {
        }

        /// <summary>
        /// The object is created on first access and every later call returns that same object, so
        /// a change made through it is seen everywhere.
        /// </summary>
        public static ExtensionState GetInstance
        {
            get
            {
                instance ??= new ExtensionState();
                return instance;
            }
        }
    }
}
