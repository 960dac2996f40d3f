/*
 * Plain holder for one key entry with the values E, Kid and N.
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
