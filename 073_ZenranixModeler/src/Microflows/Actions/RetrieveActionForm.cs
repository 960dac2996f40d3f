/*
 * Builds the edit form for a retrieve action: a Retrieve group with a source choice between
 * association and database, the chosen source's own controls, and the output variable part. The
 * constructor fixes two source instances for the form's lifetime and reuses the element's current
 * source where its type matches. Switching sources back and forth therefore brings back earlier
 * edits made in that session. On OK, the output variable part gets BeforeCommit before the base
 * commit runs.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class RetrieveActionForm : MicroflowActionForm<RetrieveAction>
	{
		private const int CONTROL_MARGIN = 90;

		private readonly AssociationRetrieveSource associationRetrieve;
		private readonly DatabaseRetrieveSource databaseRetrieve;
	    private readonly VariableSourceFormPart variableSourceFormPart;

	    public RetrieveActionForm(RetrieveAction retrieveAction) : base(retrieveAction)
	    {
	        variableSourceFormPart = VariableSourceFormPart.New(
                Element,
                () => true,
                () => VariableDataTypeForLabel,
                DefaultVariableName);
			// The `as` cast yields null when the current source is the other kind, so a fresh
			// source of this kind is made for the radio list.
			associationRetrieve = Element.RetrieveSource as AssociationRetrieveSource ?? new AssociationRetrieveSource(Element);
			databaseRetrieve = Element.RetrieveSource as DatabaseRetrieveSource ?? new DatabaseRetrieveSource(Element);
	    }

		public override int ControlMargin
		{
			get { return CONTROL_MARGIN; }
		}

		protected override void CollectActionControls(IGroup form)
		{
			var retrieveGrp = form.AddGroupBox("Retrieve");
			retrieveGrp.AddRadioButtons("Source",
				ListUtil.New<RetrieveSource>(associationRetrieve, databaseRetrieve),
				s => Description.Type(s), false)
				.Get(() => Element.RetrieveSource)
				.Set(v => { Element.RetrieveSource = v; });
			// The source that is current when the form is built receives both the whole form and
			// the Retrieve group to add its controls.
			Element.RetrieveSource.CollectControls(form, retrieveGrp);
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
            variableSourceFormPart.CollectControls(outputGroup);
			base.CollectOutputControls(outputGroup);
		}

		public override int Width
		{
			get { return 700; }
		}

	    /// <summary>
	    /// Unknown is mapped to AnyObject, so labels and the default variable name never work from
	    /// an unknown type.
	    /// </summary>
	    public DataType VariableDataTypeForLabel
	    {
	        get
	        {
	            DataType retrieveActionDataType = Element.VariableDataTypeForLabel;
	            if (retrieveActionDataType == DataType.Unknown)
	                return DataType.AnyObject;
	            return retrieveActionDataType;
	        }
	    }

	    public override bool OnOKPressed()
	    {
            variableSourceFormPart.BeforeCommit();
	        return base.OnOKPressed();
	    }

	    /// <summary>
	    /// A list type suggests ListName and an object type suggests ObjectName. Any other type
	    /// falls back to the action's default output name.
	    /// </summary>
	    private string DefaultVariableName()
	    {
	        if (VariableDataTypeForLabel.IsAnyList)
	            return "ListName";
	        if (VariableDataTypeForLabel.IsAnyObject)
	            return "ObjectName";
	        return RetrieveAction.DEFAULT_OUTPUT_VARIABLE_NAME;
	    }
	}
}
