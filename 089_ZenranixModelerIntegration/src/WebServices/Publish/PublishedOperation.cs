/*
 * Models one published web-service operation that exposes a microflow. It stores the operation's
 * name, caption, parameters, return type and the data members (attributes and associations) that
 * are sent or returned. Assigning a microflow through the Microflow property rebuilds all of these
 * from the microflow's parameters and return type, deriving members from the entity involved.
 * Check validates the stored shape against the current microflow, and UpdateFromMicroflow reuses
 * that check in a non-stringent mode to decide whether to resync the return type and prune members
 * that no longer fit their entity. Whether the container's container is a PublishedAppService
 * switches on stricter checks, association expansion and versioned descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Projects;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    [UINameAttribute("Operation")]
    [FocusObjectAttribute]
    [ModelClassAttribute("WebServices", "PublishedOperation")]
    public class PublishedOperation : DocumentObject<IDocumentObject>, IHasUsages, IHasCheck, IDescribable
    {
        /// <summary>
        /// Used as the return element name when the return type has no entity, and as the initial
        /// value set in the constructor.
        /// </summary>
        private const string DEFAULT_RETURN_ELEMENT_NAME = "Result";
        private readonly UndoAware<string> _name;
        private readonly UndoAware<string> _caption;
        private readonly UndoAware<ImageIdentifier> _imageId;
        private readonly UndoAware<string> _description;
        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAwareList<PublishedParameter> parameters;
        private readonly UndoAware<DataType> _returnType;
        private readonly UndoAware<string> _returnElementName;
        /// <summary>
        /// Plain list, unlike the parameter list; ClearReturnMembers, AddReturnMembers,
        /// UpdateReturnMembers and RemoveInvalidMembers all change it in place.
        /// </summary>
        private readonly List<DataMember> returnMembers;

        public PublishedOperation(IDocumentObject container, string name)
            : base(container)
        {
            _name = new UndoAware<string>(this, name);
            _caption = new UndoAware<string>(this, StringUtil.DeCamelCase(name, false));
            _imageId = new UndoAware<ImageIdentifier>(this, new ImageIdentifier(SystemModule.SystemImages,
                                                                                "Select"));
            _description = new UndoAware<string>(this, string.Empty);
            _documentation = new UndoAware<string>(this, string.Empty);
            parameters = new UndoAwareList<PublishedParameter>(this);
            // Starts as Void, so SetReturnType returns early for a void microflow on a fresh
            // operation, leaving the members and the "Result" element name as they are.
            _returnType = new UndoAware<DataType>(this, DataType.Void);
            _returnElementName = new UndoAware<string>(this, DEFAULT_RETURN_ELEMENT_NAME);
            returnMembers = new List<DataMember>();
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
        }

        /// <summary>
        /// Both private constructors start with an empty name, which also gives an empty
        /// de-camel-cased caption.
        /// </summary>
        [UsedImplicitly]
        private PublishedOperation(VersionedService container)
            : this(container, string.Empty)
        {
        }

        [UsedImplicitly]
        private PublishedOperation(PublishedWebService container)
            : this(container, string.Empty)
        {
        }

        /// <summary>
        /// Narrows base.Container by cast; ReturnMembers, CollectUsages, Check and GetDescription
        /// all read VersionedService members through it.
        /// </summary>
        public new VersionedService Container
        {
            get { return (VersionedService) base.Container; }
            set { base.Container = value; }
        }

        [ModelProperty("Name", RetentionType.Standard)]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("Caption", RetentionType.CompareNothing)]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelProperty("ImageId", RetentionType.CompareNothing)]
        public ImageIdentifier ImageId
        {
            get { return _imageId.Value; }
            set { _imageId.Value = value; }
        }

        [ModelProperty("RequiresAuthentication", RetentionType.Delete)]
        public bool OldRequiresAuthentication { get; set; }

        [ModelProperty("Description", RetentionType.CompareNothing)]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("Documentation", RetentionType.Standard)]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        public Microflow Microflow
        {
            // Resolved from MicroflowId on every read, so callers that read it repeatedly, like
            // the check methods, resolve it each time.
            get { return IdentifierUtil.ApplyResolve(MicroflowId, this); }
            set
            {
                // Re-assigning the microflow that is already referenced returns early, so it does
                // not wipe parameters or overwrite the name, caption and description.
                if (IdentifierUtil.ApplyResolve(MicroflowId, this) == value)
                {
                    return;
                }

                SetMicroflow(value);
            }
        }

        [ModelProperty("Microflow", RetentionType.Standard)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        [ModelProperty("Parameters", RetentionType.Standard)]
        protected IList<PublishedParameter> StorageParameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Read-only view; the parameter list itself changes through SetMicroflow or the
        /// StorageParameters property.
        /// </summary>
        public IList<PublishedParameter> Parameters
        {
            get { return EnumerableUtil.ReadOnly(parameters); }
        }

        [ModelProperty("ReturnType", RetentionType.Standard)]
        protected DataType StorageReturnType
        {
            get { return _returnType.Value; }
            set { _returnType.Value = value; }
        }

        /// <summary>
        /// Writes the holder directly, so unlike SetReturnType it rebuilds neither returnMembers
        /// nor ReturnElementName.
        /// </summary>
        public DataType ReturnType
        {
            get { return _returnType.Value; }
            set { _returnType.Value = value; }
        }

        [ModelProperty("ReturnElementName", RetentionType.Standard)]
        public string ReturnElementName
        {
            get { return _returnElementName.Value; }
            set { _returnElementName.Value = value; }
        }

        [ModelProperty("ReturnMembers", RetentionType.Standard)]
        protected IList<DataMember> StorageReturnMembers
        {
            get { return returnMembers; }
        }

        public IList<DataMember> ReturnMembers
        {
            get
            {
                // While the container is a new app service, every read rebuilds the members from
                // the return type's entity, discarding anything added with AddReturnMembers.
                if (Container.AppServiceState == AppServiceState.NewAppService)
                {
                    UpdateReturnMembers();
                }
                return EnumerableUtil.ReadOnly(returnMembers);
            }
        }

        public void ClearReturnMembers()
        {
            returnMembers.Clear();
        }

        public void AddReturnMembers(IEnumerable<DataMember> newReturnMembers)
        {
            returnMembers.AddRange(newReturnMembers);
        }

        /// <summary>
        /// Parameters and return members register their own usages first; the microflow usage asks
        /// for module roles only when the service uses header authentication.
        /// </summary>
        public void CollectUsages(Usages usages)
        {
            foreach (PublishedParameter p in parameters)
            {
                p.CollectUsages(usages);
            }
            foreach (DataMember member in returnMembers)
            {
                member.CollectUsages(usages);
            }

            // register microflow usage with module roles
            usages.AddUsage(this, MicroflowId, string.Empty).NeedsModuleRoles(Container.HeaderAuthentication != HeaderAuthentication.None);
        }

        public void Check(Problems problems)
        {
            // The public check is stringent only for operations inside an app service.
            Check(problems, IsAppService);
        }

        private void Check(Problems problems, bool stringent)
        {
            Result nameResult = VersionedService.CheckWsdlName("the operation", Name);
            if (nameResult.Failed)
            {
                problems.AddError(nameResult).At(Container);
            }

            // Stops after the name check, because the parameter and return checks below
            // dereference Microflow.
            if (Microflow == null)
            {
                problems.AddError("No microflow selected.").At(Container);
                return;
            }

            CheckParameters(problems, stringent);
            CheckReturnType(problems, stringent);
        }

        private bool IsAppService
        {
            get { return Container.Container is PublishedAppService; }
        }

        /// <summary>
        /// Walks the microflow's parameters, not the published ones, so a published parameter with
        /// no microflow counterpart is not reported here. The first missing, mistyped or
        /// persistable parameter returns from the whole method, so at most one such error appears
        /// and the per-parameter Check loop at the end does not run.
        /// </summary>
        private void CheckParameters(Problems problems, bool stringent)
        {
            foreach (var microflowParameter in Microflow.GetParameters())
            {
                var publishedParameter =
                    parameters.FirstOrDefault(ps => ps.Parameter != null && ps.Parameter.Equals(microflowParameter));

                if (publishedParameter == null)
                {
                    problems.AddError(
                        "Parameter '{0}' of microflow '{1}' is not contained in operation '{2}'", microflowParameter.Name,
                        Microflow.Name, Name).At(this).At(Microflow);
                    return;
                }

                // The type test uses the resolved ParameterId; if it does not resolve, the test is
                // skipped and checking continues with the members.
                var parameter = IdentifierUtil.Resolve(publishedParameter.ParameterId, this);
                if (parameter != null &&
                    publishedParameter.DataType.CanBeUsedAs(parameter.Type) ==
                    false)
                {
                    problems.AddError(
                        "The type of parameter '{0}' in operation '{1}' cannot be used for parameter type '{2}' in microflow '{3}'.",
                        publishedParameter.DataType, Name, microflowParameter.Type, Microflow.Name).At(this).At(Microflow);
                    return;
                }

                // Unlike the errors above, stale members do not stop the loop, so several
                // parameters can each report this.
                if (!publishedParameter.AreMembersValid())
                {
                    problems.AddError("The parameter members of entity '{0}' in operation '{1}' need to be updated.",
                                      publishedParameter.DataType, Name).At(this).At(Microflow);
                }

                // In stringent mode an object or list of a persistable entity is rejected unless
                // the type can be used as the system FileDocument object type.
                if (stringent)
                {
                    if (publishedParameter.DataType.IsObjectOrList && publishedParameter.DataType.Entity != null && publishedParameter.DataType.Entity.Persistable &&
                        !publishedParameter.DataType.CanBeUsedAs(DataType.Object(SystemModule.FileDocumentId, this)))
                    {
                        Problem p=problems.AddError("The type of parameter '{0}' is persistable. This is not allowed in app services.",
                                          publishedParameter.DataType).At(this);
                        p.At(publishedParameter.DataType.Entity);
                        return;
                    }
                }
            }
            // Reached only when every microflow parameter passed the early-return checks above.
            foreach (var publishedParameter in parameters)
            {
                publishedParameter.Check(problems);
            }
        }

        private void CheckReturnType(Problems problems, bool stringent)
        {
            var microflowReturnType = Microflow.ReturnType;
            // Compatibility runs from the microflow's return type to the operation's; a mismatch
            // returns before any member is checked.
            if (!microflowReturnType.CanBeUsedAs(ReturnType))
            {
                problems.AddError(
                    "The return type '{0}' of microflow '{1}' cannot be used as return type '{2}' of operation '{3}'. You need to recreate operation '{3}'.",
                    Microflow.ReturnType, Microflow.Name, ReturnType, Name).At(this).At(Microflow);
                return;
            }

            // Member validity is tested only when the return type has an entity to test against.
            if (ReturnType.IsObjectOrList && ReturnType.Entity != null &&
                returnMembers.Any(m => m.IsValid(ReturnType.Entity) == false))
            {
                problems.AddError("The return members of entity '{0}' in operation '{1}' need to be updated.",
                                  ReturnType, Name).At(this).At(Microflow);
            }

            // Each return member also runs its own check, whether or not the validity test above
            // reported anything.
            foreach (var returnMember in returnMembers)
            {
                returnMember.Check(problems);
            }

            if (stringent)
            {
                if (ReturnType.IsObjectOrList && ReturnType.Entity != null && ReturnType.Entity.Persistable &&
                    !ReturnType.CanBeUsedAs(DataType.Object(SystemModule.FileDocumentId, this)))
                {
                    Problem p=problems.AddError("The type of parameter '{0}' is persistable. This is not allowed in app services.",
                                      ReturnType).At(this);
                    p.At(ReturnType.Entity);
                }
            }
        }

        private void SetMicroflow(Microflow microflow)
        {
            // Clearing the microflow resets name, caption, description and return type (to
            // Unknown) but leaves the parameter list and Documentation as they are.
            if (microflow == null)
            {
                MicroflowId = null;
                Name = string.Empty;
                Caption = string.Empty;
                Description = string.Empty;
                SetReturnType(DataType.Unknown);
                return;
            }

            MicroflowId = microflow.Identifier;

            Name = microflow.Name;
            Caption = StringUtil.DeCamelCase(microflow.Name, false);
            Documentation = microflow.Documentation;
            Description = microflow.Documentation;

            // Parameters are rebuilt from scratch, so settings on the previous published
            // parameters are lost.
            parameters.Clear();

            foreach (var microFlowParameter in microflow.GetParameters())
            {
                var mfId = new MicroflowParameterIdentifier(microflow.Identifier, microFlowParameter.Name);
                var dataType = microFlowParameter.Type;
                // Parameter members are built with isParameter true, so they include only
                // attributes that can be written.
                var members = microFlowParameter.Type.IsObjectOrList
                                  ? GetDefaultMembers(microFlowParameter.Type, true)
                                  : Enumerable.Empty<DataMember>();

                // Only list parameters get the entity's name as their extra name; all others get
                // an empty string.
                var parameterName = microFlowParameter.Type.IsList
                                        ? microFlowParameter.Type.EntityId.Name
                                        : string.Empty;
                var publishedParameter = new PublishedParameter(this, mfId,
                                                               dataType, false, microFlowParameter.Name,
                                                               parameterName,
                                                               members);
                parameters.Add(publishedParameter);
            }

            // Set last, after name and parameters; it rebuilds the return members only when the
            // type actually changes.
            SetReturnType(microflow.ReturnType);
        }

        private void SetReturnType(DataType returnType)
        {
            // An equal type returns here, keeping the existing return members and
            // ReturnElementName.
            if (_returnType.Value == returnType)
                return;

            _returnType.Value = returnType;

            UpdateReturnMembers();

            // The element name is cleared first so an Unknown type ends empty; otherwise a return
            // type with entity Customer gives "Customer" and one without an entity, such as a
            // boolean, gives "Result".
            ReturnElementName = string.Empty;
            if (returnType == DataType.Unknown)
                return;

            if (returnType.EntityId != null)
                ReturnElementName = returnType.EntityId.Name;
            else
                ReturnElementName = DEFAULT_RETURN_ELEMENT_NAME;
        }

        /// <summary>
        /// Reads ReturnType, so callers must store the new type first, as SetReturnType does.
        /// </summary>
        private void UpdateReturnMembers()
        {
            returnMembers.Clear();

            if (!ReturnType.IsObjectOrList)
                return;

            var defaultMembers = GetDefaultMembers(ReturnType, false);
            returnMembers.AddRange(defaultMembers);
        }

        /// <summary>
        /// Outside app services only the entity's attributes become members. Inside app services
        /// every association, in either direction, becomes a DataAssociation whose child members
        /// are built recursively for the entity on the other side. The seenAssociations list is
        /// shared by the whole recursion: with A associated to B, A records that association before
        /// recursing into B, so B skips it and the recursion ends instead of cycling A, B, A.
        /// </summary>
        private IEnumerable<DataMember> GetDefaultMembers(DataType type, bool isParameter,
                                                     List<AssociationIdentifier> seenAssociations = null)
        {
            var members = new List<DataMember>();
            var entity = type.Entity;
            // A type without an entity yields an empty list, which also ends the recursion.
            if (entity == null)
                return members;

            foreach (var attr in entity.GetAttributes(true, true, false))
            {
                if (isParameter)
                {
                    if (!attr.CanWrite().Successful)
                        continue;
                }
                var da = new DataAttribute(this, attr.Identifier, attr.Name, false);
                members.Add(da);
            }

            if (!IsAppService)
                return members;

            // for app services include all nested associations and entities as well
            if (seenAssociations == null)
                seenAssociations = new List<AssociationIdentifier>();

            foreach (var assoc in entity.GetAssociations(true, AssociationDirection.Both, AssociationType.All, false))
            {
                if (seenAssociations.Contains(assoc.Identifier))
                    continue;
                seenAssociations.Add(assoc.Identifier);

                var otherEntity = assoc.OtherSide(entity);
                if (otherEntity == null)
                    continue;

                var da = new DataAssociation(this, assoc.Identifier, assoc.Name, false, entity, otherEntity.Name);
                members.Add(da);

                var assocMembers = GetDefaultMembers(DataType.Object(otherEntity), isParameter, seenAssociations);
                da.ChildMembers.AddRange(assocMembers);
            }

            return members;
        }

        public bool UpdateFromMicroflow()
        {
            // Nothing to sync when no microflow, parameters or non-void return type is set.
            if (MicroflowId == null && !parameters.Any() && ReturnType == DataType.Void)
                return false;

            var problems = new Problems(new Usages());
            // Runs the non-stringent check with a throwaway Problems, so app-service-only errors
            // never trigger an update and nothing is reported to the caller.
            Check(problems, false);

            // Any error counts, including a bad operation name, so true can be returned even when
            // only pruning happens below.
            if (problems.ErrorCount==0)
                return false;


            if (Microflow != null && Microflow.ReturnType != ReturnType)
            {
                // Uses the public setter, so members are not rebuilt; RemoveInvalidMembers then
                // drops the ones invalid for the new type.
                ReturnType = Microflow.ReturnType;
            }

            RemoveInvalidMembers();
            return true;
        }

        /// <summary>
        /// Parameters that are not objects or lists lose all members; others are pruned recursively
        /// against their entity, and the return members get the same treatment.
        /// </summary>
        private void RemoveInvalidMembers()
        {
            foreach (var parameter in parameters.Where(parameter => parameter != null))
            {
                if (!parameter.DataType.IsObjectOrList)
                {
                    parameter.Members.Clear();
                    continue;
                }

                var entity = parameter.DataType.Entity;
                if (entity == null)
                    continue;

                RemoveInvalidMembers(parameter.Members, entity);
            }

            if (!ReturnType.IsObjectOrList)
            {
                returnMembers.Clear();
                return;
            }

            var returnEntity = ReturnType.Entity;
            if (returnEntity == null)
                return;

            RemoveInvalidMembers(returnMembers, returnEntity);
        }

        /// <summary>
        /// Removes members that are invalid for the entity, then recurses into the surviving
        /// associations using the entity on the other side of each.
        /// </summary>
        private void RemoveInvalidMembers(IList<DataMember> members, Entity entity)
        {
            members.RemoveAll(m => m.IsValid(entity) == false);

            var children = members.OfType<DataAssociation>();
            foreach (var child in children)
            {
                var otherEntity = child.Association.OtherSide(entity);
                if (otherEntity == null)
                    continue;
                RemoveInvalidMembers(child.ChildMembers, otherEntity);
            }
        }

        /// <summary>
        /// Looks the name up exactly in the current microflow's parameters, not in the published
        /// ones; Unknown when there is no microflow or no match.
        /// </summary>
        public DataType GetParameterDataType(string parameterName)
        {
            if (Microflow == null)
                return DataType.Unknown;

            var parameters = Microflow.GetParameters();
            var parameter = parameters.FirstOrDefault(p => p.Name == parameterName);
            if (parameter == null)
                return DataType.Unknown;

            return parameter.Type;
        }

        public bool AvailableAsAppService
        {
            get
            {
                // AllMembers flattens each member tree, so attributes nested under associations
                // are included as well.
                var allMembers = returnMembers.SelectMany(member => member.AllMembers).Concat(
                    parameters.SelectMany(parameter => parameter.AllMembers));

                var attributes = allMembers.OfType<DataAttribute>();
                // True when no attribute has a binary type, including when there are no members at
                // all.
                return attributes.All(attr => !DataType.FromAttribute(attr.Attribute).IsBinary);
            }
        }

        public string GetDescription(bool includeName, bool lower,
                                     bool includeContainer = false)
        {
            // The result depends only on Caption and, for app services, the container's version;
            // caption "Get orders" with version 2 gives "Get orders (version 2)".
            var descriptionText = Caption;
            if (IsAppService)
                descriptionText += string.Format(" (version {0})", Container.VersionNumber);

            return descriptionText;
        }
    }
}
