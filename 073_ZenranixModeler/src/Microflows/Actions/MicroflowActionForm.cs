/*
 * Base for an action's property form. It titles the form after the action type in title case,
 * links the action's help page, and lays out controls in a fixed order: the Input group, action
 * controls, specific controls, then the Output group.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Microflows.Actions;

public abstract class MicroflowActionForm<TAction> : DefaultFormSpec
	where TAction : IMicroflowAction
{
	public TAction Element { get; }

	protected MicroflowActionForm(TAction element)
	{
		Element = element;
	}

	protected abstract void CollectActionControls(IGroup form);

	public override string Title => Description.Type(Element, false).TitleCase();

	public override string HelpPageName => Element.GetHelpPageName();

	public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
	{
		// The Input and Output group boxes are added even when their overridable hooks add
		// nothing, because the hooks only fill groups created here.
		CollectInputControls(form.AddGroupBox("Input"));
		CollectActionControls(form);
		CollectSpecificControls(form);
		CollectOutputControls(form.AddGroupBox("Output"));
	}

	protected virtual void CollectSpecificControls(IGroup form)
	{
	}

	protected virtual void CollectOutputControls(IGroup outputGroup)
	{
	}

	protected virtual void CollectInputControls(IGroup inputGroup)
	{
	}
}
