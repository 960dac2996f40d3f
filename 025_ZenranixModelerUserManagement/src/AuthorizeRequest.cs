/*
 * Holds the fully built authorize URL that the browser is sent to for sign-in.
 */
namespace Zenranix.Modeler.UserManagement
{
    public class AuthorizeRequest
    {
        public string Url { get; set; }
    }
}
