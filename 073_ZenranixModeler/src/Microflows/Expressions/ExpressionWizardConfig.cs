/*
 * Holds the options that shape an expression wizard: the data type the built expression must have,
 * whether list-typed variables, constants and tokens, or any enumeration are accepted, and an
 * earlier expression. Instances compare by value over all five properties, so two configs built
 * separately with the same settings are equal and hash alike.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class ExpressionWizardConfig
    {
        public ExpressionWizardConfig(DataType expectedType)
        {
            ExpectedType = expectedType;
            // Constants and tokens start allowed; the other flags start false and OldExpression
            // starts null.
            AllowConstantsAndTokens = true;
        }

        public DataType ExpectedType { get; private set; }
        public bool AllowListType { get; set; }
        public bool AllowConstantsAndTokens { get; set; }
        public bool AllowAnyEnum { get; set; }
        public MicroflowExpression OldExpression { get; set; }

        private bool Equals(ExpressionWizardConfig other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // All five settings must match; the static Equals on OldExpression treats two nulls as
            // equal and one null as unequal.
            return other.ExpectedType.Equals(ExpectedType) && other.AllowConstantsAndTokens.Equals(AllowConstantsAndTokens) && other.AllowAnyEnum.Equals(AllowAnyEnum) && Equals(other.OldExpression, OldExpression) && other.AllowListType.Equals(AllowListType);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // An exact type test, not "is", so an instance of a derived type never equals a plain
            // config and equality stays symmetric.
            if (obj.GetType() != typeof(ExpressionWizardConfig)) {
                return false;
            }
            return Equals((ExpressionWizardConfig)obj);
        }

        public override int GetHashCode() {
            // Unchecked lets the multiplications wrap on overflow instead of throwing.
            unchecked 
            {
                // Mixes the same five values Equals compares, so equal configs hash alike;
                // multiplying by 397 before each XOR makes the order of the fields count.
                int result = ExpectedType.GetHashCode();
                result = (result * 397) ^ AllowListType.GetHashCode();
                result = (result * 397) ^ AllowConstantsAndTokens.GetHashCode();
                result = (result * 397) ^ AllowAnyEnum.GetHashCode();
                result = (result * 397) ^ (OldExpression != null ? OldExpression.GetHashCode() : 0);
                return result;
            }
        }

        public static bool operator ==(ExpressionWizardConfig left, ExpressionWizardConfig right) {
            // The static object.Equals handles null on either side before calling the override.
            return Equals(left, right);
        }

        public static bool operator !=(ExpressionWizardConfig left, ExpressionWizardConfig right) {
            return !Equals(left, right);
        }

    }
}
