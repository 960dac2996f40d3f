/*
 * Holds three string properties, E, Kid and N, for one JwkSet entry.
 */
namespace Zenranix.Modeler.UserManagement
{
    public class Jwk
    {
        public string E { get; set; }
        public string Kid { get; set; }
        public string N { get; set; }
    }
}
