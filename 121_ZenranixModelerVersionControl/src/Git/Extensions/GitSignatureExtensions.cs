/*
 * Builds a LibGit2Sharp signature from a GitSignature, stamped with the current UTC time at each
 * call.
 */
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Git.Extensions;

public static class GitSignatureExtensions
{
    public static Signature AsLibGit2Signature(this GitSignature signature) => 
        new(signature.UserName, signature.Email, DateTimeOffset.UtcNow);
}
