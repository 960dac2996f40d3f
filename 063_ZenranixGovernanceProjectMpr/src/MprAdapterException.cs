/*
 * Thrown when an mpr cannot be adapted, such as when no project unit exists.
 */
namespace Zenranix.Governance.Project.Mpr;

public class MprAdapterException(string message) : Exception(message);
