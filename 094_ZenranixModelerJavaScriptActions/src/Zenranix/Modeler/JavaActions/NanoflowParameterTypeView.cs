/*
 * Supplies the editor views for nanoflow parameters. The type view adds nothing beyond the
 * default. The value view shows a nanoflow selector bound to the value's NanoflowId.
 */
using System;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.JavaActions
{
	internal class NanoflowParameterTypeView : DefaultParameterTypeView<NanoflowJavaScriptActionParameterType>
	{
		public NanoflowParameterTypeView(NanoflowJavaScriptActionParameterType parameterType) : base(parameterType)
		{
		}
	}

    internal class NanoflowParameterValueView : DefaultParameterValueView<NanoflowJavaScriptActionParameterType, NanoflowParameterValue>
    {
        public NanoflowParameterValueView(NanoflowJavaScriptActionParameterType parameterType, NanoflowParameterValue parameterValue) : base(parameterType, parameterValue)
        {
        }

        public override void CollectControls(IGroup grp, IMicroflowAction action)
        {
            // The selector is labelled with DefaultParameterName and reads and writes NanoflowId
            // through the Get/Set chain. When browsing, it calls SelectNanoflow with the current
            // action as context.
            grp.AddIdentifierSelector<NanoflowIdentifier, Nanoflow>(action, DefaultParameterName, nanoflow => SelectNanoflow(action, nanoflow))
                .Get(() => ParameterValue.NanoflowId)
                .Set(v => ParameterValue.NanoflowId = v);
        }

        private static SelectorResult<Nanoflow> SelectNanoflow(IDocumentObject baseDocument, Nanoflow current)
        {
            // The action serves as the base document. The choice is narrowed by an empty
            // NameAndType array and DataType.Void.
            return CommonSelectors.SelectNanoflow(baseDocument, current, new NameAndType[0], DataType.Void);
        }
    }
}
