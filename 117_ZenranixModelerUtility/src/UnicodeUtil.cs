namespace Zenranix.Modeler.Utility
{

	/// <summary>
	/// Contains unicode constants that might be useful in message and log strings.
	/// </summary>
	public static class UnicodeUtil
	{
		
		/// <summary>
		/// Unicode code point for greater-than sign
		/// </summary>
		public const char GREATER = '>';

		/// <summary>
		/// Unicode code point for almost-equal (but stretched) sign
		/// </summary>
		public const char ALMOST_EQUAL = '≈';

		/// <summary>
		/// URI style approximation sign '~' which can be used instead of ALMOST_EQUAL
		/// </summary>
		public const char TILDE = '~';

		/// <summary>
		/// Unicode code point for not equal sign
		/// </summary>
		public const char NOT_EQUAL = '≠';

		/// <summary>
		/// Unicode code point for less than sign
		/// </summary>
		public const char LESS_THAN = '<';

		/// <summary>
		/// Unicode code point for less than or equal sign
		/// </summary>
		public const char LESS_THAN_OR_EQUAL = '≤';

		/// <summary>
		/// Unicode code point for greater than or equal sign
		/// </summary>
		public const char GREATER_OR_EQUAL = '≥';
	}
}
