/*
 * Builds the JSON reply for a working-copy id. WorkingCopyApi wraps the project in a WorkingCopy
 * graph with a fixed metamodel version string and serialises it with ApiUtil. Most fields are
 * fixed: an empty member list, a null MergeData, a constant file name and an upload time of zero.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Json;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebEditors.Common;
using Newtonsoft.Json;
using ApiUtil = Zenranix.Modeler.WebUI.Gui.WebPageEditors.ApiUtil;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
    static class WorkingCopyApi
    {
        private const string METAMODEL_VERSION = "9.0.5"; // This is an arbitrary X.Y.Z string that has to match the generated SDK classes :\

        public static string GetWorkingCopyJson(IProject project, string workingCopyId)
        {
            var o = new WorkingCopy(project, workingCopyId, METAMODEL_VERSION);
            return ApiUtil.SerializeObject(o);
        }
    }

    class WorkingCopy
    {
        public WorkingCopy(IProject project, string workingCopyId, string metamodelVersion)
        {
            Id = workingCopyId;
            // Members is an empty array, not null.
            Members = new string[0];
            MetaData = new WorkingCopyMetaData(project, metamodelVersion);
            MprMetaData = new MprMetaData();
        }

        [UsedImplicitly] public string Id { get; }
        [UsedImplicitly] public string[] Members { get; }
        /// <summary>
        /// Never assigned, so it is always null.
        /// </summary>
        [UsedImplicitly] public object MergeData { get; }
        [UsedImplicitly] public WorkingCopyMetaData MetaData { get; }
        [UsedImplicitly] public string MprFileName => "project.mpr";
        [UsedImplicitly] public MprMetaData MprMetaData { get; }
        [UsedImplicitly] public long UploadDateTime => 0;
    }

    /// <summary>
    /// Name is read from the project when serialisation calls the getter, not when the object is
    /// built, so it reflects the project at that moment.
    /// </summary>
    class WorkingCopyMetaData
    {
        private readonly IProject project;
        private readonly string metamodelVersion;

        public WorkingCopyMetaData(IProject project, string metamodelVersion)
        {
            this.project = project;
            this.metamodelVersion = metamodelVersion;
        }

        // These are not used by the Modeler; they're immeterial for non-mobile projects
        [UsedImplicitly] public string AvatarUrl { get { return null; } }
        [UsedImplicitly] public string Description { get { return ""; } }
        [UsedImplicitly] public string MetaModelVersion { get { return metamodelVersion; } }
        [UsedImplicitly] public string Name { get { return project.Name; } }
        [UsedImplicitly] public string ProjectId { get { return null; } }
    }

    /// <summary>
    /// Values come from static Database properties at serialisation time; JsonProperty gives the
    /// JSON keys a leading underscore, as in _BuildVersion.
    /// </summary>
    class MprMetaData
    {
        // These properties are used by the Mobile team

        [UsedImplicitly, JsonProperty("_BuildVersion")]
        public string BuildVersion { get {return Storage.Database.BuildVersion;} }
        [UsedImplicitly, JsonProperty("_ProductVersion")]
        public string ProductVersion { get {return Storage.Database.ProductVersion;} }
        [UsedImplicitly, JsonProperty("_SchemaHash")]
        public string SchemaHash { get {return Storage.Database.SchemaHash;} }
    }
}
