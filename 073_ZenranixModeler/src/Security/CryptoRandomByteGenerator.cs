/*
 * Fills a caller-supplied byte array with random bytes from the platform's cryptographic
 * generator, creating and disposing a new generator on each call.
 */
using System.Security.Cryptography;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [Service]
    public class CryptoRandomByteGenerator : IRandomByteGenerator
    {
        public void GetBytes([NotNull] byte[] data)
        {
            using (var generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(data);
            }
        }
    }
}
