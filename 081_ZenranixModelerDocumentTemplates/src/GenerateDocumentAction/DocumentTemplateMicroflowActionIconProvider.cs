/*
 * Supplies the icon for the generate-document microflow action. IconMapping maps the action type
 * to an Eto image, and LegacyIconWithSizeMapping maps it to a factory for System.Drawing images.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    [Service]
    public class DocumentTemplateMicroflowActionIconProvider : MultiScaleIconProvider
    {
        protected override Dictionary<Type, Image> IconMapping { get; } = new Dictionary<Type, Image>
        {
            { typeof(Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction), EtoIcons.MFGenerateDocument }
        };

        /// <summary>
        /// The legacy entry is a function, so an image is produced for each requested IconSize.
        /// </summary>
        protected override Dictionary<Type, Func<IconSize, System.Drawing.Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<Type, Func<IconSize, System.Drawing.Image>>
        {
            { typeof(Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction), Icons.MFGenerateDocumentWithSize }
        };
    }
}
