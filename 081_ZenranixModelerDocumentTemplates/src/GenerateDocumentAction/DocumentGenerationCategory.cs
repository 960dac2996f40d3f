/*
 * Exposes a microflow action category through an MEF export, with a fixed name, icon, weight and
 * flexibility flag.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    /// <summary>
    /// This export lets an MEF container supply the class wherever IMicroflowActionCategory
    /// instances are imported.
    /// </summary>
    [Export(typeof(IMicroflowActionCategory))]
    class DocumentGenerationCategory : IMicroflowActionCategory
    {
        public const string NAME = "Document generation";

        /// <summary>
        /// The icon is loaded once per type, so every instance returns the same Image object.
        /// </summary>
        private static readonly Image icon = Properties.Resources.DocumentTemplate;

        #region IMicroflowActionCategory Members
        public float Weight
        {
            get { return 7; }
        }

        public string Name
        {
            get { return NAME; }
        }

        public Image Icon
        {
            get { return icon; }
        }

        public bool Flexible
        {
            get { return false; }
        }
        #endregion

    }
}
