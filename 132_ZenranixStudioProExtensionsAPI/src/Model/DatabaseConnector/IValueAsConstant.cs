/*
 * Additional property value that refers to a constant by qualified name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

public interface IValueAsConstant: IAdditionalPropertyValue 
{
    IQualifiedName<IConstant> Value { get; set; }
}
