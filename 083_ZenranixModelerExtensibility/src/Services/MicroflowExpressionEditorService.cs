using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Emd = Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Edits a microflow expression of an extension in the IDE's expression editor, in the context
    /// of a microflow of the app model, which the IDE does not give extensions yet.
    /// </summary>
    [Service]
    public class MicroflowExpressionEditorService : IMicroflowExpressionEditorService
    {
        public EditMicroflowExpressionResult ShowExpressionEditor(string title, Emd.IMicroflowExpression expression, IMicroflowExpressionContext expressionContext) =>
            throw ExtensionServices.NoAppModel();
    }
}
