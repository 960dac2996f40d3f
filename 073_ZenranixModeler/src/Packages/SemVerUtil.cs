/*
 * Tests whether a version string has the form major.minor.patch, with an optional pre-release part
 * and an optional build part.
 */
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Packages
{
	public static class SemVerUtil
	{
		public static bool IsSemVerFormat(string version)
		{
			// From https://semver.org/#is-there-a-suggested-regular-expression-regex-to-check-a-semver-string
			// modified to support labels as the name.
			var regexString = "^(0|[1-9]\\d*)\\.(0|[1-9]\\d*)\\.(0|[1-9]\\d*)(?:-((?:0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*)(?:\\.(?:0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*))*))?(?:\\+([0-9a-zA-Z-]+(?:\\.[0-9a-zA-Z-]+)*))?$";

			// The regex is built and compiled on every call. For example, "1.0.0-beta+exp.1"
			// matches, but "01.0.0" fails because a leading zero is not allowed in a number.
			var semVerRegex = new Regex(regexString, RegexOptions.Compiled);
			return semVerRegex.IsMatch(version);
		}
	}
}
