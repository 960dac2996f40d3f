using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Action to be used in microflows to export a mapping
    /// </summary>
    [Export(typeof(IMicroflowActionType))]
    internal class ExportActionType : IMicroflowActionType
    {
        #region Fields

        private static readonly Image exportIcon = Resources.export_mapping;

        #endregion

        #region IMicroflowActionType Members

        /// <summary>
        /// Creates the specific action
        /// </summary>
        /// <param name="container">The action activity which is the container</param>
        /// <returns>The newly created action activity</returns>
        public MicroflowAction Create(ActionActivity container)
        {
            return new ExportAction(container);
        }

        /// <summary>
        /// The name of the action
        /// </summary>
        public string Name
        {
            get { return "Export with mapping"; }
        }

        /// <summary>
        /// Icon of this action
        /// </summary>
        public Image Icon
        {
            get { return exportIcon; }
        }

        /// <summary>
        /// This string must equal IntegrationCategory.NAME, or the action will not land in the
        /// Integration category.
        /// </summary>
        public string Category
        {
            get { return "Integration activities"; }
        }

        /// <summary>
        /// Only available in microflows, never in rules.
        /// </summary>
        public bool AllowedInRules
        {
            get { return false; }
        }

        public bool AllowedInMicroflows
        {
            get { return true; }
        }

        #endregion
    }
}
