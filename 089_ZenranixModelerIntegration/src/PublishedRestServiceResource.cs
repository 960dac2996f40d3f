/*
 * Models one resource of a published REST service and validates it. Its name, documentation and
 * owned operations are held in undo-aware holders. Its runtime path and public location are built
 * by appending the name to the owning service's path or location through UriUtil.Combine. Check
 * reports a name that is not a well-formed URI path, and every group of operations that share an
 * HTTP method and a parameter-free path.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [SelectableElement]
    [ModelClass("Rest", "PublishedRestServiceResource", SdkName = "Rest$PublishedRestServiceResource", IndependentProperties = true)]
    public sealed class PublishedRestServiceResource : DocumentObject<PublishedRestService>, ICheckable
    {
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_DOCUMENTATION = "";

        /// <summary>
        /// Each holder is created with this object as owner, so assignments through the properties
        /// pass through undo tracking.
        /// </summary>
        private readonly UndoAware<string> _name;
        private readonly UndoAware<string> _documentation;
        private readonly UndoAwareList<PublishedRestServiceOperation> operations;


        /// <summary>
        /// The result depends on the owning service's Path at call time; nothing is cached.
        /// </summary>
        public string GetPathRuntime()
        {
            return UriUtil.Combine(Container.Path, Name);
        }

        public string Location(string rootUrl)
        {
            return UriUtil.Combine(Container.Location(rootUrl), Name);
        }

        public void Check(IProblems problems)
        {
            // A name that fails IsValidUriPath gets an error attached to this resource.
            if (!RestValidation.IsValidUriPath(Name, false, false))
            {
                problems.AddError(ProblemDescriptions.CE0357__RESOURCE_NAME_SHOULD_BE_WELLFORMED_URI_STRING).At(this);
            }

            // The group key joins HttpMethod and PathWithoutParameterNames with a space.
            // Operations whose keys match land in one group, and only groups of two or more
            // remain.
            var resourcesWithConflictingOperations = Operations
                .GroupBy(op => $"{op.HttpMethod} {op.PathWithoutParameterNames}")
                .Where(group => group.Count() > 1);

            foreach (var resource in resourcesWithConflictingOperations)
            {
                // Each conflicting operation's LocationDescription is quoted and comma-joined, so
                // two clashing operations give one message naming both.
                var operationLocations = string.Join(", ", resource.Select(op => "'" + op.LocationDescription + "'").ToArray());
                problems.AddError(ProblemDescriptions.CE0358__RESOURCE_HAS_OPERATIONS_WITH_CONFLICTING_PATHS(Name, operationLocations))
                    .At(Container);
            }
        }

        /// <summary>
        /// A new resource starts with empty name and documentation and no operations.
        /// </summary>
        public PublishedRestServiceResource(PublishedRestService container) : base(container)
        {
            _name = new UndoAware<string>(this, DEFAULT_NAME);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
            operations = new UndoAwareList<PublishedRestServiceOperation>(this);
        }

        [ModelProperty("Name", RetentionType.Storage, SdkName = "name")]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("PathRuntime", RetentionType.Model, SdkName = "pathRuntime")]
        private string PathRuntime { get { return GetPathRuntime(); } }

        [ModelProperty("Documentation", RetentionType.Storage, SdkName = "documentation")]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        [ModelProperty("Operations", RetentionType.Containment, SdkName = "operations")]
        public IList<PublishedRestServiceOperation> Operations
        {
            // The undo-aware list itself is returned, so callers add and remove operations on it
            // directly.
            get { return operations; }
        }

        public override string GetHelpPageName()
        {
            return "published-rest-resource";
        }
    }
}
