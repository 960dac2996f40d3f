/*
 * Type with a qualified name typed by T and a nullable, settable Name.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model;

public interface IIdentifiable<out T> where T : class
{
    IQualifiedName<T> QualifiedName { get; }
    string? Name { get; set; }
}
