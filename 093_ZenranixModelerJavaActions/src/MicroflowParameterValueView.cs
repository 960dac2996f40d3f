/*
 * Edits a microflow parameter value with an identifier selector that reads and writes the value's
 * MicroflowId. The action is used as the base document for the selection.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    internal class MicroflowParameterValueView : DefaultParameterValueView<MicroflowJavaActionParameterType, MicroflowParameterValue>
    {
        public MicroflowParameterValueView(MicroflowJavaActionParameterType parameterType, MicroflowParameterValue parameterValue) : base(parameterType, parameterValue)
        {
        }

        public override void CollectControls(IGroup grp, IMicroflowAction action)
        {
            GroupBaseUtil.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(grp, action, DefaultParameterName, microflow => SelectMicroflow(action, microflow))
                .Get(() => ParameterValue.MicroflowId)
                .Set(v => ParameterValue.MicroflowId = v);
        }

        /// <summary>
        /// Asks the common selector for microflows from all module categories, passing an empty
        /// parameter list and a Void data type, with the current microflow as the existing choice.
        /// </summary>
        private static SelectorResult<IMicroflow> SelectMicroflow(IDocumentObject baseDocument, IMicroflow current)
        {
            return CommonSelectors.SelectMicroflow(baseDocument, current, new List<NameAndType>(), DataType.Void, ModuleCategory.All);
        }
    }
}
