using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	[Service]
	public class PasswordGenerator : IPasswordGenerator
	{
		private const int MINIMUM_GENERATED_LENGTH = 10;
		private const string LOWERCASES = "abcdefghijklmnopqrstuvwxyz";
		private const string UPPERCASES = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		private const string DIGITS = "0123456789";
		private const string ALPHANUMERIC = LOWERCASES + UPPERCASES + DIGITS;
		private readonly IRandomByteGenerator randomByteGenerator;

		public PasswordGenerator([NotNull] IRandomByteGenerator randomByteGenerator)
		{
			if (randomByteGenerator == null) throw new ArgumentNullException("randomByteGenerator");
			this.randomByteGenerator = randomByteGenerator;
		}

		public string Generate(PasswordPolicySettings settings)
		{
			// Generated passwords have at least 10 characters, whatever the policy says. For
			// example, MinimumLength 6 gives 10 and MinimumLength 14 gives 14.
			int numChars = Math.Max(MINIMUM_GENERATED_LENGTH, settings.MinimumLength);
			// The four required characters come first. Because numChars is at least 10, the fill
			// count is at least 6 and never negative.
			List<char> passwordChars = GenerateRequiredCharacters(settings).ToList();
			passwordChars.AddRange(GenerateCharactersToFillUpPassword(settings, numChars - passwordChars.Count));
			// The shuffle moves the required characters away from their fixed slots at the front.
			ListUtil.Shuffle(passwordChars);
			return string.Concat(passwordChars);
		}

		private IEnumerable<char> GenerateRequiredCharacters(PasswordPolicySettings settings)
		{
			// When a rule is off, its slot still gets a random alphanumeric character, so there
			// are always four. A lowercase letter is always included.
			var symbol = PickRandomChar(settings.RequireSymbol ? PasswordPolicySettings.SYMBOLS : ALPHANUMERIC);
			var digit = PickRandomChar(settings.RequireDigit ? DIGITS : ALPHANUMERIC);
			var uppercase = PickRandomChar(settings.RequireMixedCase ? UPPERCASES : ALPHANUMERIC);
			var lowercase = PickRandomChar(LOWERCASES);
			return new[] {symbol, digit, uppercase, lowercase};
		}

		private IEnumerable<char> GenerateCharactersToFillUpPassword(PasswordPolicySettings settings, int numChars)
		{
			// Symbols join the fill characters only when the policy requires them.
			string usableChars = settings.RequireSymbol ? PasswordPolicySettings.SYMBOLS + ALPHANUMERIC : ALPHANUMERIC;
			return new char[numChars].Select(_ => PickRandomChar(usableChars));
		}

		private char PickRandomChar(string possibleCharacters)
		{
			return possibleCharacters[NextRandomInt(0, possibleCharacters.Length)];
		}

		public int NextRandomInt(int minValueInclusive, int maxValueExclusive)
		{
			// An empty or inverted range throws. Picking from an empty string ends up here with 0
			// and 0.
			if (maxValueExclusive <= minValueInclusive)
			{
				throw new ArgumentException("The maximum value must be bigger than the minimum value", "maxValueExclusive");
			}

			// Get 4 bytes of random data.
			byte[] randomBytes = new byte[4];

			// Convert the range to a long.
			long range = Convert.ToInt64(maxValueExclusive) - Convert.ToInt64(minValueInclusive);

			// Calculate the MAX acceptable range for our system
			long maxRangeExclusive = Convert.ToInt64(uint.MaxValue) + 1;

			// Calculate the valid range that we can use
			// NOTE: the valid range will always be smaller or equal to the MAX acceptable range
			long validRangeExclusive = maxRangeExclusive - (maxRangeExclusive % range);

			// If our value is outside the valid range then get a new value.
			// This ensures even distribution across the range.
			uint randomValue;
			// This is rejection sampling. For range 26, 2^32 % 26 = 22, so validRangeExclusive =
			// 4294967274. Higher draws are retried so that every remainder is equally likely.
			do
			{
				randomByteGenerator.GetBytes(randomBytes);
				randomValue = BitConverter.ToUInt32(randomBytes, 0);
			} while (randomValue >= validRangeExclusive);

			// The result lies in [minValueInclusive, maxValueExclusive).
			return Convert.ToInt32(randomValue % range + minValueInclusive);
		}
	}
}
