/*
 * Builds the modal properties form for a constant, with groups for its name, documentation, export
 * level, data type and default value. Changing the data type converts the stored default value to
 * the new kind and replaces the value form part so it matches that type. The edited name is held
 * apart from the element, and the rename is applied only when the form commits.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.DataTypes;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Globalization;
using System.Security;

namespace Zenranix.Modeler.Core.View.Constants
{
    internal class ConstantForm : DocumentWithExportLevelForm<IConstant>
    {
        private readonly DataTypeFormPart dataTypeFormPart;
        private ConstantValueFormPart constantValueFormPart;
        /// <summary>
        /// Holds the edited name instead of writing it to the element, so the rename runs once, in
        /// BeforeCommit.
        /// </summary>
        private string newName;

        public ConstantForm(IConstant constant) : base(constant)
        {
            newName = constant.Name;
            
            // The allowed kinds are supplied as a lambda, so the form part reads
            // Constant.GetAllowedTypes when it needs them.
            dataTypeFormPart = new DataTypeFormPart(Element, Element.DataType, 
                () => Constant.GetAllowedTypes().Select(dt => dt.Kind));
            dataTypeFormPart.DataTypeChanged += OnDataTypeChanged;
            // Built for the element's current type; OnDataTypeChanged replaces it, and any later
            // CollectControls call uses the new one.
            constantValueFormPart = new ConstantValueFormPart("Default value", Element.DataType);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var commonGroup = grp.AddGroupBox("Common");
            commonGroup.AddTextBox("Name").Get(() => newName).Set(v => newName = v);
            CollectExportLevelControls(commonGroup);
            commonGroup.AddMultilineTextBox("Documentation", 5).Get(() => Element.Documentation).Set(v => Element.Documentation = v);

            dataTypeFormPart.CollectControls(grp.AddGroupBox("Type"));
            
            var valueGroup = grp.AddGroupBox("Value");
            constantValueFormPart.CollectControls(valueGroup,
                () => Element.DefaultValue,
                v => Element.DefaultValue = v);
            valueGroup.AddLabel("You can override this value for local runs in the App Settings dialog.");
            valueGroup.AddRadioButtonsBool("Exposed to client").Get(() => Element.ExposedToClient)
                .Set(v => Element.ExposedToClient = v).DefaultValue(false);
            // The warning is added only if the flag is already set when the controls are
            // collected.
            if (Element.ExposedToClient)
            {
                valueGroup.AddLabel("This constant's value will be sent to the client in plain text to be accessible from pages and nanoflows. Do not enable this setting for constants containing sensitive data, such as passwords.").IndentControlMargin();
            }

            grp.SetChildrenEditable(Editable);
        }

        private void OnDataTypeChanged()
        {
            Element.DataType = dataTypeFormPart.GetDataType();
            // The old default value is converted to the new kind before the value editor is
            // rebuilt for it.
            Element.DefaultValue = UpdateValue(Element.DataType, Element.DefaultValue);
            constantValueFormPart = new ConstantValueFormPart("Default value", Element.DataType);
        }

        private static string UpdateValue(DataType dataType, string value)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    // "True" and "False" match the strings that ConstantValueFormPart writes and
                    // compares for Boolean values.
                    return Constant.ValidateBoolean(value).Value ? "True" : "False";
                case DataTypeKind.DateTime:
                    var result = Constant.ValidateDateTime(value);
                    // A value that fails to parse as a date falls back to the current time,
                    // written in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) that the DateTime
                    // editor also produces.
                    DateTime val = (result.Successful ? result.Value : DateTime.Now);
                    return val.ToString("s");
                case DataTypeKind.Integer:
                    return Constant.ValidateLong(value).Value.ToString();
                case DataTypeKind.Float:
                    // The invariant culture always uses a dot as the decimal separator, which
                    // matches the format the validation message asks for.
                    return Constant.ValidateDouble(value).Value.ToString(CultureInfo.InvariantCulture);
                case DataTypeKind.Decimal:
                    return Constant.ValidateDecimal(value).Value.ToString(CultureInfo.InvariantCulture);
            }
            // Any other kind, such as String, keeps its value unchanged.
            return value;
        }

        public override bool BeforeCommit()
        {
            if (!base.BeforeCommit())
            {
                return false;
            }

            // The rename runs only after the base checks pass, and its result decides whether the
            // commit goes ahead.
            return Element.ObsoleteRename(ActionMode.Default, newName);
        }
    }
}
