/*
 * Rebuilds the parameter reference of every argument of every layout call in the project. Each
 * reference becomes a LayoutParameterIdentifier built from the call's layout id and the argument's
 * old parameter name.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class LayoutCallArgumentIdentifierConversion : OneTimeConversionBase
    {

        public override string Name
        {
            get { return "LayoutCallArgumentIdentifierConversion"; }
        }


        public override void Convert(IProject project)
        {
            ((IStorageObject)project).GetAllStorageObjects<LayoutCall>().ForEach(layoutCall =>
            {
                layoutCall.Arguments.ForEach(argument =>
                {
                    // Every argument is overwritten, including any whose ParameterId was already
                    // set.
                    argument.ParameterId = new LayoutParameterIdentifier(layoutCall.LayoutId, argument.OldParameterName);
                });
            });
        }
    }
}
