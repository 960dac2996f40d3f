/*
 * A security role, named and identified by a Guid.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System;

    public class SecurityRole
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
