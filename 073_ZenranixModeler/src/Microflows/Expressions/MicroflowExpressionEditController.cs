/*
 * Binds a microflow expression property to an editor: it creates a MicroflowExpressionControl,
 * copies the property value into it and writes the parsed text back after each edit. Height sets
 * the editor height before creation and returns the controller for chaining. Equality covers the
 * base state, the context, the wizard config and the height.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows.Expressions
{

    public class MicroflowExpressionEditController : NormalEditController<MicroflowExpression> {

        private MicroflowExpressionControl control;
        private readonly IMicroflowExpressionContext microflowExpressionContext;
        private readonly ExpressionWizardConfig expressionWizardConfig;
        /// <summary>
        /// Logical height, scaled for DPI when the control is created; 192 matches the control's
        /// designed size.
        /// </summary>
        private int height;

        public MicroflowExpressionEditController(
                bool showLabel, 
                IMicroflowExpressionContext microflowExpressionContext,
                ExpressionWizardConfig expressionWizardConfig) : base(showLabel) {

            this.microflowExpressionContext = microflowExpressionContext;
            this.expressionWizardConfig = expressionWizardConfig;
            this.height = 192;
        }

        /// <summary>
        /// Returns the same controller for chaining; it only affects controls created afterwards.
        /// </summary>
        public MicroflowExpressionEditController Height(int heightValue) {
            this.height = heightValue;
            return this;
        }

        protected override Control CreateEditControl() {
            control = new MicroflowExpressionControl(microflowExpressionContext, expressionWizardConfig);
            // Every text change flows into TextChanged and from there into the property.
            control.TextChangedEvent += TextChanged;
            control.Height = DpiUtil.DpiAware(height);
            return control;
        }

        /// <summary>
        /// Needs CreateEditControl to have run first, since control is set there.
        /// </summary>
        protected override void UpdateEditControl() {
            var value = Property.GetValue();

            if (value != null)
            {
                // String forms are compared so the text is rewritten only when the property holds
                // a different expression.
                if (!value.ToString().Equals(control.Expression?.ToString())) {
                    control.Expression = value;
                }
            }
            else
            {
                // A null property value clears the editor text.
                control.Expression = null;
            }
        }

        public void TextChanged(string text) {
			// Every edit is stored as FromString's result of the current text, including text that
			// does not yet form a valid expression.
			Property.SetValue(MicroflowExpression.FromString(text));
        }

        public MicroflowExpression Expression { get { return control.Expression; } } 

        public bool Equals(MicroflowExpressionEditController other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // The config compares by value, so two controllers with equal settings and height
            // count as equal.
            return base.Equals(other) && Equals(other.microflowExpressionContext, this.microflowExpressionContext) && Equals(other.expressionWizardConfig, this.expressionWizardConfig) && other.height == height;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // The as-cast yields null for any other type, and the typed Equals then returns false.
            return Equals(obj as MicroflowExpressionEditController);
        }

        public override int GetHashCode() {
            unchecked {
                // Mixes the same four parts the typed Equals compares, so equal controllers hash
                // alike.
                int result = base.GetHashCode();
                result = (result * 397) ^ (this.microflowExpressionContext != null ? this.microflowExpressionContext.GetHashCode() : 0);
                result = (result * 397) ^ (this.expressionWizardConfig != null ? this.expressionWizardConfig.GetHashCode() : 0);
                result = (result * 397) ^ this.height;
                return result;
            }
        }

        public static bool operator ==(MicroflowExpressionEditController left, MicroflowExpressionEditController right) {
            return Equals(left, right);
        }

        public static bool operator !=(MicroflowExpressionEditController left, MicroflowExpressionEditController right) {
            return !Equals(left, right);
        }
    }

}
