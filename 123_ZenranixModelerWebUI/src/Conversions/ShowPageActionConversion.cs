/*
 * Clears NumberOfPagesToClose on every ShowPageAction whose expression equals a freshly parsed
 * "0".
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class ShowPageActionConversion : OneTimeConversionBase
    {
        public override string Name =>
            "ShowPageActionConversion";

        /// <summary>
        /// object.Equals returns false when the property is null; otherwise the result depends on
        /// the expression's own Equals, because the parsed "0" is a new instance.
        /// </summary>
        public override void Convert(IProject project) =>
            EnumerableUtil.ForEach(project.GetAllStorageObjects<ShowPageAction>().Where(action => object.Equals(action.NumberOfPagesToClose, MicroflowExpression.FromString("0"))), action => action.NumberOfPagesToClose = null);
    }
}
