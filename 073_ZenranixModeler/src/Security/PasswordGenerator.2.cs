/*
 * Generates a random password that meets a PasswordPolicySettings. Four required characters are
 * drawn first, filler characters from the allowed alphabet complete the length, and the list is
 * shuffled so the required characters do not sit at fixed positions. All randomness comes from the
 * injected byte generator through NextRandomInt, which uses rejection sampling so that every index
 * is equally likely.
 */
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
            this.randomByteGenerator = randomByteGenerator ?? throw new ArgumentNullException(nameof(randomByteGenerator));
        }

        public string Generate(PasswordPolicySettings settings)
        {
            // Passwords are at least 10 characters long. A MinimumLength of 8 gives 10, and 16
            // gives 16.
            var passwordLength = Math.Max(MINIMUM_GENERATED_LENGTH, settings.MinimumLength);
            var characters = GenerateRequiredCharacters(settings).ToList();
            // Only four characters are required and the length is at least 10, so the fill count
            // is never negative. For a length of 10, six filler characters are added.
            characters.AddRange(GenerateCharactersToFillUpPassword(settings, passwordLength - characters.Count));
            characters.Shuffle();
            return new string(characters.ToArray());
        }

        private IEnumerable<char> GenerateRequiredCharacters(PasswordPolicySettings settings)
        {
            // A requirement that is off turns its slot into a plain alphanumeric character, so
            // there are always four characters. The last slot always gives a lowercase letter.
            var symbol = PickRandomChar(settings.RequireSymbol ? PasswordPolicySettings.SYMBOLS : ALPHANUMERIC);
            var digit = PickRandomChar(settings.RequireDigit ? DIGITS : ALPHANUMERIC);
            var upper = PickRandomChar(settings.RequireMixedCase ? UPPERCASES : ALPHANUMERIC);
            var lower = PickRandomChar(LOWERCASES);
            return new[] { symbol, digit, upper, lower };
        }

        private IEnumerable<char> GenerateCharactersToFillUpPassword(PasswordPolicySettings settings, int numChars)
        {
            // Symbols appear in the filler only when the policy requires them.
            var usableChars = settings.RequireSymbol ? PasswordPolicySettings.SYMBOLS + ALPHANUMERIC : ALPHANUMERIC;
            // Select is lazy, so one random character is drawn per element when AddRange
            // enumerates the result.
            return new char[numChars].Select(_ => PickRandomChar(usableChars));
        }

        private char PickRandomChar(string possibleCharacters)
        {
            return possibleCharacters[NextRandomInt(0, possibleCharacters.Length)];
        }

        public int NextRandomInt(int minValueInclusive, int maxValueExclusive)
        {
            // An empty range such as (5, 5) has no value to return, so it throws instead.
            if (maxValueExclusive <= minValueInclusive)
            {
                throw new ArgumentException("The maximum value must be bigger than the minimum value", nameof(maxValueExclusive));
            }

            var bytes = new byte[4];
            // Do all the computation in Int64's, because converting the large UInt32's to Int32's may make the them negative, and thus break our range arithmetics.
            long range = Convert.ToInt64(maxValueExclusive) - Convert.ToInt64(minValueInclusive);
            // Here max is 2^32, the number of possible uint values.
            long max = Convert.ToInt64(UInt32.MaxValue) + 1L;
            long remainder = max % range;

            uint randomUInt;
            do
            {
                randomByteGenerator.GetBytes(bytes);
                randomUInt = BitConverter.ToUInt32(bytes, 0);
            }
            while (randomUInt >= max - remainder);

            // The result lies in [minValueInclusive, maxValueExclusive).
            return Convert.ToInt32(randomUInt % range + minValueInclusive);
        }
    }
}
