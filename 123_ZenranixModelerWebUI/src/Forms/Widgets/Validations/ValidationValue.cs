/*
 * Holds a fixed set of named validation rules, each a caption paired with a microflow expression
 * over $value. Six shared static instances are built once, and callers pick from them by data type
 * or take the whole set.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Validations
{
	public partial class ValidationValue
	{
		private static readonly ValidationValue requiredValue = new ValidationValue("Required", "$value != empty");
		private static readonly ValidationValue requiredLength = new ValidationValue("Required", "length(toString($value)) > 0");
		private static readonly ValidationValue email = new ValidationValue("E-mail", "isMatch($value, '" + CommonRegex.Email + "')");
		private static readonly ValidationValue positiveNumber = new ValidationValue("Positive number", "$value != empty and $value > 0");
        private static readonly ValidationValue futureDate = new ValidationValue("Date in the future", "$value != empty and $value > [%CurrentDateTime%]");
        private static readonly ValidationValue pastDate = new ValidationValue("Date in the past", "$value != empty and $value < [%CurrentDateTime%]");
		/// <summary>
		/// Order here is the order GetAllPredefinedValidations returns; two entries share the
		/// caption "Required", so captions do not identify a rule uniquely.
		/// </summary>
		private static readonly IEnumerable<ValidationValue> allPredefinedValidations = [requiredLength, requiredValue, email, positiveNumber, futureDate, pastDate];

		/// <summary>
		/// A null expression string gives a null Expression; any other string is parsed once
		/// through MicroflowExpression.FromString when the static fields are first initialized.
		/// </summary>
		private ValidationValue(string caption, string expression) : this(caption, expression == null ? null : MicroflowExpression.FromString(expression))
		{
		}

		private ValidationValue(string caption, MicroflowExpression expression)
		{
			Caption = caption;
			Expression = expression;
		}

		public string Caption
		{
			get;
		}
		public MicroflowExpression Expression
		{
			get;
			set;
		}

		/// <summary>
		/// An iterator, so nothing runs until enumeration; every call yields the same shared
		/// instances rather than new ones.
		/// </summary>
		public static IEnumerable<ValidationValue> GetPredefinedValidations(DataTypeKind dataTypeKind)
		{
            switch (dataTypeKind)
            {
                case DataTypeKind.String:
                    yield return requiredLength;
                    yield return email;
                    break;
                // Decimal and Integer share one branch, yielding the length check and then the
                // positive-number check.
                case DataTypeKind.Decimal:
                case DataTypeKind.Integer:
                    yield return requiredLength;
                    yield return positiveNumber;
                    break;
                // DateTime yields three rules, in order: non-empty, after now, and before now.
                case DataTypeKind.DateTime:
                    yield return requiredValue;
                    yield return futureDate;
                    yield return pastDate;
                    break;
                // Any other kind of data yields only the non-empty check.
                default:
                    yield return requiredValue;
                    break;
            }
		}

		public static IEnumerable<ValidationValue> GetAllPredefinedValidations()
		{
			return allPredefinedValidations;
		}
	}
}
