/*
 * Abstract base for the range of a retrieve, which lets the user switch between returning all
 * objects, the first object or a custom range through radio buttons. The switch does not change
 * the current range object. GetRangeType reads the kind from the object behind the pointer and, on
 * a change, writes a freshly built range for the same container back through that pointer.
 * Subclasses supply list-ness, checks and variable handling.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "Range", SdkName = "Microflows$Range")]
	public abstract class Range : DocumentObject<IRangeContainer>
	{
		protected const string LIMIT_TEXT = "Amount";
		protected const string OFFSET_TEXT = "Offset";

		protected Range(IRangeContainer container) : base(container)
		{
		}

		public abstract bool IsList { get; }

		public abstract void Check(IProblems problems);

		public virtual void CollectRangeControls(IGroup grp, Pointer<Range> rangePtr, bool editable)
		{
			Pointer<RangeTypeEnum> rangeType = GetRangeType(rangePtr);
			grp.AddRadioButtonsEnum<RangeTypeEnum>("Range", false, null, 0)
				.Get(rangeType.Get)
				.Set(rangeType.Set)
				.Editable(editable);
		}

		/// <summary>
		/// Any range that is not a CustomRange is cast to ConstantRange; SingleObject true maps to
		/// First and false maps to All. Choosing Custom stores a new, empty CustomRange, so the
		/// previous range's settings are dropped.
		/// </summary>
		private Pointer<RangeTypeEnum> GetRangeType(Pointer<Range> rangePtr)
		{
			return PointerUtil.New(
				() => rangePtr.Get() is CustomRange
					? RangeTypeEnum.Custom
					: ((ConstantRange)rangePtr.Get()).SingleObject ? RangeTypeEnum.First : RangeTypeEnum.All,
				rangeType =>
				{
				    switch (rangeType)
				    {
				        case RangeTypeEnum.All:
				            rangePtr.Set(new ConstantRange(Container) { SingleObject = false });
				            break;
				        case RangeTypeEnum.First:
				            rangePtr.Set(new ConstantRange(Container) { SingleObject = true });
				            break;
				        case RangeTypeEnum.Custom:
				            rangePtr.Set(new CustomRange(Container));
				            break;
				        default:
				            throw new ArgumentOutOfRangeException("rangeType");
				    }
				}
				);
		}

		public abstract IEnumerable<string> GetUsedVariables();

		public abstract void RenameVariable(string oldName, string newName);

		public override string GetHelpPageName()
		{
			return "retrieve";
		}
	}
}
