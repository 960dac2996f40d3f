/*
 * Builds the property grid for a rule on top of the shared microflow grid spec, adding one Yes/No
 * security control bound to the rule's entity-access flag, which defaults to No.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows
{
	internal class RuleGridSpec : MicroflowBaseGridSpec<Rule>
	{
		public RuleGridSpec(Rule document)
			: base(document)
		{
		}

		protected override void AddSecurityControls(GroupBoxSpec securityGrp)
		{
			securityGrp.AddRadioButtonsBool("Apply entity access", "Yes", "No", false, null, 0).Get(() => document.ApplyEntityAccessInternal).Set(v => document.ApplyEntityAccessInternal = v).DefaultValue(false);
		}
	}
}
