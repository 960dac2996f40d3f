/*
 * Kind of deployment environment; Other is an alias equal to Unknown.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

public enum EnvironmentType
{
    Production,
    Sandbox,
    NonProduction,
    Unknown,
    Other = Unknown,
}
