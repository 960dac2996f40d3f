/*
 * Stores one constant's value inside a configuration, referencing the constant by identifier, with
 * both fields undo-aware, and provides a form that shows the constant and edits its value. The
 * data type is not stored but resolved from the identifier on each read, falling back to
 * DataType.Unknown when it does not resolve. Check and the form's value control both rely on that
 * resolved type. The identifier is rejected when null, and usages link this value to its constant.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
	[ModelClass("Settings", "ConstantValue", SdkName = "Settings$ConstantValue")]
	public sealed class ConstantValue : DocumentObject<IConfiguration>, IHasUsages
	{
		public const string DEFAULT_VALUE = "";

		public DataType DataType
		{
			// Resolved relative to this object on every read, so renaming or removing the constant
			// changes the result without touching this object.
			get { return IdentifierUtil.Resolve<IConstant>(ConstantId, this)?.DataType ?? DataType.Unknown; }
		}

		public void Check(IProblems problems)
		{
			// Like DataType, an identifier that does not resolve gives DataType.Unknown.
			IConstant constant = IdentifierUtil.Resolve<IConstant>(ConstantId, this);
			Constant.CheckValue(this, problems, constant?.DataType ?? DataType.Unknown, Value);
		}

		readonly UndoAware<ConstantIdentifier> _constantId;
		readonly UndoAware<string> _value;

		public ConstantValue(IConfiguration container, [NotNull] ConstantIdentifier constantId, string value) : base(container)
		{
			// Null is rejected here and in the setter, so ConstantId and CollectUsages do not
			// receive a null identifier through this class.
			if (constantId == null) throw new ArgumentNullException(nameof(constantId));
			_constantId = new UndoAware<ConstantIdentifier>(this, constantId);
			_value = new UndoAware<string>(this, value);
		}

		/// <summary>
		/// When built from a container alone, the identifier is parsed from a fixed string and the
		/// value is DEFAULT_VALUE.
		/// </summary>
		[UsedImplicitly]
		ConstantValue(IConfiguration container) : this(container, ConstantIdentifier.FromString("Dummy.Constant"), DEFAULT_VALUE) { }

		[ModelProperty("ConstantId", RetentionType.Element, SdkName = "constant")]
		public ConstantIdentifier ConstantId
		{
			get { return _constantId.Value; }
			set
			{
				if (value == null) throw new ArgumentNullException(nameof(value));
				_constantId.Value = value;
			}
		}

		[ModelProperty("Value", RetentionType.Element, SdkName = "value")]
		public string Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// Records a usage of the referenced constant under the label "Constant".
			usages.AddUsage(this, ConstantId, "Constant");
		}

		public override string GetHelpPageName()
		{
			return "configuration";
		}
	}

	public class ConstantValueForm : DocumentObjectForm<ConstantValue>
	{
		private readonly string title;

		public ConstantValueForm(ConstantValue constantValue, string title) : this(constantValue)
		{
			this.title = title;
		}

		private ConstantValueForm(ConstantValue constantValue) : base(constantValue) { }

		public override string Title { get { return title; } }
		public override int Width { get { return 256; } }
		public override int ControlMargin { get { return 64; } }

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The constant and type boxes have getters only; only the value control below writes
			// back to Element.
			grp.AddTextBox("Constant").Get(() => Element.ConstantId.ToString());
			grp.AddTextBox("Type").Get(() => Element.DataType.ToString());
			// The value control is chosen by the DataType resolved when CollectControls runs.
			Constants.ConstantForm.AddValueControl(grp, "Value", Element.DataType, () => Element.Value, v => Element.Value = v);
		}
	}
}
