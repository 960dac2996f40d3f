/*
 * Holds a security role's Guid identifier and its name.
 */
using System;

namespace Zenranix.Modeler.Integration.Dependencies
{
    public class SecurityRole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
