/*
 * Strips leading slashes from the Url of every Page, and then of every Microflow. Objects whose
 * Url is null or empty are skipped.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;


namespace Zenranix.Modeler.WebUI.Conversions
{
    public class UrlTrimStartingSlashConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "UrlTrimStartingSlashConversion"; }
        }

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(
                project.GetAllStorageObjects<Page>().Where(p => !string.IsNullOrEmpty(p.Url)),
                p => p.Url = p.Url.TrimStart('/'));
            EnumerableUtil.ForEach(
                project.GetAllStorageObjects<Microflow>().Where(m => !string.IsNullOrEmpty(m.Url)),
                m => m.Url = m.Url.TrimStart('/'));
        }
    }
}
