/*
 * Rejects an on-click call on an image viewer when a parameter of the call takes its value from
 * that viewer and the viewer's entity path has steps. Otherwise it succeeds.
 */
using System;
using System.Linq;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

internal static class DynamicImageViewerExtensions
{
    public static Result CheckOverAssociationParameter(this DynamicImageViewer sourceWidget, IPageDocumentCall pageDocumentCall)
    {
        // The path test does not depend on the parameter, so this is true only for a non-null path
        // with steps and at least one parameter whose variable this widget provides.
        bool overAssignAssociationParameter = ParameterResolutionUtil.ParametersWithVariable(pageDocumentCall)
                .Select(param => param.Item2)
                .Where(item => item.VariableProvider.Equals(sourceWidget)
                               && sourceWidget.EntityPath != null
                               && sourceWidget.EntityPath.HasSteps)
                .Any();
        if (!overAssignAssociationParameter)
        {
            return Result.Success();
        }
        
        return Result.Failure(
            "Using an entity path with steps as an argument of the 'On click' action is not supported");
    }
}
