/*
 * List operation backed by an owned custom range with offset and limit both enabled; its result
 * keeps the input list type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ListRange", SdkName = "Microflows$ListRange")]
    public sealed class Range : ListOperation, IRangeContainer
    {
        private readonly UndoAware<CustomRange> _customRange;

        public override DataType ResultDataType
        {
            get
            {
                DataType listType = GetListType();
                if (!listType.IsList)
                    return DataType.Unknown;

                // A list input passes through unchanged; anything else gives Unknown.
                return listType;
            }
        }

        public override void Check(IProblems problems)
        {
            // base.Check is not called, so only the custom range is validated here.
            CustomRange.Check(problems);
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            // The list variable comes first, then the variables the custom range uses.
            foreach (var usedVar in base.GetUsedVariables())
                yield return usedVar;

            foreach (var usedVar in CustomRange.GetUsedVariables())
                yield return usedVar;
        }

        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            // Expression contexts come from the containing action, with the caller's expected
            // types.
            return Container.CreateExpressionContext(expectedTypes);
        }

        /// <summary>
        /// Offset and limit are both always enabled.
        /// </summary>
        public bool UseOffset
        {
            get { return true; }
        }
        public bool UseLimit
        {
            get { return true; }
        }

        public Range(ListOperationAction container) : base(container)
        {
            // Each instance starts with its own range owned by this operation, so CustomRange is
            // never null.
            _customRange = new UndoAware<CustomRange>(this, new CustomRange(this));
        }

        [ModelProperty("CustomRange", RetentionType.Containment, SdkName = "customRange")]
        public CustomRange CustomRange
        {
            get { return _customRange.Value; }
            set
            {
                // A range is mandatory: null is rejected before the stored value changes, and the
                // new range is then re-parented to this operation.
                if (value == null)
                    throw new ArgumentNullException("value");
                _customRange.Value = value;
                value.Container = this;
            }
        }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
