/*
 * Holds an immutable project description whose identity is its ProjectID alone: Equals also
 * requires the same runtime type but ignores every other property, and GetHashCode hashes only the
 * ID so hashed collections agree with Equals.
 */
using System;

namespace Zenranix.Modeler.Sprintr.Api;

public class SprintrProject : ISprintrProject
{
    public string? ProjectID { get; }
    public string? Name { get; }
    public string? TeamServerLocation { get; }
    public string? Base64Image { get; }
    public bool ExternalTeamServer { get; }
    public string? DeploymentUrl { get; }
    public RepositoryType RepositoryType { get; }
    public bool IsPrivateZenranixPlatform { get; }

    public SprintrProject(string projectID, string name, string teamServerLocation, string base64Image, bool externalTeamServer, string deploymentUrl, RepositoryType repositoryType, bool isPrivateZenranixPlatform = false)
    {
        ProjectID = projectID;
        Name = name;
        TeamServerLocation = teamServerLocation.EndsWith("/") ? teamServerLocation : teamServerLocation + "/";
        Base64Image = base64Image;
        ExternalTeamServer = externalTeamServer;
        DeploymentUrl = deploymentUrl;
        RepositoryType = repositoryType;
        IsPrivateZenranixPlatform = isPrivateZenranixPlatform;
    }

    private bool Equals(SprintrProject? other)
    {
        if (other == null) return false;
        if (this == other) return true;
        // The static object.Equals compares the two IDs by value and counts two null IDs as equal.
        return Equals(other.ProjectID, ProjectID);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (this == obj) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((SprintrProject)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // A null ID hashes to 0, consistent with Equals treating two null IDs as equal.
            return ProjectID?.GetHashCode() ?? 0;
        }
    }
}
