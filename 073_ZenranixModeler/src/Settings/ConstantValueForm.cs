using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Settings
{
	/// <summary>
	/// The form of one constant's value in one configuration, which EditConfigurationForm opens
	/// (the older form in ConstantValue.2.cs, out with that file, edited a string value). A shared
	/// value is edited here like a constant's default value; a private value lives in the secret
	/// store and is only named.
	/// </summary>
	public class ConstantValueForm : DocumentObjectForm<ConstantValue>
	{
		private readonly string title;

		public ConstantValueForm(ConstantValue constantValue, string title) : base(constantValue)
		{
			this.title = title;
		}

		public override string Title => title;
		public override int Width => 256;
		public override int ControlMargin => 64;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddTextBox("Constant").Get(() => Element.ConstantId.ToString());
			grp.AddTextBox("Type").Get(() => Element.DataType.ToString());
			if (Element.Value is SharedValue sharedValue)
				Constants.ConstantForm.AddValueControl(grp, "Value", Element.DataType, () => sharedValue.Value, v => sharedValue.Value = v);
			else
				grp.AddLabel("The value is private: it is kept in the secret store of this machine.");
		}
	}
}
