/*
 * Registers the system texts collection as a project document type, with its sort weight, display
 * name and icons. It also opens a non-modal editor form for it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;

using Zenranix.Modeler.Serializers;
using Zenranix.Modeler.Texts;
using Serializer = Zenranix.Modeler.Projects.Read.Serializers.Serializer;
using EtoIcons = Zenranix.Modeler.Theming.EtoIcons;
using Eto.Drawing;

namespace Zenranix.Modeler.Projects
{
    [Service]
    class SystemTextCollectionType : ProjectDocumentType<SystemTextCollection>
    {
        public override float Weight => 4;

        public override string Name => "System texts";

        public override System.Drawing.Image Icon => Icons.SystemMessage;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.SystemMessage;

        /// <summary>
        /// Marking this type as holding user interface texts makes ProjectUtil's text container
        /// enumeration include the document when texts are collected.
        /// </summary>
        public override bool HasUserInterfaceTexts => true;

        public override bool HasModalEditor => false;

        protected override System.Windows.Forms.Control CreateEditor(SystemTextCollection systemTextCollection)
        {
            // The form is given the collection the project holds, not the instance passed in.
            return new SystemTextsForm(systemTextCollection.GetProject().SystemTextCollection);
        }

        public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
        {
            // Returns true whatever documents changed or were deleted, so a running project may
            // always be updated.
            return true;
        }
    }
}
