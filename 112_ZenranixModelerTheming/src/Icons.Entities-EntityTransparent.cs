/*
 * Exposes the entity-related images of the theming Icons class as static properties and maps an
 * IconSize value to the matching image. Most icon names get six properties: a Raw image, a Normal
 * image with no suffix, and Unscaled, Half, OneAndAHalf and Double variants. Each getter returns
 * the Value of its paired lazy_ field. For every icon except EntityTransparent, a WithSize method
 * switches over five IconSize members and returns one of those properties, throwing
 * NotSupportedException for any other value. No state is kept here beyond those fields, so the
 * methods can be called in any order.
 */
namespace Zenranix.Modeler.Theming
{
	using System;
	using System.Drawing;

	public partial class Icons
	{
		#region Entities
		/// <summary>
		/// Picks the Entities image for a requested size by returning one of the five size-specific
		/// properties. No image is built or resized in this method, so the cost of a call is
		/// whatever the chosen property's getter does.
		/// </summary>
		public static System.Drawing.Image EntitiesWithSize(IconSize iconSize)
		{
			// The switch covers exactly Half, Normal, NormalUnscaled, OneAndAHalf and Double. Any
			// other IconSize value, such as an integer cast to the enum, falls to the default
			// branch.
			switch (iconSize)
			{
				case IconSize.Half:             return Entities_Half;
				// Normal maps to the property without a suffix, not to the _Raw one. No WithSize
				// method in this region ever returns a _Raw image.
				case IconSize.Normal:           return Entities;
				// NormalUnscaled is the only enum member whose name differs from its property
				// suffix: it maps to the _Unscaled property.
				case IconSize.NormalUnscaled:   return Entities_Unscaled;
				case IconSize.OneAndAHalf:      return Entities_OneAndAHalf;
				case IconSize.Double:           return Entities_Double;
				// Throws rather than falling back to Normal, so an unsupported size surfaces at
				// the call site. The message embeds the method name and the enum value; an
				// undefined value of 7 gives "EntitiesWithSize does not support size 7".
				default: throw new NotSupportedException(string.Format("EntitiesWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The Raw variant can be reached only through this property, because none of the WithSize
		/// selectors pick it.
		/// </summary>
		public static System.Drawing.Image EntitiesDelete_Raw { get { return lazy_EntitiesDelete_Raw.Value; } }
		/// <summary>
		/// Each getter only forwards to the Value of its paired lazy_ field. Any loading, caching
		/// or scaling of the image is governed by that field, not by this property.
		/// </summary>
		public static System.Drawing.Image EntitiesDelete { get { return lazy_EntitiesDelete.Value; } }
		public static System.Drawing.Image EntitiesDelete_Unscaled { get { return lazy_EntitiesDelete_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesDelete_Half { get { return lazy_EntitiesDelete_Half.Value; } }
		/// <summary>
		/// The OneAndAHalf and Double properties are what the selector below returns for the two
		/// enlarged sizes.
		/// </summary>
		public static System.Drawing.Image EntitiesDelete_OneAndAHalf { get { return lazy_EntitiesDelete_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesDelete_Double { get { return lazy_EntitiesDelete_Double.Value; } }

		/// <summary>
		/// Applies the same five-way mapping as EntitiesWithSize to the EntitiesDelete properties
		/// just above. When the set of sizes changes, keep every selector in this region in step
		/// with it.
		/// </summary>
		public static System.Drawing.Image EntitiesDeleteWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesDelete_Half;
				case IconSize.Normal:           return EntitiesDelete;
				case IconSize.NormalUnscaled:   return EntitiesDelete_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesDelete_OneAndAHalf;
				case IconSize.Double:           return EntitiesDelete_Double;
				// The message names EntitiesDeleteWithSize itself, so the exception shows which
				// selector received the unsupported value even without a stack trace.
				default: throw new NotSupportedException(string.Format("EntitiesDeleteWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The Derived variants follow the same six-property layout: Raw, Normal, Unscaled, Half,
		/// OneAndAHalf and Double.
		/// </summary>
		public static System.Drawing.Image EntitiesDerived_Raw { get { return lazy_EntitiesDerived_Raw.Value; } }
		public static System.Drawing.Image EntitiesDerived { get { return lazy_EntitiesDerived.Value; } }
		public static System.Drawing.Image EntitiesDerived_Unscaled { get { return lazy_EntitiesDerived_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesDerived_Half { get { return lazy_EntitiesDerived_Half.Value; } }
		public static System.Drawing.Image EntitiesDerived_OneAndAHalf { get { return lazy_EntitiesDerived_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesDerived_Double { get { return lazy_EntitiesDerived_Double.Value; } }

		/// <summary>
		/// Selector for EntitiesDerived. Each call goes back through the property, so it returns
		/// whatever that property yields at the moment of the call; nothing is remembered between
		/// calls.
		/// </summary>
		public static System.Drawing.Image EntitiesDerivedWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesDerived_Half;
				case IconSize.Normal:           return EntitiesDerived;
				case IconSize.NormalUnscaled:   return EntitiesDerived_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesDerived_OneAndAHalf;
				case IconSize.Double:           return EntitiesDerived_Double;
				// Reached for any IconSize outside the five handled cases. If a member is added to
				// IconSize without a matching case, that member lands here and throws.
				default: throw new NotSupportedException(string.Format("EntitiesDerivedWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntitiesEdit properties use the same naming pattern, in which the suffix after the
		/// underscore selects the size variant.
		/// </summary>
		public static System.Drawing.Image EntitiesEdit_Raw { get { return lazy_EntitiesEdit_Raw.Value; } }
		public static System.Drawing.Image EntitiesEdit { get { return lazy_EntitiesEdit.Value; } }
		public static System.Drawing.Image EntitiesEdit_Unscaled { get { return lazy_EntitiesEdit_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesEdit_Half { get { return lazy_EntitiesEdit_Half.Value; } }
		public static System.Drawing.Image EntitiesEdit_OneAndAHalf { get { return lazy_EntitiesEdit_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesEdit_Double { get { return lazy_EntitiesEdit_Double.Value; } }

		/// <summary>
		/// Maps an IconSize to an EntitiesEdit variant. The case order has no effect, because each
		/// case returns directly.
		/// </summary>
		public static System.Drawing.Image EntitiesEditWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesEdit_Half;
				// Normal returns EntitiesEdit, the unsuffixed property. It is distinct from
				// EntitiesEdit_Unscaled, which is returned for NormalUnscaled.
				case IconSize.Normal:           return EntitiesEdit;
				case IconSize.NormalUnscaled:   return EntitiesEdit_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesEdit_OneAndAHalf;
				case IconSize.Double:           return EntitiesEdit_Double;
				default: throw new NotSupportedException(string.Format("EntitiesEditWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// ListAggregate images: six properties, each forwarding to a lazy_EntitiesListAggregate
		/// field with the same suffix.
		/// </summary>
		public static System.Drawing.Image EntitiesListAggregate_Raw { get { return lazy_EntitiesListAggregate_Raw.Value; } }
		public static System.Drawing.Image EntitiesListAggregate { get { return lazy_EntitiesListAggregate.Value; } }
		public static System.Drawing.Image EntitiesListAggregate_Unscaled { get { return lazy_EntitiesListAggregate_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesListAggregate_Half { get { return lazy_EntitiesListAggregate_Half.Value; } }
		public static System.Drawing.Image EntitiesListAggregate_OneAndAHalf { get { return lazy_EntitiesListAggregate_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesListAggregate_Double { get { return lazy_EntitiesListAggregate_Double.Value; } }

		/// <summary>
		/// Selector for the ListAggregate icon. Half gives the _Half property and Double gives the
		/// _Double property, with no arithmetic on the enum value.
		/// </summary>
		public static System.Drawing.Image EntitiesListAggregateWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesListAggregate_Half;
				case IconSize.Normal:           return EntitiesListAggregate;
				case IconSize.NormalUnscaled:   return EntitiesListAggregate_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesListAggregate_OneAndAHalf;
				case IconSize.Double:           return EntitiesListAggregate_Double;
				// For an unsupported value, the exception is raised before any property is read,
				// so no image field is touched on this path.
				default: throw new NotSupportedException(string.Format("EntitiesListAggregateWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The ListComparison variants share the suffix scheme of the blocks above, so a caller can
		/// swap icon names without changing how sizes are chosen.
		/// </summary>
		public static System.Drawing.Image EntitiesListComparison_Raw { get { return lazy_EntitiesListComparison_Raw.Value; } }
		public static System.Drawing.Image EntitiesListComparison { get { return lazy_EntitiesListComparison.Value; } }
		public static System.Drawing.Image EntitiesListComparison_Unscaled { get { return lazy_EntitiesListComparison_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesListComparison_Half { get { return lazy_EntitiesListComparison_Half.Value; } }
		public static System.Drawing.Image EntitiesListComparison_OneAndAHalf { get { return lazy_EntitiesListComparison_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesListComparison_Double { get { return lazy_EntitiesListComparison_Double.Value; } }

		/// <summary>
		/// Selects a ListComparison image. Because every case returns a property, a change to one
		/// getter's backing field changes what this method returns for that size too.
		/// </summary>
		public static System.Drawing.Image EntitiesListComparisonWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesListComparison_Half;
				case IconSize.Normal:           return EntitiesListComparison;
				case IconSize.NormalUnscaled:   return EntitiesListComparison_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesListComparison_OneAndAHalf;
				case IconSize.Double:           return EntitiesListComparison_Double;
				default: throw new NotSupportedException(string.Format("EntitiesListComparisonWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The ListCreate image properties each return their lazy field's Value unchanged.
		/// </summary>
		public static System.Drawing.Image EntitiesListCreate_Raw { get { return lazy_EntitiesListCreate_Raw.Value; } }
		public static System.Drawing.Image EntitiesListCreate { get { return lazy_EntitiesListCreate.Value; } }
		public static System.Drawing.Image EntitiesListCreate_Unscaled { get { return lazy_EntitiesListCreate_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesListCreate_Half { get { return lazy_EntitiesListCreate_Half.Value; } }
		public static System.Drawing.Image EntitiesListCreate_OneAndAHalf { get { return lazy_EntitiesListCreate_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesListCreate_Double { get { return lazy_EntitiesListCreate_Double.Value; } }

		/// <summary>
		/// Maps the five supported IconSize members onto the ListCreate properties. Sizes are
		/// matched by enum member, not by numeric value, so reordering the enum does not change the
		/// mapping.
		/// </summary>
		public static System.Drawing.Image EntitiesListCreateWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesListCreate_Half;
				case IconSize.Normal:           return EntitiesListCreate;
				case IconSize.NormalUnscaled:   return EntitiesListCreate_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesListCreate_OneAndAHalf;
				case IconSize.Double:           return EntitiesListCreate_Double;
				// The default case is the only exit that does not return an image. Callers that
				// pass sizes from outside the five known members must expect
				// NotSupportedException.
				default: throw new NotSupportedException(string.Format("EntitiesListCreateWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The RetrieveList properties follow the shared six-variant layout.
		/// </summary>
		public static System.Drawing.Image EntitiesRetrieveList_Raw { get { return lazy_EntitiesRetrieveList_Raw.Value; } }
		public static System.Drawing.Image EntitiesRetrieveList { get { return lazy_EntitiesRetrieveList.Value; } }
		public static System.Drawing.Image EntitiesRetrieveList_Unscaled { get { return lazy_EntitiesRetrieveList_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesRetrieveList_Half { get { return lazy_EntitiesRetrieveList_Half.Value; } }
		public static System.Drawing.Image EntitiesRetrieveList_OneAndAHalf { get { return lazy_EntitiesRetrieveList_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesRetrieveList_Double { get { return lazy_EntitiesRetrieveList_Double.Value; } }

		/// <summary>
		/// Selector for RetrieveList. With IconSize.OneAndAHalf, the call passes the Half and
		/// Normal cases and returns EntitiesRetrieveList_OneAndAHalf.
		/// </summary>
		public static System.Drawing.Image EntitiesRetrieveListWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesRetrieveList_Half;
				case IconSize.Normal:           return EntitiesRetrieveList;
				case IconSize.NormalUnscaled:   return EntitiesRetrieveList_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesRetrieveList_OneAndAHalf;
				case IconSize.Double:           return EntitiesRetrieveList_Double;
				default: throw new NotSupportedException(string.Format("EntitiesRetrieveListWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The Rollback images for the plural Entities group are separate properties from the
		/// singular EntityRollback set further down.
		/// </summary>
		public static System.Drawing.Image EntitiesRollback_Raw { get { return lazy_EntitiesRollback_Raw.Value; } }
		public static System.Drawing.Image EntitiesRollback { get { return lazy_EntitiesRollback.Value; } }
		public static System.Drawing.Image EntitiesRollback_Unscaled { get { return lazy_EntitiesRollback_Unscaled.Value; } }
		public static System.Drawing.Image EntitiesRollback_Half { get { return lazy_EntitiesRollback_Half.Value; } }
		public static System.Drawing.Image EntitiesRollback_OneAndAHalf { get { return lazy_EntitiesRollback_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntitiesRollback_Double { get { return lazy_EntitiesRollback_Double.Value; } }

		/// <summary>
		/// Returns an EntitiesRollback variant by size. Its cases mirror the other selectors
		/// exactly.
		/// </summary>
		public static System.Drawing.Image EntitiesRollbackWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntitiesRollback_Half;
				case IconSize.Normal:           return EntitiesRollback;
				case IconSize.NormalUnscaled:   return EntitiesRollback_Unscaled;
				case IconSize.OneAndAHalf:      return EntitiesRollback_OneAndAHalf;
				case IconSize.Double:           return EntitiesRollback_Double;
				default: throw new NotSupportedException(string.Format("EntitiesRollbackWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The singular Entity icon starts here, with the same Raw, Normal, Unscaled, Half,
		/// OneAndAHalf and Double variants.
		/// </summary>
		public static System.Drawing.Image Entity_Raw { get { return lazy_Entity_Raw.Value; } }
		public static System.Drawing.Image Entity { get { return lazy_Entity.Value; } }
		public static System.Drawing.Image Entity_Unscaled { get { return lazy_Entity_Unscaled.Value; } }
		public static System.Drawing.Image Entity_Half { get { return lazy_Entity_Half.Value; } }
		public static System.Drawing.Image Entity_OneAndAHalf { get { return lazy_Entity_OneAndAHalf.Value; } }
		public static System.Drawing.Image Entity_Double { get { return lazy_Entity_Double.Value; } }

		/// <summary>
		/// Selector for the base Entity icon. NormalUnscaled returns Entity_Unscaled, not Entity.
		/// </summary>
		public static System.Drawing.Image EntityWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return Entity_Half;
				case IconSize.Normal:           return Entity;
				case IconSize.NormalUnscaled:   return Entity_Unscaled;
				case IconSize.OneAndAHalf:      return Entity_OneAndAHalf;
				case IconSize.Double:           return Entity_Double;
				// Raises NotSupportedException with "EntityWithSize" in the text. The value is
				// formatted through string.Format, so a defined member prints its name.
				default: throw new NotSupportedException(string.Format("EntityWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityCast properties forward to their lazy_EntityCast fields.
		/// </summary>
		public static System.Drawing.Image EntityCast_Raw { get { return lazy_EntityCast_Raw.Value; } }
		public static System.Drawing.Image EntityCast { get { return lazy_EntityCast.Value; } }
		public static System.Drawing.Image EntityCast_Unscaled { get { return lazy_EntityCast_Unscaled.Value; } }
		public static System.Drawing.Image EntityCast_Half { get { return lazy_EntityCast_Half.Value; } }
		public static System.Drawing.Image EntityCast_OneAndAHalf { get { return lazy_EntityCast_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityCast_Double { get { return lazy_EntityCast_Double.Value; } }

		/// <summary>
		/// Maps an IconSize to an EntityCast variant in the same way as the other selectors.
		/// </summary>
		public static System.Drawing.Image EntityCastWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityCast_Half;
				case IconSize.Normal:           return EntityCast;
				case IconSize.NormalUnscaled:   return EntityCast_Unscaled;
				case IconSize.OneAndAHalf:      return EntityCast_OneAndAHalf;
				case IconSize.Double:           return EntityCast_Double;
				default: throw new NotSupportedException(string.Format("EntityCastWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityCommit variants sit beside the EntityRollback set below but are independent
		/// images with their own backing fields.
		/// </summary>
		public static System.Drawing.Image EntityCommit_Raw { get { return lazy_EntityCommit_Raw.Value; } }
		public static System.Drawing.Image EntityCommit { get { return lazy_EntityCommit.Value; } }
		public static System.Drawing.Image EntityCommit_Unscaled { get { return lazy_EntityCommit_Unscaled.Value; } }
		public static System.Drawing.Image EntityCommit_Half { get { return lazy_EntityCommit_Half.Value; } }
		public static System.Drawing.Image EntityCommit_OneAndAHalf { get { return lazy_EntityCommit_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityCommit_Double { get { return lazy_EntityCommit_Double.Value; } }

		/// <summary>
		/// Selector for EntityCommit. A Double request returns EntityCommit_Double.
		/// </summary>
		public static System.Drawing.Image EntityCommitWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityCommit_Half;
				case IconSize.Normal:           return EntityCommit;
				case IconSize.NormalUnscaled:   return EntityCommit_Unscaled;
				case IconSize.OneAndAHalf:      return EntityCommit_OneAndAHalf;
				case IconSize.Double:           return EntityCommit_Double;
				default: throw new NotSupportedException(string.Format("EntityCommitWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityCreateChange properties keep the usual six-variant layout.
		/// </summary>
		public static System.Drawing.Image EntityCreateChange_Raw { get { return lazy_EntityCreateChange_Raw.Value; } }
		public static System.Drawing.Image EntityCreateChange { get { return lazy_EntityCreateChange.Value; } }
		public static System.Drawing.Image EntityCreateChange_Unscaled { get { return lazy_EntityCreateChange_Unscaled.Value; } }
		public static System.Drawing.Image EntityCreateChange_Half { get { return lazy_EntityCreateChange_Half.Value; } }
		public static System.Drawing.Image EntityCreateChange_OneAndAHalf { get { return lazy_EntityCreateChange_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityCreateChange_Double { get { return lazy_EntityCreateChange_Double.Value; } }

		/// <summary>
		/// Chooses an EntityCreateChange image by size. The unsupported-size path throws instead of
		/// returning null.
		/// </summary>
		public static System.Drawing.Image EntityCreateChangeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityCreateChange_Half;
				case IconSize.Normal:           return EntityCreateChange;
				case IconSize.NormalUnscaled:   return EntityCreateChange_Unscaled;
				case IconSize.OneAndAHalf:      return EntityCreateChange_OneAndAHalf;
				case IconSize.Double:           return EntityCreateChange_Double;
				default: throw new NotSupportedException(string.Format("EntityCreateChangeWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityDebuggerObject images forward to lazy fields named with the same suffixes.
		/// </summary>
		public static System.Drawing.Image EntityDebuggerObject_Raw { get { return lazy_EntityDebuggerObject_Raw.Value; } }
		public static System.Drawing.Image EntityDebuggerObject { get { return lazy_EntityDebuggerObject.Value; } }
		public static System.Drawing.Image EntityDebuggerObject_Unscaled { get { return lazy_EntityDebuggerObject_Unscaled.Value; } }
		public static System.Drawing.Image EntityDebuggerObject_Half { get { return lazy_EntityDebuggerObject_Half.Value; } }
		public static System.Drawing.Image EntityDebuggerObject_OneAndAHalf { get { return lazy_EntityDebuggerObject_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityDebuggerObject_Double { get { return lazy_EntityDebuggerObject_Double.Value; } }

		/// <summary>
		/// Selector for EntityDebuggerObject. Only the five listed sizes produce an image.
		/// </summary>
		public static System.Drawing.Image EntityDebuggerObjectWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityDebuggerObject_Half;
				case IconSize.Normal:           return EntityDebuggerObject;
				case IconSize.NormalUnscaled:   return EntityDebuggerObject_Unscaled;
				case IconSize.OneAndAHalf:      return EntityDebuggerObject_OneAndAHalf;
				case IconSize.Double:           return EntityDebuggerObject_Double;
				default: throw new NotSupportedException(string.Format("EntityDebuggerObjectWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// These singular EntityDelete properties are distinct from the plural EntitiesDelete set
		/// near the top of the region.
		/// </summary>
		public static System.Drawing.Image EntityDelete_Raw { get { return lazy_EntityDelete_Raw.Value; } }
		public static System.Drawing.Image EntityDelete { get { return lazy_EntityDelete.Value; } }
		public static System.Drawing.Image EntityDelete_Unscaled { get { return lazy_EntityDelete_Unscaled.Value; } }
		public static System.Drawing.Image EntityDelete_Half { get { return lazy_EntityDelete_Half.Value; } }
		public static System.Drawing.Image EntityDelete_OneAndAHalf { get { return lazy_EntityDelete_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityDelete_Double { get { return lazy_EntityDelete_Double.Value; } }

		/// <summary>
		/// Returns an EntityDelete variant. Passing IconSize.Half returns EntityDelete_Half.
		/// </summary>
		public static System.Drawing.Image EntityDeleteWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityDelete_Half;
				case IconSize.Normal:           return EntityDelete;
				case IconSize.NormalUnscaled:   return EntityDelete_Unscaled;
				case IconSize.OneAndAHalf:      return EntityDelete_OneAndAHalf;
				case IconSize.Double:           return EntityDelete_Double;
				default: throw new NotSupportedException(string.Format("EntityDeleteWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityDerivedDebugger properties follow the same pattern as the other icons.
		/// </summary>
		public static System.Drawing.Image EntityDerivedDebugger_Raw { get { return lazy_EntityDerivedDebugger_Raw.Value; } }
		public static System.Drawing.Image EntityDerivedDebugger { get { return lazy_EntityDerivedDebugger.Value; } }
		public static System.Drawing.Image EntityDerivedDebugger_Unscaled { get { return lazy_EntityDerivedDebugger_Unscaled.Value; } }
		public static System.Drawing.Image EntityDerivedDebugger_Half { get { return lazy_EntityDerivedDebugger_Half.Value; } }
		public static System.Drawing.Image EntityDerivedDebugger_OneAndAHalf { get { return lazy_EntityDerivedDebugger_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityDerivedDebugger_Double { get { return lazy_EntityDerivedDebugger_Double.Value; } }

		/// <summary>
		/// Size selector for EntityDerivedDebugger, with the same mapping as every other WithSize
		/// method here.
		/// </summary>
		public static System.Drawing.Image EntityDerivedDebuggerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityDerivedDebugger_Half;
				case IconSize.Normal:           return EntityDerivedDebugger;
				case IconSize.NormalUnscaled:   return EntityDerivedDebugger_Unscaled;
				case IconSize.OneAndAHalf:      return EntityDerivedDebugger_OneAndAHalf;
				case IconSize.Double:           return EntityDerivedDebugger_Double;
				default: throw new NotSupportedException(string.Format("EntityDerivedDebuggerWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The singular EntityEdit variants are kept separate from the plural EntitiesEdit set.
		/// </summary>
		public static System.Drawing.Image EntityEdit_Raw { get { return lazy_EntityEdit_Raw.Value; } }
		public static System.Drawing.Image EntityEdit { get { return lazy_EntityEdit.Value; } }
		public static System.Drawing.Image EntityEdit_Unscaled { get { return lazy_EntityEdit_Unscaled.Value; } }
		public static System.Drawing.Image EntityEdit_Half { get { return lazy_EntityEdit_Half.Value; } }
		public static System.Drawing.Image EntityEdit_OneAndAHalf { get { return lazy_EntityEdit_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityEdit_Double { get { return lazy_EntityEdit_Double.Value; } }

		/// <summary>
		/// Maps an IconSize to EntityEdit. NormalUnscaled returns the _Unscaled property.
		/// </summary>
		public static System.Drawing.Image EntityEditWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityEdit_Half;
				case IconSize.Normal:           return EntityEdit;
				case IconSize.NormalUnscaled:   return EntityEdit_Unscaled;
				case IconSize.OneAndAHalf:      return EntityEdit_OneAndAHalf;
				case IconSize.Double:           return EntityEdit_Double;
				default: throw new NotSupportedException(string.Format("EntityEditWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityNonPersistable properties each return their lazy field's Value.
		/// </summary>
		public static System.Drawing.Image EntityNonPersistable_Raw { get { return lazy_EntityNonPersistable_Raw.Value; } }
		public static System.Drawing.Image EntityNonPersistable { get { return lazy_EntityNonPersistable.Value; } }
		public static System.Drawing.Image EntityNonPersistable_Unscaled { get { return lazy_EntityNonPersistable_Unscaled.Value; } }
		public static System.Drawing.Image EntityNonPersistable_Half { get { return lazy_EntityNonPersistable_Half.Value; } }
		public static System.Drawing.Image EntityNonPersistable_OneAndAHalf { get { return lazy_EntityNonPersistable_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityNonPersistable_Double { get { return lazy_EntityNonPersistable_Double.Value; } }

		/// <summary>
		/// Selector for EntityNonPersistable. Values outside the five cases reach the default
		/// branch.
		/// </summary>
		public static System.Drawing.Image EntityNonPersistableWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityNonPersistable_Half;
				case IconSize.Normal:           return EntityNonPersistable;
				case IconSize.NormalUnscaled:   return EntityNonPersistable_Unscaled;
				case IconSize.OneAndAHalf:      return EntityNonPersistable_OneAndAHalf;
				case IconSize.Double:           return EntityNonPersistable_Double;
				default: throw new NotSupportedException(string.Format("EntityNonPersistableWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityRemote variants are separate from the EntityRemoteAdd set that follows,
		/// despite the shared prefix.
		/// </summary>
		public static System.Drawing.Image EntityRemote_Raw { get { return lazy_EntityRemote_Raw.Value; } }
		public static System.Drawing.Image EntityRemote { get { return lazy_EntityRemote.Value; } }
		public static System.Drawing.Image EntityRemote_Unscaled { get { return lazy_EntityRemote_Unscaled.Value; } }
		public static System.Drawing.Image EntityRemote_Half { get { return lazy_EntityRemote_Half.Value; } }
		public static System.Drawing.Image EntityRemote_OneAndAHalf { get { return lazy_EntityRemote_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityRemote_Double { get { return lazy_EntityRemote_Double.Value; } }

		/// <summary>
		/// Returns an EntityRemote image by size.
		/// </summary>
		public static System.Drawing.Image EntityRemoteWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityRemote_Half;
				case IconSize.Normal:           return EntityRemote;
				case IconSize.NormalUnscaled:   return EntityRemote_Unscaled;
				case IconSize.OneAndAHalf:      return EntityRemote_OneAndAHalf;
				case IconSize.Double:           return EntityRemote_Double;
				default: throw new NotSupportedException(string.Format("EntityRemoteWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityRemoteAdd properties forward to lazy_EntityRemoteAdd fields with matching
		/// suffixes.
		/// </summary>
		public static System.Drawing.Image EntityRemoteAdd_Raw { get { return lazy_EntityRemoteAdd_Raw.Value; } }
		public static System.Drawing.Image EntityRemoteAdd { get { return lazy_EntityRemoteAdd.Value; } }
		public static System.Drawing.Image EntityRemoteAdd_Unscaled { get { return lazy_EntityRemoteAdd_Unscaled.Value; } }
		public static System.Drawing.Image EntityRemoteAdd_Half { get { return lazy_EntityRemoteAdd_Half.Value; } }
		public static System.Drawing.Image EntityRemoteAdd_OneAndAHalf { get { return lazy_EntityRemoteAdd_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityRemoteAdd_Double { get { return lazy_EntityRemoteAdd_Double.Value; } }

		/// <summary>
		/// Selector for EntityRemoteAdd. Double returns EntityRemoteAdd_Double.
		/// </summary>
		public static System.Drawing.Image EntityRemoteAddWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityRemoteAdd_Half;
				case IconSize.Normal:           return EntityRemoteAdd;
				case IconSize.NormalUnscaled:   return EntityRemoteAdd_Unscaled;
				case IconSize.OneAndAHalf:      return EntityRemoteAdd_OneAndAHalf;
				case IconSize.Double:           return EntityRemoteAdd_Double;
				default: throw new NotSupportedException(string.Format("EntityRemoteAddWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The EntityRetrieveObject properties keep the standard six-variant layout.
		/// </summary>
		public static System.Drawing.Image EntityRetrieveObject_Raw { get { return lazy_EntityRetrieveObject_Raw.Value; } }
		public static System.Drawing.Image EntityRetrieveObject { get { return lazy_EntityRetrieveObject.Value; } }
		public static System.Drawing.Image EntityRetrieveObject_Unscaled { get { return lazy_EntityRetrieveObject_Unscaled.Value; } }
		public static System.Drawing.Image EntityRetrieveObject_Half { get { return lazy_EntityRetrieveObject_Half.Value; } }
		public static System.Drawing.Image EntityRetrieveObject_OneAndAHalf { get { return lazy_EntityRetrieveObject_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityRetrieveObject_Double { get { return lazy_EntityRetrieveObject_Double.Value; } }

		/// <summary>
		/// Chooses an EntityRetrieveObject variant. The mapping is identical to the other
		/// selectors.
		/// </summary>
		public static System.Drawing.Image EntityRetrieveObjectWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityRetrieveObject_Half;
				case IconSize.Normal:           return EntityRetrieveObject;
				case IconSize.NormalUnscaled:   return EntityRetrieveObject_Unscaled;
				case IconSize.OneAndAHalf:      return EntityRetrieveObject_OneAndAHalf;
				case IconSize.Double:           return EntityRetrieveObject_Double;
				default: throw new NotSupportedException(string.Format("EntityRetrieveObjectWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// The singular EntityRollback set is independent of the plural EntitiesRollback properties
		/// above.
		/// </summary>
		public static System.Drawing.Image EntityRollback_Raw { get { return lazy_EntityRollback_Raw.Value; } }
		public static System.Drawing.Image EntityRollback { get { return lazy_EntityRollback.Value; } }
		public static System.Drawing.Image EntityRollback_Unscaled { get { return lazy_EntityRollback_Unscaled.Value; } }
		public static System.Drawing.Image EntityRollback_Half { get { return lazy_EntityRollback_Half.Value; } }
		public static System.Drawing.Image EntityRollback_OneAndAHalf { get { return lazy_EntityRollback_OneAndAHalf.Value; } }
		public static System.Drawing.Image EntityRollback_Double { get { return lazy_EntityRollback_Double.Value; } }

		/// <summary>
		/// Size selector for EntityRollback. An unsupported value throws with
		/// "EntityRollbackWithSize" in the message.
		/// </summary>
		public static System.Drawing.Image EntityRollbackWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:             return EntityRollback_Half;
				case IconSize.Normal:           return EntityRollback;
				case IconSize.NormalUnscaled:   return EntityRollback_Unscaled;
				case IconSize.OneAndAHalf:      return EntityRollback_OneAndAHalf;
				case IconSize.Double:           return EntityRollback_Double;
				default: throw new NotSupportedException(string.Format("EntityRollbackWithSize does not support size {0}", iconSize));
			}
		}
		
		/// <summary>
		/// EntityTransparent exposes only Raw, Normal, Unscaled and Half properties, and no
		/// WithSize method maps an IconSize to them. Callers choose one of these four properties
		/// directly by name.
		/// </summary>
		public static System.Drawing.Image EntityTransparent_Raw { get { return lazy_EntityTransparent_Raw.Value; } }
		public static System.Drawing.Image EntityTransparent { get { return lazy_EntityTransparent.Value; } }
		public static System.Drawing.Image EntityTransparent_Unscaled { get { return lazy_EntityTransparent_Unscaled.Value; } }
		/// <summary>
		/// Half is the last variant declared for EntityTransparent, so a request for a OneAndAHalf
		/// or Double version of this icon has no property to resolve to.
		/// </summary>
		public static System.Drawing.Image EntityTransparent_Half { get { return lazy_EntityTransparent_Half.Value; } }
		#endregion
	}
}
