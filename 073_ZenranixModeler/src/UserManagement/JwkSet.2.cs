/*
 * Groups Jwk entries in a settable list. Keys stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.UserManagement
{
    public class JwkSet
    {
        public List<Jwk> Keys { get; set; }
    }
}
