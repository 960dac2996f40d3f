/*
 * Declares a hidden command-line flag, taking no value, that enables version control on partial
 * blobless repositories.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository;

[Service]
public class PartialBloblessCloneOptionDefinition : IOptionDefinition
{
    public string Name => "enable-blobless-clone";
    public string Description => "Enables version control to work on partial blobless repositry type.";
    public bool TakesValue => false;
    public bool IsHidden => true;
}
