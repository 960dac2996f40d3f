/*
 * Represents one operation of a versioned published service: it is bound to a microflow and holds
 * the name, caption, parameters, return type and return members derived from it. Most settings
 * live in UndoAware holders, while the return members sit in a plain list. SetMicroflow and
 * UpdateFromMicroflow copy the microflow's signature into that state, and Check validates the
 * stored state against the microflow. For app services, IsAppService switches on extra rules.
 * SetIsLockedByContract snapshots the return type and element name, which later checks compare
 * against, and passes the lock to the parameters and return members.
 */
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.Images;
	using Zenranix.Modeler.MicroFlows;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Collections;

	[FocusObject]
	[ModelClass("WebServices", "PublishedOperation")]
	[UINameAttribute("Operation")]
	public class PublishedOperation : DocumentObject<IDocumentObject>, IHasUsages, IHasCheck, IDescribable
	{
		/// <summary>
		/// Used both as the initial element name and as the value UpdateReturnElementName falls
		/// back to when the microflow does not return an object or list with a known entity.
		/// </summary>
		private readonly string DefaultReturnElementName = "Result";
		/// <summary>
		/// Void is the initial return type and the type used when no microflow is set;
		/// UpdateFromMicroflow compares against it to spot an operation that was never configured.
		/// </summary>
		private DataType defaultReturnType = DataType.Void;

		private readonly UndoAware<string> _name;
		private readonly UndoAware<string> _caption;
		private readonly UndoAware<ImageIdentifier> _imageId;
		private readonly UndoAware<string> _description;
		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<MicroflowIdentifier> _microflowId;
		private readonly UndoAwareList<PublishedParameter> parameters;
		private readonly UndoAware<DataType> _returnType;
		private readonly UndoAware<string> _returnTypeName;
		private readonly UndoAware<string> _returnElementName;
		/// <summary>
		/// The same list backs both the stored and the public ReturnMembers property, and
		/// ReturnMembers hands out the list itself, so callers can change it directly, unlike
		/// Parameters.
		/// </summary>
		private readonly List<DataMember> returnMembers; 

		public PublishedOperation(IDocumentObject container, string name) : base(container)
		{
			_name = new UndoAware<string>(this, name);
			// The caption starts as the de-camel-cased name; the private constructors pass an
			// empty name, so their caption starts empty too.
			_caption = new UndoAware<string>(this, name.DeCamelCase());
			_imageId = new UndoAware<ImageIdentifier>(this, new ImageIdentifier(SystemModule.SystemImages, "Select"));
			_description = new UndoAware<string>(this, string.Empty);
			_documentation = new UndoAware<string>(this, string.Empty);

			parameters = new UndoAwareList<PublishedParameter>(this);

			_returnType = new UndoAware<DataType>(this, defaultReturnType);
			_returnTypeName = new UndoAware<string>(this, defaultReturnType.ToString(false));
			_returnElementName = new UndoAware<string>(this, DefaultReturnElementName);

			returnMembers = new List<DataMember>();

			// Stays null until SetMicroflow assigns an identifier; the Microflow property resolves
			// through it on every read.
			_microflowId = new UndoAware<MicroflowIdentifier>(this, null);
		}

		/// <summary>
		/// Both private constructors delegate with an empty name, so they get the same caption,
		/// image and return defaults as the public one.
		/// </summary>
		[UsedImplicitly]
		private PublishedOperation(VersionedService container) : this(container, string.Empty)
		{
		}

		[UsedImplicitly]
		private PublishedOperation(PublishedWebService container) : this(container, string.Empty)
		{
		}

		/// <summary>
		/// The getter casts the base container, so IsAppService, CollectUsages, GetDescription and
		/// UpdateFromMicroflow all rely on the container being a VersionedService.
		/// </summary>
		public new VersionedService Container
		{
			get { return (VersionedService)base.Container; }
			set { base.Container = value; }
		}

		public bool IsAppService
		{
			// Looks two levels up, from the operation to its versioned service and then to that
			// service's container; this is true only when the outer container is a
			// PublishedAppService.
			get { return Container.Container is PublishedAppService; }
		}

		[ModelProperty("IsLockedByContract", RetentionType.DataTarget)]
		internal bool IsLockedByContract { get; set; }

		[ModelProperty("Name")]
		public string Name
		{
			get { return _name.Value; }
			set { _name.Value = value; }
		}

		[ModelProperty("Caption", RetentionType.DataTarget)]
		public string Caption
		{
			get { return _caption.Value; }
			set { _caption.Value = value; }
		}

		[ModelProperty("ImageId", RetentionType.DataTarget)]
		public ImageIdentifier ImageId
		{
			get { return _imageId.Value; }
			set { _imageId.Value = value; }
		}

		[ModelProperty("RequiresAuthentication", RetentionType.Obsolete)]
		public bool OldRequiresAuthentication { get; set; }

		[ModelProperty("Description", RetentionType.DataTarget)]
		public string Description
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		[ModelProperty("Documentation")]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		public IMicroflow Microflow
		{
			// There is no cached microflow object: each read resolves MicroflowId again.
			get { return MicroflowId.ApplyResolve(this); }
			set
			{
				// Assigning the microflow that is already resolved returns early, so reassigning
				// it does not overwrite the name, caption, description and return settings.
				if (MicroflowId.ApplyResolve(this) == value)
				{
					return;
				}
				SetMicroflow(value);
			}
		}

		[ModelProperty("Microflow")]
		public MicroflowIdentifier MicroflowId
		{
			get { return _microflowId.Value; }
			set { _microflowId.Value = value; }
		}

		[ModelProperty("Parameters")]
		protected IList<PublishedParameter> StorageParameters
		{
			get { return parameters; }
		}

		public IList<PublishedParameter> Parameters
		{
			// This is a read-only view; the parameter set changes through UpdateParameters.
			get { return parameters.ReadOnly(); }
		}

		[ModelProperty("ReturnType", RetentionType.DataTarget)]
		public DataType ReturnType
		{
			get { return _returnType.Value; }
			protected set { _returnType.Value = value; }
		}

		[ModelProperty("ReturnTypeName", RetentionType.DataTarget)]
		public string ReturnTypeNameByContract
		{
			get { return _returnTypeName.Value; }
			private set { _returnTypeName.Value = value; }
		}

		/// <summary>
		/// Set only by SetIsLockedByContract when the lock is turned on, and compared with
		/// ReturnElementName in CheckReturnType.
		/// </summary>
		[ModelProperty("ReturnElementNameByContract", RetentionType.DataTarget)]
		public string ReturnElementNameByContract { get; private set; }

		[ModelProperty("ReturnElementName")]
		public string ReturnElementName
		{
			get { return _returnElementName.Value; }
			set { _returnElementName.Value = value; }
		}

		[ModelProperty("ReturnMembers")]
		protected IList<DataMember> StorageReturnMembers
		{
			get { return returnMembers; }
		}

		public IList<DataMember> ReturnMembers
		{
			get { return returnMembers; }
		}

		public void ClearReturnMembers()
		{
			returnMembers.Clear();
		}

		public void AddReturnMembers(IEnumerable<DataMember> newReturnMembers)
		{
			returnMembers.AddRange(newReturnMembers);
		}

		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			// Module roles are required only when the container's header authentication is
			// something other than None.
			usages.AddUsage(this, MicroflowId, "").NeedsModuleRoles(Container.HeaderAuthentication != HeaderAuthentication.None);
			ReturnType.CollectUsages(this, usages, (""));
		}

		public void Check(Problems problems)
		{
			// The name is checked before the microflow, so an invalid name is reported even when
			// no microflow is selected.
			Result operationNameCheckResult = VersionedService.CheckWsdlName("the operation", Name);
			if (operationNameCheckResult.Failed)
			{
				problems.AddError(operationNameCheckResult).At(Container);
			}

			// Everything below resolves Microflow, so without a resolved microflow checking must
			// stop here.
			if (Microflow == null)
			{
				problems.AddError("No microflow selected.").At(Container);
				return;
			}

			CheckParameters(problems);
			CheckReturnType(problems);
		}

		private void CheckParameters(Problems problems)
		{
			// Each microflow parameter must have a matching published parameter. A missing match,
			// an incompatible type or a persistable app-service type ends the whole check at once;
			// the list-type error does not stop the loop.
			foreach (var microflowParameter in Microflow.GetParameters())
			{
				var psc = parameters.FirstOrDefault(ps => ps.Parameter != null && ps.Parameter.Equals(microflowParameter));
				if (psc == null)
				{
					problems.AddError("Parameter '{0}' of microflow '{1}' is not contained in operation '{2}'", microflowParameter.Name, Microflow.Name, Name)
						.At(this).At(Microflow);
					return;
				}

				// The predicate above only matches entries whose Parameter is non-null, so this
				// null test always passes.
				IMicroflowParameter param = psc.Parameter;
				if (param != null)
				{
					if (!psc.Type.CanBeUsedAs(param.Type))
					{
						problems.AddError("The type of parameter '{0}' in operation '{1}' cannot be used for parameter type '{2}' in microflow '{3}'.", psc.Type, Name, microflowParameter.Type, Microflow.Name)
							.At(this).At(Microflow);
						return;
					}
				}

				if (IsAppService)
				{
					// In an app service, an object or list of a persistable entity is rejected
					// unless the type can be used as the system FileDocument object.
					if (psc.Type.IsObjectOrList 
						&& psc.Type.Entity != null
						&& psc.Type.Entity.Persistable
						&& !psc.Type.CanBeUsedAs(DataType.Object(SystemModule.FileDocumentId, this)))
					{
						var prob = problems.AddError("The type of parameter '{0}' is persistable. This is not allowed in app services.", psc.Type).At(this);
						prob.At(psc.Type.Entity);
						return;
					}
				}

				if (IsAppService)
				{
					if (psc.Type.IsList)
					{
						problems.AddError("The type of parameter '{0}' is not supported in the current version of the Modeler. Please consult the online help page (F1) for details.", psc.Type).At(this).At(Microflow);
					}
				}
			}
		}

		private void CheckReturnType(Problems problems)
		{
			// An object or list type whose entity no longer resolves stops the check, because the
			// later steps read ReturnType.Entity.
			if (ReturnType.IsObjectOrList && ReturnType.Entity == null)
			{
				problems.AddError("The return type '{0}' in operation '{1}' refers to an entity that does not exist in the domain model.", ReturnType, Name).At(this).At(Microflow);
				return;
			}
			// An unlocked operation whose return type is no longer an object or list, yet still
			// holds return members, needs its members refreshed.
			if (!IsLockedByContract && !ReturnType.IsObjectOrList && ReturnMembers.Any())
			{
				problems.AddError("The return type '{0}' in operation '{1}' need to be updated because its type has changed to '{1}'.", ReturnType, Name).At(this).At(Microflow);
			}
			// A locked operation must still match the snapshot taken in SetIsLockedByContract. The
			// element name is compared first and then the return type string, and the first
			// mismatch ends the check.
			if (IsLockedByContract)
			{
				if (ReturnElementName != ReturnElementNameByContract)
				{
					var prob = problems.AddError(
						"The return element name '{0}' in operation '{1}' should be '{2}' according to your consumable app service.",
						ReturnElementName, Name,
						ReturnElementNameByContract).At(this);
					prob.At(ReturnType.Entity);
					return;
				}
				if (ReturnType.ToString(false) != ReturnTypeNameByContract)
				{
					var prob = problems.AddError(
						"The return type '{0}' in operation '{1}' should be '{2}' according to your consumable app service.",
						ReturnType, Name,
						ReturnTypeNameByContract).At(this);
					prob.At(ReturnType.Entity);
					return;
				}
			}

			// The stored ReturnType changes only through UpdateReturnType. If the microflow's
			// return type changes, the difference is reported here until the operation is updated.
			if (!Microflow.ReturnType.CanBeUsedAs(ReturnType))
			{
				problems.AddError("The return type '{0}' of microflow '{1}' cannot be used as return type '{2}' of operation '{3}'. You need to recreate operation '{3}'.", Microflow.ReturnType, Microflow.Name, ReturnType, Name).At(this).At(Microflow);
				return;
			}

			if (IsAppService)
			{
				if (ReturnType.IsObjectOrList
				    && ReturnType.Entity != null
				    && ReturnType.Entity.Persistable
				    && !ReturnType.CanBeUsedAs(DataType.Object(SystemModule.FileDocumentId, this)))
				{
					var prob = problems.AddError("The type of parameter '{0}' is persistable. This is not allowed in app services.", ReturnType).At(this);
					prob.At(ReturnType.Entity);
				}
			}
		}

		private void SetMicroflow(IMicroflow microflow)
		{
			// Clearing the microflow empties the name, caption and description and resets the
			// return settings to their defaults. Documentation and the parameter list are not
			// touched in this branch.
			if (microflow == null)
			{
				MicroflowId = null;
				Name = string.Empty;
				Caption = string.Empty;
				Description = string.Empty;
				UpdateReturnType();
				UpdateReturnElementName();
				UpdateReturnMembers();
			}
			else
			{
				// The microflow's documentation fills both Documentation and Description.
				// UpdateReturnType runs before the element name and member updates because both of
				// those read ReturnType.
				MicroflowId = microflow.Identifier;
				Name = microflow.Name;
				Caption = microflow.Name.DeCamelCase();
				Documentation = microflow.Documentation;
				Description = microflow.Documentation;

				UpdateParameters();
				UpdateReturnType();
				UpdateReturnElementName();
				UpdateReturnMembers();
			}
		}
		
		private void UpdateReturnElementName()
		{
			// Example: a microflow returning a list of Customer gives the name Customer, while a
			// void or String return keeps Result. The object test reads the microflow's return
			// type, but the name comes from the stored ReturnType's entity.
			ReturnElementName = DefaultReturnElementName;
			if (Microflow != null)
			{
				if (Microflow.ReturnType.IsObjectOrList)
				{
					if (ReturnType.EntityId != null)
					{
						ReturnElementName = ReturnType.EntityId.Name;
					}
				}
			}
		}

		private void UpdateReturnMembers()
		{
			// Members are rebuilt from scratch, so earlier choices are lost; for a non-object
			// return type the list stays empty.
			returnMembers.Clear();

			if (!ReturnType.IsObjectOrList)
			{
				return;
			}

			// The two flags are always opposites, both derived from IsAppService.
			var newReturnMembers = DataMemberFactory.CreateDataMembers(this, ReturnType.Entity, !IsAppService, IsAppService);

			returnMembers.AddRange(newReturnMembers);
		}

		public bool UpdateFromMicroflow()
		{
			// An app service version that has left the draft state is never changed, so the method
			// reports no change.
			if ((Container.Container is PublishedAppService) && Container.AppServiceState != AppServiceState.Draft)
			{
				return false;
			}

			// A new operation with no microflow, no parameters and a Void return has nothing to
			// reconcile.
			if (MicroflowId == null && !parameters.Any() && ReturnType == defaultReturnType)
			{
				// don't update because nothing has been configured yet and the operation is new
				return false;
			}

			// The code uses |= rather than ||, so all three updates run even after an earlier one
			// reports a change.
			bool changed = false;
			changed |= UpdateParameters();
			changed |= UpdateReturnType();
			changed |= RemoveInvalidMembers();
			return changed;
		}

		private bool UpdateParameters()
		{
			// With no microflow the identifier list stays empty, so every existing parameter,
			// including null entries, is removed below.
			var microflowParameterIds = new List<MicroflowParameterIdentifier>();
			if (Microflow != null)
			{
				microflowParameterIds = Microflow.GetParameters()
				                                 .Select(p => (MicroflowParameterIdentifier) p.Identifier).ToList();
			}

			// remove obsolete parameters
			int removedParameters = parameters.RemoveAll(p => p == null || !microflowParameterIds.Contains(p.ParameterId));

			// add missing parameters
			IEnumerable<MicroflowParameterIdentifier> missingParameterIds = microflowParameterIds
				.Where(identifier => parameters.All(p => p.ParameterId != identifier));
			IEnumerable<PublishedParameter> missingParameters = missingParameterIds.Select(identifier => new PublishedParameter(this, identifier));
			// A change is reported if any parameter was removed or if the count grew after the
			// missing ones were appended.
			int oldCount = parameters.Count;
			parameters.AddRange(missingParameters);

			return removedParameters > 0 || parameters.Count > oldCount;
		}

		private bool UpdateReturnType()
		{
			// Types are compared by their string form. For example, a microflow return type
			// changed from String to Integer gives different strings, so the method returns true.
			string oldReturnType = ReturnType.ToString();
			ReturnType = Microflow != null ? DataType.FromDataType(Microflow.ReturnType) : defaultReturnType;
			return oldReturnType != ReturnType.ToString();
		}

		private bool RemoveInvalidMembers()
		{
			bool removedMembers = false;

			// A parameter whose type is no longer an object or list loses all its members;
			// otherwise its members are pruned against its current entity.
			foreach (PublishedParameter parameter in parameters)
			{
				if (!parameter.Type.IsObjectOrList)
				{
					removedMembers |= parameter.Members.Any();
					parameter.Members.Clear();
				}
				else
				{
					IEntity entity = parameter.Type.Entity;
					if (entity != null)
					{
						removedMembers |= RemoveInvalidMembers(parameter.Members, entity);
					}
				}
			}

			// The return members follow the same rule as the parameters, based on the current
			// ReturnType.
			if (!ReturnType.IsObjectOrList)
			{
				removedMembers |= returnMembers.Any();
				returnMembers.Clear();
			}
			else
			{
				IEntity entity = ReturnType.Entity;
				if (entity != null)
				{
					removedMembers |= RemoveInvalidMembers(returnMembers, entity);
				}
			}

			return removedMembers;
		}

		/// <summary>
		/// Drops members that are not valid for the entity, then recurses into each remaining
		/// association's child members using the entity on the association's other side. It returns
		/// true if any level removed something.
		/// </summary>
		private bool RemoveInvalidMembers(IList<DataMember> members, IEntity entity)
		{
			// remove invalid
			int removedMembers = members.RemoveAll(m => !m.IsValid(entity));
			bool removed = (removedMembers > 0);

			// recursively for child assocs
			IEnumerable<DataAssociation> assocs = members.OfType<DataAssociation>();
			foreach (DataAssociation assoc in assocs)
			{
				// The other side is taken relative to the current entity; when it is null, that
				// association's subtree is not checked.
				IEntity other = assoc.Association.OtherSide(entity);
				if (other != null)
				{
					removed |= RemoveInvalidMembers(assoc.ChildMembers, other);
				}
			}

			return removed;
		}

		public bool AvailableAsAppService
		{
			get
			{
				// DataType.IsBinary is relevant because it includes Binary% and Graphic% Enumerations, which would still be problematic
				var parameterAttributes = returnMembers.SelectMany(member => member.AllMembers).Concat(
					parameters.SelectMany(parameter => parameter.AllMembers)).OfType<DataAttribute>();
				// True only when no attribute anywhere in the return or parameter member trees is
				// binary; with no attributes, All yields true.
				return parameterAttributes.All(attr => !DataType.FromAttribute(attr.Attribute).IsBinary);
			}
		}

		public string GetDescription(bool includeName, bool lower, bool includeContainer = false)
		{
			var result = Caption;
			if (IsAppService)
			{
				// Example: caption "Get Order" in version 3 of an app service gives "Get Order
				// (version 3)".
				result += String.Format(" (version {0})", Container.VersionNumber);
			}
			return result;
		}

		public void SetIsLockedByContract(bool isLockedByContract)
		{
			// Turning the lock on recomputes the element name and return type from the microflow
			// and stores them as the contract values. Turning it off leaves the old snapshot in
			// place.
			IsLockedByContract = isLockedByContract;
			if (isLockedByContract)
			{
				// reset contract return type
				UpdateReturnElementName();
				UpdateReturnType();
				ReturnTypeNameByContract = ReturnType.ToString(false);
				ReturnElementNameByContract = ReturnElementName;
			}

			// The lock is passed to each parameter and to each top-level return member.
			foreach (PublishedParameter param in Parameters)
			{
				param.SetIsLockedByContract(isLockedByContract);
			}

			foreach (DataMember member in returnMembers)
			{
				member.SetIsLockedByContract(isLockedByContract);
			}
		}
	}
}
