/*
 * Kinds of package: a document, a module, a project, an add-on widget, or Unknown.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Packages
{
    using Ionic.Zip;

    using Zenranix.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Modules;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Packages.Xml;
    using Zenranix.Modeler.ProjectHandling;
    using Zenranix.Modeler.ProjectUserSettings;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Progress;

    public enum PackageType
    {
        Document,
        Module,
        Project,
        /// <summary>
        /// CustomWidget is the only member with a Description attribute, so the other members have
        /// none.
        /// </summary>
        [Description("Add-on widget")]
        CustomWidget,
        Unknown
    }
}
