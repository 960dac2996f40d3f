using Zenranix.Common;
using System.Security.Cryptography;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// Service to retrieve cryptographically secure random bytes.
	/// </summary>
	[Service]
	public class CryptoRandomByteGenerator : IRandomByteGenerator
	{
		/// <summary>
		/// A single shared provider serves all callers.
		/// </summary>
		private static readonly RNGCryptoServiceProvider randomNumberGenerator = new RNGCryptoServiceProvider();

		/// <summary>
		/// Fills an array of bytes with cryptographically secure random bytes.
		/// </summary>
		public void GetBytes([NotNull] byte[] data)
		{
			// Fills the whole array; an empty array is left as it is.
			randomNumberGenerator.GetBytes(data);
		}
	}
}
