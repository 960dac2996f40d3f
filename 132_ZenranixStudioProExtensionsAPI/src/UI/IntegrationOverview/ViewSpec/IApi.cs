namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;

/// <summary>
/// The view of one API in the Integration pane, made by IApiBuilder.Build.
/// </summary>
public interface IApi
{
}

/// <summary>
/// A group of elements (e.g. events) under an API, made by IApiElementGroupBuilder.Build.
/// </summary>
public interface IApiElementGroup
{
}
