/*
 * Offers a "Type" combo box for a code-action parameter. Each definition is turned into a type
 * view, and the view holding the current parameter type starts selected. Choosing an entry only
 * changes the current view. The chosen view's parameter type is written to the pointer in
 * OnOKPressed, and only after that view accepts OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    internal class ParameterTypeFormPart
    {
        private readonly IList<IParameterTypeView> selectableTypeViews;
        private readonly IList<IParameterTypeView> legacyTypeViews;
        private readonly ICodeActionParameter parameter;
        private readonly Pointer<ParameterType> typePointer;
        private IParameterTypeView currentTypeView;

        public ParameterTypeFormPart(ICodeActionParameter parameter, Pointer<ParameterType> typePointer, IList<IParameterTypeDefinition> selectableTypes)
        {
            this.parameter = parameter;
            this.typePointer = typePointer;

            var parameterType = typePointer.Get();

            // Non-public definitions are kept only when they match the current type. The matching
            // definition reuses the existing parameter type, and every other definition creates a
            // fresh one for this parameter.
            this.selectableTypeViews = selectableTypes.Where(x => x.IsPublic || x.IsFor(parameterType))
                                                      .Select(t => t.CreateTypeView(t.IsFor(parameterType) ? parameterType : t.CreateParameterType(parameter)))
                                                      .ToList();
            this.legacyTypeViews = selectableTypeViews.Where(t => MxTypeUtil.IsLegacy(t.ParameterType.GetMxType())).ToList();

            // The lookup uses reference equality with the original parameter type, and First
            // throws if no view holds it.
            currentTypeView = selectableTypeViews.First(tv => tv.ParameterType == parameterType);
        }

        public void CollectControls(IGroup form)
        {
            form.AddComboBox("Type", GetValidTypes(), t => t.Caption)
                .Get(() => currentTypeView)
                .Set(v => currentTypeView = v);

            currentTypeView.CollectControls(form, parameter.Container);
        }

        private IEnumerable<IParameterTypeView> GetValidTypes()
        {
            // Legacy views are hidden unless one is currently selected, so an existing legacy type
            // stays visible but cannot be newly chosen.
            return selectableTypeViews
                .Except(legacyTypeViews.Where(tv => tv != currentTypeView))
                .ToList();
        }

        public bool OnOKPressed()
        {
            // If the view rejects OK, the pointer keeps its old type and the form stays open.
            if (!currentTypeView.OnOKPressed())
                return false;

            typePointer.Set(currentTypeView.ParameterType);
            return true;
        }
    }
}
