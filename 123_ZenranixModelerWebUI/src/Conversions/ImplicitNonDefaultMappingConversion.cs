/*
 * For each page document call that allows implicit non-default mapping, removes the parameter
 * mapping returned by SingleOrDefaultSafe, if there is one.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.Storage;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class ImplicitNonDefaultMappingConversion : OneTimeConversionBase
    {
        public override string Name { get { return "ImplicitNonDefaultMappingConversion"; } }
        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<IPageDocumentCall>().Where(call => call.AllowImplicitNonDefaultMapping).ForEach(call =>
            {
                // Only a non-null result is removed, so a call for which SingleOrDefaultSafe
                // yields null keeps all its mappings.
                var singleAllMapping = call.ParameterMappings.SingleOrDefaultSafe();
                if (singleAllMapping != null)
                {
                    call.RemoveMapping(singleAllMapping);
                }
            });
        }
    }
}
