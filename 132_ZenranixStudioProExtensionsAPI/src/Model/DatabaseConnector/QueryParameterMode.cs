/*
 * Direction of a query parameter, from Unknown (0) upward.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

public enum QueryParameterMode
{
    Unknown,
    In,
    Out,
    InOut,
    Input = In,
    Output = Out,
    InputOutput = InOut,
    /// <summary>
    /// Follows InputOutput, which equals InOut (3), so ReturnValue gets 4.
    /// </summary>
    ReturnValue,
}
