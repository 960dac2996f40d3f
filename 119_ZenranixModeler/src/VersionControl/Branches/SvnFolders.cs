/*
 * Names the SVN layout folders. Only the branches folder name is public.
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    public static class SvnFolders
    {
        public const string BranchesFolder = "branches";
        internal const string TrunkFolder = "trunk";
    }
}
