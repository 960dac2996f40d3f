/*
 * Fills a caller-supplied byte array in place rather than returning a new one.
 */
namespace Zenranix.Modeler.Security
{
    public interface IRandomByteGenerator
    {
        void GetBytes(byte[] data);
    }
}
