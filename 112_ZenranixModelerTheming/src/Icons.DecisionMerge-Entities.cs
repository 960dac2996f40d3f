/*
 * Serves a set of icon images as static Image properties on the Icons class. Each icon has up to
 * six variant properties: _Raw, the unsuffixed one, _Unscaled, _Half, _OneAndAHalf and _Double.
 * Each getter returns the Value of the static field with the same name prefixed lazy_, adding no
 * copying, checks or state of its own. Most icons also have a WithSize method that turns an
 * IconSize into one of the five sized variants by reading those same properties, and throws
 * NotSupportedException for any other value. No WithSize method ever returns a _Raw variant, and
 * the members can be called in any order since they share nothing but the lazy_ fields.
 */
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// Returns lazy_DecisionMerge_Double.Value unchanged; DecisionMergeWithSize hands back this
		/// property for IconSize.Double.
		/// </summary>
		public static Image DecisionMerge_Double
		{
			get
			{
				return Icons.lazy_DecisionMerge_Double.Value;
			}
		}
		/// <summary>
		/// Maps an IconSize to one DecisionMerge variant: Half to _Half, Normal to the unsuffixed
		/// DecisionMerge, NormalUnscaled to _Unscaled, OneAndAHalf to _OneAndAHalf and Double to
		/// _Double. It reads the public properties rather than the lazy_ fields, so its result
		/// always matches a direct property read of the same variant.
		/// </summary>
		public static Image DecisionMergeWithSize(IconSize iconSize)
		{
			// Each case returns at once, so exactly one property is read per call and no case can
			// fall through into the next.
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DecisionMerge_Half;
			case IconSize.Normal:
				return Icons.DecisionMerge;
			case IconSize.NormalUnscaled:
				return Icons.DecisionMerge_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DecisionMerge_OneAndAHalf;
			case IconSize.Double:
				return Icons.DecisionMerge_Double;
			// Any IconSize value outside the five cases lands here, including an integer cast to
			// the enum. For example, (IconSize)42 gives the message "DecisionMergeWithSize does
			// not support size 42", because string.Format prints an undefined enum value as its
			// number.
			default:
				throw new System.NotSupportedException(string.Format("DecisionMergeWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// No case in DecisionObjectTypeWithSize returns this _Raw variant, so code that needs it
		/// must read this property directly.
		/// </summary>
		public static Image DecisionObjectType_Raw
		{
			get
			{
				return Icons.lazy_DecisionObjectType_Raw.Value;
			}
		}
		/// <summary>
		/// IconSize.Normal maps to this unsuffixed property, not to _Unscaled. The separate
		/// NormalUnscaled case is the one that returns DecisionObjectType_Unscaled.
		/// </summary>
		public static Image DecisionObjectType
		{
			get
			{
				return Icons.lazy_DecisionObjectType.Value;
			}
		}
		public static Image DecisionObjectType_Unscaled
		{
			get
			{
				return Icons.lazy_DecisionObjectType_Unscaled.Value;
			}
		}
		public static Image DecisionObjectType_Half
		{
			get
			{
				return Icons.lazy_DecisionObjectType_Half.Value;
			}
		}
		public static Image DecisionObjectType_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DecisionObjectType_OneAndAHalf.Value;
			}
		}
		public static Image DecisionObjectType_Double
		{
			get
			{
				return Icons.lazy_DecisionObjectType_Double.Value;
			}
		}
		/// <summary>
		/// Example: DecisionObjectTypeWithSize(IconSize.OneAndAHalf) reads
		/// DecisionObjectType_OneAndAHalf, which returns lazy_DecisionObjectType_OneAndAHalf.Value.
		/// No value is stored here, so each call repeats that lookup.
		/// </summary>
		public static Image DecisionObjectTypeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DecisionObjectType_Half;
			case IconSize.Normal:
				return Icons.DecisionObjectType;
			case IconSize.NormalUnscaled:
				return Icons.DecisionObjectType_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DecisionObjectType_OneAndAHalf;
			case IconSize.Double:
				return Icons.DecisionObjectType_Double;
			default:
				// The method name in this message is written out by hand. A block copied for a new
				// icon must change this string too, or the error will name the wrong method.
				throw new System.NotSupportedException(string.Format("DecisionObjectTypeWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Like every getter here, this one makes no null check. Whatever
		/// lazy_DeletedSmall_Raw.Value yields reaches the caller as is, and so does any exception
		/// thrown while it is produced.
		/// </summary>
		public static Image DeletedSmall_Raw
		{
			get
			{
				return Icons.lazy_DeletedSmall_Raw.Value;
			}
		}
		public static Image DeletedSmall
		{
			get
			{
				return Icons.lazy_DeletedSmall.Value;
			}
		}
		public static Image DeletedSmall_Unscaled
		{
			get
			{
				return Icons.lazy_DeletedSmall_Unscaled.Value;
			}
		}
		public static Image DeletedSmall_Half
		{
			get
			{
				return Icons.lazy_DeletedSmall_Half.Value;
			}
		}
		public static Image DeletedSmall_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DeletedSmall_OneAndAHalf.Value;
			}
		}
		public static Image DeletedSmall_Double
		{
			get
			{
				return Icons.lazy_DeletedSmall_Double.Value;
			}
		}
		/// <summary>
		/// The cases are listed in the order Half, Normal, NormalUnscaled, OneAndAHalf, Double, the
		/// same order every WithSize method here uses. In C# that order has no effect on which case
		/// matches, since the constants are distinct.
		/// </summary>
		public static Image DeletedSmallWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DeletedSmall_Half;
			case IconSize.Normal:
				return Icons.DeletedSmall;
			case IconSize.NormalUnscaled:
				return Icons.DeletedSmall_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DeletedSmall_OneAndAHalf;
			case IconSize.Double:
				return Icons.DeletedSmall_Double;
			// A size with no DeletedSmall variant ends the call with NotSupportedException instead
			// of returning null, so callers never have to test the result for a missing size.
			default:
				throw new System.NotSupportedException(string.Format("DeletedSmallWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Each DeploymentFailed variant has its own lazy_DeploymentFailed_ field. Changing one
		/// variant's field leaves the other five and DeploymentSucceeded untouched.
		/// </summary>
		public static Image DeploymentFailed_Raw
		{
			get
			{
				return Icons.lazy_DeploymentFailed_Raw.Value;
			}
		}
		public static Image DeploymentFailed
		{
			get
			{
				return Icons.lazy_DeploymentFailed.Value;
			}
		}
		public static Image DeploymentFailed_Unscaled
		{
			get
			{
				return Icons.lazy_DeploymentFailed_Unscaled.Value;
			}
		}
		public static Image DeploymentFailed_Half
		{
			get
			{
				return Icons.lazy_DeploymentFailed_Half.Value;
			}
		}
		public static Image DeploymentFailed_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DeploymentFailed_OneAndAHalf.Value;
			}
		}
		public static Image DeploymentFailed_Double
		{
			get
			{
				return Icons.lazy_DeploymentFailed_Double.Value;
			}
		}
		/// <summary>
		/// Example: DeploymentFailedWithSize(IconSize.Half) reads DeploymentFailed_Half, which
		/// returns lazy_DeploymentFailed_Half.Value.
		/// </summary>
		public static Image DeploymentFailedWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DeploymentFailed_Half;
			case IconSize.Normal:
				return Icons.DeploymentFailed;
			case IconSize.NormalUnscaled:
				return Icons.DeploymentFailed_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DeploymentFailed_OneAndAHalf;
			case IconSize.Double:
				return Icons.DeploymentFailed_Double;
			// Callers that pass an unhandled size must catch NotSupportedException; this method
			// raises no other exception of its own.
			default:
				throw new System.NotSupportedException(string.Format("DeploymentFailedWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// The DeploymentSucceeded group mirrors DeploymentFailed member for member, but every
		/// getter reads a lazy_DeploymentSucceeded_ field, so the two never share an image.
		/// </summary>
		public static Image DeploymentSucceeded_Raw
		{
			get
			{
				return Icons.lazy_DeploymentSucceeded_Raw.Value;
			}
		}
		public static Image DeploymentSucceeded
		{
			get
			{
				return Icons.lazy_DeploymentSucceeded.Value;
			}
		}
		public static Image DeploymentSucceeded_Unscaled
		{
			get
			{
				return Icons.lazy_DeploymentSucceeded_Unscaled.Value;
			}
		}
		public static Image DeploymentSucceeded_Half
		{
			get
			{
				return Icons.lazy_DeploymentSucceeded_Half.Value;
			}
		}
		public static Image DeploymentSucceeded_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DeploymentSucceeded_OneAndAHalf.Value;
			}
		}
		public static Image DeploymentSucceeded_Double
		{
			get
			{
				return Icons.lazy_DeploymentSucceeded_Double.Value;
			}
		}
		/// <summary>
		/// The result depends only on iconSize. Whether two calls with the same size return the
		/// same Image object depends only on the lazy_ field behind the chosen property.
		/// </summary>
		public static Image DeploymentSucceededWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DeploymentSucceeded_Half;
			case IconSize.Normal:
				return Icons.DeploymentSucceeded;
			case IconSize.NormalUnscaled:
				return Icons.DeploymentSucceeded_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DeploymentSucceeded_OneAndAHalf;
			case IconSize.Double:
				return Icons.DeploymentSucceeded_Double;
			default:
				throw new System.NotSupportedException(string.Format("DeploymentSucceededWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Deprecation_Raw is reachable only by name, because DeprecationWithSize covers just the
		/// five sized variants.
		/// </summary>
		public static Image Deprecation_Raw
		{
			get
			{
				return Icons.lazy_Deprecation_Raw.Value;
			}
		}
		public static Image Deprecation
		{
			get
			{
				return Icons.lazy_Deprecation.Value;
			}
		}
		public static Image Deprecation_Unscaled
		{
			get
			{
				return Icons.lazy_Deprecation_Unscaled.Value;
			}
		}
		public static Image Deprecation_Half
		{
			get
			{
				return Icons.lazy_Deprecation_Half.Value;
			}
		}
		public static Image Deprecation_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Deprecation_OneAndAHalf.Value;
			}
		}
		public static Image Deprecation_Double
		{
			get
			{
				return Icons.lazy_Deprecation_Double.Value;
			}
		}
		/// <summary>
		/// A new IconSize member needs a case here and in every other WithSize method; without one,
		/// it falls to the default and throws.
		/// </summary>
		public static Image DeprecationWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.Deprecation_Half;
			case IconSize.Normal:
				return Icons.Deprecation;
			case IconSize.NormalUnscaled:
				return Icons.Deprecation_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.Deprecation_OneAndAHalf;
			case IconSize.Double:
				return Icons.Deprecation_Double;
			default:
				throw new System.NotSupportedException(string.Format("DeprecationWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Desktop, DesktopNavigation, DesktopOffline and DesktopWhite are four independent groups,
		/// each with its own lazy_ fields and WithSize method. No getter in one group reads a field
		/// of another.
		/// </summary>
		public static Image Desktop_Raw
		{
			get
			{
				return Icons.lazy_Desktop_Raw.Value;
			}
		}
		public static Image Desktop
		{
			get
			{
				return Icons.lazy_Desktop.Value;
			}
		}
		public static Image Desktop_Unscaled
		{
			get
			{
				return Icons.lazy_Desktop_Unscaled.Value;
			}
		}
		public static Image Desktop_Half
		{
			get
			{
				return Icons.lazy_Desktop_Half.Value;
			}
		}
		public static Image Desktop_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Desktop_OneAndAHalf.Value;
			}
		}
		public static Image Desktop_Double
		{
			get
			{
				return Icons.lazy_Desktop_Double.Value;
			}
		}
		/// <summary>
		/// Example: DesktopWithSize(IconSize.NormalUnscaled) returns Desktop_Unscaled, while
		/// IconSize.Normal returns the plain Desktop property.
		/// </summary>
		public static Image DesktopWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.Desktop_Half;
			case IconSize.Normal:
				return Icons.Desktop;
			case IconSize.NormalUnscaled:
				return Icons.Desktop_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.Desktop_OneAndAHalf;
			case IconSize.Double:
				return Icons.Desktop_Double;
			default:
				throw new System.NotSupportedException(string.Format("DesktopWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Returns lazy_DesktopNavigation_Raw.Value with nothing added. As with every _Raw property
		/// here, no WithSize method returns it.
		/// </summary>
		public static Image DesktopNavigation_Raw
		{
			get
			{
				return Icons.lazy_DesktopNavigation_Raw.Value;
			}
		}
		public static Image DesktopNavigation
		{
			get
			{
				return Icons.lazy_DesktopNavigation.Value;
			}
		}
		public static Image DesktopNavigation_Unscaled
		{
			get
			{
				return Icons.lazy_DesktopNavigation_Unscaled.Value;
			}
		}
		public static Image DesktopNavigation_Half
		{
			get
			{
				return Icons.lazy_DesktopNavigation_Half.Value;
			}
		}
		public static Image DesktopNavigation_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DesktopNavigation_OneAndAHalf.Value;
			}
		}
		public static Image DesktopNavigation_Double
		{
			get
			{
				return Icons.lazy_DesktopNavigation_Double.Value;
			}
		}
		/// <summary>
		/// Selects a DesktopNavigation variant using the same five-way mapping as the other
		/// WithSize methods, and throws NotSupportedException for any other IconSize value.
		/// </summary>
		public static Image DesktopNavigationWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DesktopNavigation_Half;
			case IconSize.Normal:
				return Icons.DesktopNavigation;
			case IconSize.NormalUnscaled:
				return Icons.DesktopNavigation_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DesktopNavigation_OneAndAHalf;
			case IconSize.Double:
				return Icons.DesktopNavigation_Double;
			default:
				throw new System.NotSupportedException(string.Format("DesktopNavigationWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// The getters only forward a field's Value, so renaming any DesktopOffline property means
		/// also updating DesktopOfflineWithSize, which reads each sized one by name.
		/// </summary>
		public static Image DesktopOffline_Raw
		{
			get
			{
				return Icons.lazy_DesktopOffline_Raw.Value;
			}
		}
		public static Image DesktopOffline
		{
			get
			{
				return Icons.lazy_DesktopOffline.Value;
			}
		}
		public static Image DesktopOffline_Unscaled
		{
			get
			{
				return Icons.lazy_DesktopOffline_Unscaled.Value;
			}
		}
		public static Image DesktopOffline_Half
		{
			get
			{
				return Icons.lazy_DesktopOffline_Half.Value;
			}
		}
		public static Image DesktopOffline_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DesktopOffline_OneAndAHalf.Value;
			}
		}
		public static Image DesktopOffline_Double
		{
			get
			{
				return Icons.lazy_DesktopOffline_Double.Value;
			}
		}
		/// <summary>
		/// Example: DesktopOfflineWithSize(IconSize.Double) reads DesktopOffline_Double, which
		/// returns lazy_DesktopOffline_Double.Value.
		/// </summary>
		public static Image DesktopOfflineWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DesktopOffline_Half;
			case IconSize.Normal:
				return Icons.DesktopOffline;
			case IconSize.NormalUnscaled:
				return Icons.DesktopOffline_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DesktopOffline_OneAndAHalf;
			case IconSize.Double:
				return Icons.DesktopOffline_Double;
			default:
				throw new System.NotSupportedException(string.Format("DesktopOfflineWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// DesktopWhite is a separate icon with its own fields, not a variant of Desktop.
		/// DesktopWithSize never returns any DesktopWhite property.
		/// </summary>
		public static Image DesktopWhite_Raw
		{
			get
			{
				return Icons.lazy_DesktopWhite_Raw.Value;
			}
		}
		public static Image DesktopWhite
		{
			get
			{
				return Icons.lazy_DesktopWhite.Value;
			}
		}
		public static Image DesktopWhite_Unscaled
		{
			get
			{
				return Icons.lazy_DesktopWhite_Unscaled.Value;
			}
		}
		public static Image DesktopWhite_Half
		{
			get
			{
				return Icons.lazy_DesktopWhite_Half.Value;
			}
		}
		public static Image DesktopWhite_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DesktopWhite_OneAndAHalf.Value;
			}
		}
		public static Image DesktopWhite_Double
		{
			get
			{
				return Icons.lazy_DesktopWhite_Double.Value;
			}
		}
		/// <summary>
		/// Maps Half, Normal, NormalUnscaled, OneAndAHalf and Double to the matching DesktopWhite
		/// property. An unlisted value throws rather than falling back to Normal.
		/// </summary>
		public static Image DesktopWhiteWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DesktopWhite_Half;
			case IconSize.Normal:
				return Icons.DesktopWhite;
			case IconSize.NormalUnscaled:
				return Icons.DesktopWhite_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DesktopWhite_OneAndAHalf;
			case IconSize.Double:
				return Icons.DesktopWhite_Double;
			default:
				throw new System.NotSupportedException(string.Format("DesktopWhiteWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// The getter passes through whatever object lazy_DeviceProfiles_Raw.Value yields, with no
		/// copy, so a caller gets that object itself.
		/// </summary>
		public static Image DeviceProfiles_Raw
		{
			get
			{
				return Icons.lazy_DeviceProfiles_Raw.Value;
			}
		}
		public static Image DeviceProfiles
		{
			get
			{
				return Icons.lazy_DeviceProfiles.Value;
			}
		}
		public static Image DeviceProfiles_Unscaled
		{
			get
			{
				return Icons.lazy_DeviceProfiles_Unscaled.Value;
			}
		}
		public static Image DeviceProfiles_Half
		{
			get
			{
				return Icons.lazy_DeviceProfiles_Half.Value;
			}
		}
		public static Image DeviceProfiles_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DeviceProfiles_OneAndAHalf.Value;
			}
		}
		public static Image DeviceProfiles_Double
		{
			get
			{
				return Icons.lazy_DeviceProfiles_Double.Value;
			}
		}
		/// <summary>
		/// Example: DeviceProfilesWithSize(IconSize.OneAndAHalf) reads DeviceProfiles_OneAndAHalf,
		/// which returns lazy_DeviceProfiles_OneAndAHalf.Value.
		/// </summary>
		public static Image DeviceProfilesWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DeviceProfiles_Half;
			case IconSize.Normal:
				return Icons.DeviceProfiles;
			case IconSize.NormalUnscaled:
				return Icons.DeviceProfiles_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DeviceProfiles_OneAndAHalf;
			case IconSize.Double:
				return Icons.DeviceProfiles_Double;
			default:
				throw new System.NotSupportedException(string.Format("DeviceProfilesWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Each DivContainer getter is a single expression with no branching, so all its behaviour,
		/// including any exceptions, comes from the lazy_DivContainer_ field it reads.
		/// </summary>
		public static Image DivContainer_Raw
		{
			get
			{
				return Icons.lazy_DivContainer_Raw.Value;
			}
		}
		public static Image DivContainer
		{
			get
			{
				return Icons.lazy_DivContainer.Value;
			}
		}
		public static Image DivContainer_Unscaled
		{
			get
			{
				return Icons.lazy_DivContainer_Unscaled.Value;
			}
		}
		public static Image DivContainer_Half
		{
			get
			{
				return Icons.lazy_DivContainer_Half.Value;
			}
		}
		public static Image DivContainer_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DivContainer_OneAndAHalf.Value;
			}
		}
		public static Image DivContainer_Double
		{
			get
			{
				return Icons.lazy_DivContainer_Double.Value;
			}
		}
		/// <summary>
		/// The switch covers only the five sized DivContainer variants, and the default branch
		/// throws for anything else.
		/// </summary>
		public static Image DivContainerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DivContainer_Half;
			case IconSize.Normal:
				return Icons.DivContainer;
			case IconSize.NormalUnscaled:
				return Icons.DivContainer_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DivContainer_OneAndAHalf;
			case IconSize.Double:
				return Icons.DivContainer_Double;
			default:
				throw new System.NotSupportedException(string.Format("DivContainerWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// The six DomainModel properties differ only in which lazy_DomainModel_ field they read;
		/// the suffix alone picks the field.
		/// </summary>
		public static Image DomainModel_Raw
		{
			get
			{
				return Icons.lazy_DomainModel_Raw.Value;
			}
		}
		public static Image DomainModel
		{
			get
			{
				return Icons.lazy_DomainModel.Value;
			}
		}
		public static Image DomainModel_Unscaled
		{
			get
			{
				return Icons.lazy_DomainModel_Unscaled.Value;
			}
		}
		public static Image DomainModel_Half
		{
			get
			{
				return Icons.lazy_DomainModel_Half.Value;
			}
		}
		public static Image DomainModel_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DomainModel_OneAndAHalf.Value;
			}
		}
		public static Image DomainModel_Double
		{
			get
			{
				return Icons.lazy_DomainModel_Double.Value;
			}
		}
		/// <summary>
		/// Example: DomainModelWithSize(IconSize.Normal) returns DomainModel, the unsuffixed
		/// property, which returns lazy_DomainModel.Value.
		/// </summary>
		public static Image DomainModelWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DomainModel_Half;
			case IconSize.Normal:
				return Icons.DomainModel;
			case IconSize.NormalUnscaled:
				return Icons.DomainModel_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DomainModel_OneAndAHalf;
			case IconSize.Double:
				return Icons.DomainModel_Double;
			default:
				// The message includes the rejected size through string.Format, so a named member
				// such as Half would print its name and an undefined cast value its number.
				throw new System.NotSupportedException(string.Format("DomainModelWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// DoNothing_Raw is reachable only by reading it directly; DoNothingWithSize never selects
		/// it.
		/// </summary>
		public static Image DoNothing_Raw
		{
			get
			{
				return Icons.lazy_DoNothing_Raw.Value;
			}
		}
		public static Image DoNothing
		{
			get
			{
				return Icons.lazy_DoNothing.Value;
			}
		}
		public static Image DoNothing_Unscaled
		{
			get
			{
				return Icons.lazy_DoNothing_Unscaled.Value;
			}
		}
		public static Image DoNothing_Half
		{
			get
			{
				return Icons.lazy_DoNothing_Half.Value;
			}
		}
		public static Image DoNothing_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DoNothing_OneAndAHalf.Value;
			}
		}
		public static Image DoNothing_Double
		{
			get
			{
				return Icons.lazy_DoNothing_Double.Value;
			}
		}
		/// <summary>
		/// Maps IconSize to a DoNothing variant. Any value outside the five cases throws
		/// NotSupportedException instead of returning an image.
		/// </summary>
		public static Image DoNothingWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DoNothing_Half;
			case IconSize.Normal:
				return Icons.DoNothing;
			case IconSize.NormalUnscaled:
				return Icons.DoNothing_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DoNothing_OneAndAHalf;
			case IconSize.Double:
				return Icons.DoNothing_Double;
			default:
				throw new System.NotSupportedException(string.Format("DoNothingWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Down's six variant getters each return the Value of their own lazy_Down_ field and hold
		/// no state.
		/// </summary>
		public static Image Down_Raw
		{
			get
			{
				return Icons.lazy_Down_Raw.Value;
			}
		}
		public static Image Down
		{
			get
			{
				return Icons.lazy_Down.Value;
			}
		}
		public static Image Down_Unscaled
		{
			get
			{
				return Icons.lazy_Down_Unscaled.Value;
			}
		}
		public static Image Down_Half
		{
			get
			{
				return Icons.lazy_Down_Half.Value;
			}
		}
		public static Image Down_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Down_OneAndAHalf.Value;
			}
		}
		public static Image Down_Double
		{
			get
			{
				return Icons.lazy_Down_Double.Value;
			}
		}
		/// <summary>
		/// Example: DownWithSize(IconSize.Half) reads Down_Half, which returns
		/// lazy_Down_Half.Value.
		/// </summary>
		public static Image DownWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.Down_Half;
			case IconSize.Normal:
				return Icons.Down;
			case IconSize.NormalUnscaled:
				return Icons.Down_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.Down_OneAndAHalf;
			case IconSize.Double:
				return Icons.Down_Double;
			default:
				throw new System.NotSupportedException(string.Format("DownWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Dragger_Raw returns lazy_Dragger_Raw.Value unchanged; neither it nor any other getter
		/// here checks for null.
		/// </summary>
		public static Image Dragger_Raw
		{
			get
			{
				return Icons.lazy_Dragger_Raw.Value;
			}
		}
		public static Image Dragger
		{
			get
			{
				return Icons.lazy_Dragger.Value;
			}
		}
		public static Image Dragger_Unscaled
		{
			get
			{
				return Icons.lazy_Dragger_Unscaled.Value;
			}
		}
		public static Image Dragger_Half
		{
			get
			{
				return Icons.lazy_Dragger_Half.Value;
			}
		}
		public static Image Dragger_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Dragger_OneAndAHalf.Value;
			}
		}
		public static Image Dragger_Double
		{
			get
			{
				return Icons.lazy_Dragger_Double.Value;
			}
		}
		/// <summary>
		/// Selects the Dragger variant for the given size through the properties above, so the
		/// result always matches a direct read of the same variant.
		/// </summary>
		public static Image DraggerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.Dragger_Half;
			case IconSize.Normal:
				return Icons.Dragger;
			case IconSize.NormalUnscaled:
				return Icons.Dragger_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.Dragger_OneAndAHalf;
			case IconSize.Double:
				return Icons.Dragger_Double;
			default:
				throw new System.NotSupportedException(string.Format("DraggerWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// DropDown, DropDownButton and DropdownMenu are three separate groups with differently
		/// capitalised names. Each reads only its own lazy_ fields, so a lookup must use the exact
		/// spelling.
		/// </summary>
		public static Image DropDown_Raw
		{
			get
			{
				return Icons.lazy_DropDown_Raw.Value;
			}
		}
		public static Image DropDown
		{
			get
			{
				return Icons.lazy_DropDown.Value;
			}
		}
		public static Image DropDown_Unscaled
		{
			get
			{
				return Icons.lazy_DropDown_Unscaled.Value;
			}
		}
		public static Image DropDown_Half
		{
			get
			{
				return Icons.lazy_DropDown_Half.Value;
			}
		}
		public static Image DropDown_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DropDown_OneAndAHalf.Value;
			}
		}
		public static Image DropDown_Double
		{
			get
			{
				return Icons.lazy_DropDown_Double.Value;
			}
		}
		/// <summary>
		/// Example: DropDownWithSize(IconSize.Double) returns DropDown_Double, which reads
		/// lazy_DropDown_Double.Value.
		/// </summary>
		public static Image DropDownWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DropDown_Half;
			case IconSize.Normal:
				return Icons.DropDown;
			case IconSize.NormalUnscaled:
				return Icons.DropDown_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DropDown_OneAndAHalf;
			case IconSize.Double:
				return Icons.DropDown_Double;
			default:
				throw new System.NotSupportedException(string.Format("DropDownWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// DropDownButton_Raw is reachable only by name; DropDownButtonWithSize never returns it.
		/// </summary>
		public static Image DropDownButton_Raw
		{
			get
			{
				return Icons.lazy_DropDownButton_Raw.Value;
			}
		}
		public static Image DropDownButton
		{
			get
			{
				return Icons.lazy_DropDownButton.Value;
			}
		}
		public static Image DropDownButton_Unscaled
		{
			get
			{
				return Icons.lazy_DropDownButton_Unscaled.Value;
			}
		}
		public static Image DropDownButton_Half
		{
			get
			{
				return Icons.lazy_DropDownButton_Half.Value;
			}
		}
		public static Image DropDownButton_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DropDownButton_OneAndAHalf.Value;
			}
		}
		public static Image DropDownButton_Double
		{
			get
			{
				return Icons.lazy_DropDownButton_Double.Value;
			}
		}
		/// <summary>
		/// Uses the same five-way mapping as DropDownWithSize but reads only DropDownButton
		/// properties.
		/// </summary>
		public static Image DropDownButtonWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DropDownButton_Half;
			case IconSize.Normal:
				return Icons.DropDownButton;
			case IconSize.NormalUnscaled:
				return Icons.DropDownButton_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DropDownButton_OneAndAHalf;
			case IconSize.Double:
				return Icons.DropDownButton_Double;
			default:
				throw new System.NotSupportedException(string.Format("DropDownButtonWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// The lowercase "down" in DropdownMenu carries through to its lazy_DropdownMenu_ fields
		/// and to DropdownMenuWithSize.
		/// </summary>
		public static Image DropdownMenu_Raw
		{
			get
			{
				return Icons.lazy_DropdownMenu_Raw.Value;
			}
		}
		public static Image DropdownMenu
		{
			get
			{
				return Icons.lazy_DropdownMenu.Value;
			}
		}
		public static Image DropdownMenu_Unscaled
		{
			get
			{
				return Icons.lazy_DropdownMenu_Unscaled.Value;
			}
		}
		public static Image DropdownMenu_Half
		{
			get
			{
				return Icons.lazy_DropdownMenu_Half.Value;
			}
		}
		public static Image DropdownMenu_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DropdownMenu_OneAndAHalf.Value;
			}
		}
		public static Image DropdownMenu_Double
		{
			get
			{
				return Icons.lazy_DropdownMenu_Double.Value;
			}
		}
		/// <summary>
		/// Example: DropdownMenuWithSize(IconSize.NormalUnscaled) returns DropdownMenu_Unscaled,
		/// which reads lazy_DropdownMenu_Unscaled.Value.
		/// </summary>
		public static Image DropdownMenuWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DropdownMenu_Half;
			case IconSize.Normal:
				return Icons.DropdownMenu;
			case IconSize.NormalUnscaled:
				return Icons.DropdownMenu_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DropdownMenu_OneAndAHalf;
			case IconSize.Double:
				return Icons.DropdownMenu_Double;
			default:
				throw new System.NotSupportedException(string.Format("DropdownMenuWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Duplicate's getters are plain pass-throughs to their lazy_Duplicate_ fields.
		/// </summary>
		public static Image Duplicate_Raw
		{
			get
			{
				return Icons.lazy_Duplicate_Raw.Value;
			}
		}
		public static Image Duplicate
		{
			get
			{
				return Icons.lazy_Duplicate.Value;
			}
		}
		public static Image Duplicate_Unscaled
		{
			get
			{
				return Icons.lazy_Duplicate_Unscaled.Value;
			}
		}
		public static Image Duplicate_Half
		{
			get
			{
				return Icons.lazy_Duplicate_Half.Value;
			}
		}
		public static Image Duplicate_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Duplicate_OneAndAHalf.Value;
			}
		}
		public static Image Duplicate_Double
		{
			get
			{
				return Icons.lazy_Duplicate_Double.Value;
			}
		}
		/// <summary>
		/// Returns the Duplicate variant matching iconSize and throws NotSupportedException for any
		/// value not listed.
		/// </summary>
		public static Image DuplicateWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.Duplicate_Half;
			case IconSize.Normal:
				return Icons.Duplicate;
			case IconSize.NormalUnscaled:
				return Icons.Duplicate_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.Duplicate_OneAndAHalf;
			case IconSize.Double:
				return Icons.Duplicate_Double;
			default:
				throw new System.NotSupportedException(string.Format("DuplicateWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// DynamicImageViewer_Raw forwards lazy_DynamicImageViewer_Raw.Value without change.
		/// </summary>
		public static Image DynamicImageViewer_Raw
		{
			get
			{
				return Icons.lazy_DynamicImageViewer_Raw.Value;
			}
		}
		public static Image DynamicImageViewer
		{
			get
			{
				return Icons.lazy_DynamicImageViewer.Value;
			}
		}
		public static Image DynamicImageViewer_Unscaled
		{
			get
			{
				return Icons.lazy_DynamicImageViewer_Unscaled.Value;
			}
		}
		public static Image DynamicImageViewer_Half
		{
			get
			{
				return Icons.lazy_DynamicImageViewer_Half.Value;
			}
		}
		public static Image DynamicImageViewer_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DynamicImageViewer_OneAndAHalf.Value;
			}
		}
		public static Image DynamicImageViewer_Double
		{
			get
			{
				return Icons.lazy_DynamicImageViewer_Double.Value;
			}
		}
		/// <summary>
		/// Example: DynamicImageViewerWithSize(IconSize.OneAndAHalf) returns
		/// DynamicImageViewer_OneAndAHalf.
		/// </summary>
		public static Image DynamicImageViewerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DynamicImageViewer_Half;
			case IconSize.Normal:
				return Icons.DynamicImageViewer;
			case IconSize.NormalUnscaled:
				return Icons.DynamicImageViewer_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DynamicImageViewer_OneAndAHalf;
			case IconSize.Double:
				return Icons.DynamicImageViewer_Double;
			default:
				throw new System.NotSupportedException(string.Format("DynamicImageViewerWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Each DynamicLabel getter reads the field whose name is the property name prefixed lazy_.
		/// </summary>
		public static Image DynamicLabel_Raw
		{
			get
			{
				return Icons.lazy_DynamicLabel_Raw.Value;
			}
		}
		public static Image DynamicLabel
		{
			get
			{
				return Icons.lazy_DynamicLabel.Value;
			}
		}
		public static Image DynamicLabel_Unscaled
		{
			get
			{
				return Icons.lazy_DynamicLabel_Unscaled.Value;
			}
		}
		public static Image DynamicLabel_Half
		{
			get
			{
				return Icons.lazy_DynamicLabel_Half.Value;
			}
		}
		public static Image DynamicLabel_OneAndAHalf
		{
			get
			{
				return Icons.lazy_DynamicLabel_OneAndAHalf.Value;
			}
		}
		public static Image DynamicLabel_Double
		{
			get
			{
				return Icons.lazy_DynamicLabel_Double.Value;
			}
		}
		/// <summary>
		/// Maps the five supported sizes to DynamicLabel properties; anything else reaches the
		/// default branch and throws.
		/// </summary>
		public static Image DynamicLabelWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.DynamicLabel_Half;
			case IconSize.Normal:
				return Icons.DynamicLabel;
			case IconSize.NormalUnscaled:
				return Icons.DynamicLabel_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.DynamicLabel_OneAndAHalf;
			case IconSize.Double:
				return Icons.DynamicLabel_Double;
			default:
				throw new System.NotSupportedException(string.Format("DynamicLabelWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Edit_Raw returns lazy_Edit_Raw.Value and is not one of the variants EditWithSize can
		/// return.
		/// </summary>
		public static Image Edit_Raw
		{
			get
			{
				return Icons.lazy_Edit_Raw.Value;
			}
		}
		public static Image Edit
		{
			get
			{
				return Icons.lazy_Edit.Value;
			}
		}
		public static Image Edit_Unscaled
		{
			get
			{
				return Icons.lazy_Edit_Unscaled.Value;
			}
		}
		public static Image Edit_Half
		{
			get
			{
				return Icons.lazy_Edit_Half.Value;
			}
		}
		public static Image Edit_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Edit_OneAndAHalf.Value;
			}
		}
		public static Image Edit_Double
		{
			get
			{
				return Icons.lazy_Edit_Double.Value;
			}
		}
		/// <summary>
		/// Example: EditWithSize(IconSize.Half) reads Edit_Half, which returns
		/// lazy_Edit_Half.Value.
		/// </summary>
		public static Image EditWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
			case IconSize.Half:
				return Icons.Edit_Half;
			case IconSize.Normal:
				return Icons.Edit;
			case IconSize.NormalUnscaled:
				return Icons.Edit_Unscaled;
			case IconSize.OneAndAHalf:
				return Icons.Edit_OneAndAHalf;
			case IconSize.Double:
				return Icons.Edit_Double;
			default:
				throw new System.NotSupportedException(string.Format("EditWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Callers pick an Entities variant by reading one of these six properties directly, each
		/// of which returns the Value of its own lazy_Entities_ field.
		/// </summary>
		public static Image Entities_Raw
		{
			get
			{
				return Icons.lazy_Entities_Raw.Value;
			}
		}
		public static Image Entities
		{
			get
			{
				return Icons.lazy_Entities.Value;
			}
		}
		public static Image Entities_Unscaled
		{
			get
			{
				return Icons.lazy_Entities_Unscaled.Value;
			}
		}
		public static Image Entities_Half
		{
			get
			{
				return Icons.lazy_Entities_Half.Value;
			}
		}
		public static Image Entities_OneAndAHalf
		{
			get
			{
				return Icons.lazy_Entities_OneAndAHalf.Value;
			}
		}
		/// <summary>
		/// Entities_Double returns lazy_Entities_Double.Value unchanged, like the other Double
		/// variants.
		/// </summary>
		public static Image Entities_Double
		{
			get
			{
				return Icons.lazy_Entities_Double.Value;
			}
		}
	}
}
