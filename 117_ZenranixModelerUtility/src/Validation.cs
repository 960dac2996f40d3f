/*
 * Pairs a severity with a localizable message and offers factories for the common cases. Two
 * validations are equal when their type and the string form of their message match.
 */
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility
{
	[DebuggerDisplay("{Type}: {Message}")]
	public class Validation
	{
		[UsedImplicitly]
		public Validation(ValidationType type, LocalizableString message)
		{
			Type = type;
			Message = message;
		}

		public ValidationType Type { get; }
		public LocalizableString Message { get; }

		public static Validation FromString(ValidationType type, LocalizableString message)
		{
			return new Validation(type, message);
		}

		/// <summary>
		/// A validation with a message that is shown as it is given, not translated.
		/// </summary>
		public static Validation LegacyFromString(ValidationType type, string message)
		{
			return new Validation(type, new LocalizableString(message, message));
		}

		/// <summary>
		/// A blocking error with a message that is shown as it is given, not translated.
		/// </summary>
		public static Validation LegacyBlockingError(string message)
		{
			return LegacyFromString(ValidationType.BlockingError, message);
		}

		public static Validation FromResult(ValidationType validationType, Result result)
		{
			return new Validation(validationType, result.ErrorMessage);
		}

		#region Equals

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			var other = (Validation) obj;
			// Messages are compared through their string conversion, so two LocalizableString
			// instances with the same text count as equal.
			return string.Equals((string) this.Message, (string) other.Message) && this.Type == other.Type;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying by the prime 397 before the XOR spreads the message hash, so the
				// type alone rarely collides.
				return (this.Message.GetHashCode()*397) ^ (int) this.Type;
			}
		}

		#endregion

		public static Validation Warning(LocalizableString message)
		{
			return new Validation(ValidationType.Warning, message);
		}

		public static Validation BlockingError(LocalizableString message)
		{
			return new Validation(ValidationType.BlockingError, message);
		}

		public static Validation BlockingError(bool condition, LocalizableString errorIfFalse)
		{
			// Returns null rather than a validation when the condition holds, so callers must skip
			// null results. For example, BlockingError(count > 0, msg) with count 0 yields a
			// blocking error.
			if (!condition)
			{
				return new Validation(ValidationType.BlockingError, errorIfFalse);
			}
			return null;
		}
	}
}
