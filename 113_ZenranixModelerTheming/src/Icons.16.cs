/*
 * Exposes named icons as static Image properties on the partial Icons class, with one region per
 * icon. In every region except ReadOnlyLock, seven getters each return the Value of a matching
 * lazy_ backing field: a _Raw form, the plain form, the _Unscaled, _Half, _OneAndAHalf and _Double
 * forms, and a _DarkModeAware form. Each region also has a WithSize method that switches on an
 * IconSize to return one of the five sized getters, so the caller can choose a size at run time
 * instead of naming a property. Neither _Raw nor _DarkModeAware can be reached through any
 * WithSize method, and any IconSize value without a case throws NotSupportedException.
 */
namespace Zenranix.Modeler.Theming {
	using System;
	using System.Drawing;
	
	public partial class Icons
	{
		#region ReadOnlyLock
		
		/// <summary>
		/// Maps an IconSize to one of the five sized ReadOnlyLock getters, with no fallback. Normal
		/// maps to the unsuffixed ReadOnlyLock, and each other listed member maps to the getter
		/// with the matching suffix. For example, ReadOnlyLockWithSize(IconSize.OneAndAHalf)
		/// returns ReadOnlyLock_OneAndAHalf.
		/// </summary>
		public static Image ReadOnlyLockWithSize(IconSize iconSize)
		{
			// Every case returns directly, so no case needs a break and none falls through into
			// default. The order of the cases has no effect on which one matches.
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReadOnlyLock_Half;
				}

				case IconSize.Normal:
				{
					return ReadOnlyLock;
				}

				case IconSize.Unscaled:
				{
					return ReadOnlyLock_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReadOnlyLock_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReadOnlyLock_Double;
				}

				default:
				{
					// Reached for any IconSize value outside the five listed cases, including an
					// integer cast to IconSize. The message writes the method name as literal text
					// and interpolates the value in the enum's usual string form.
					throw new NotSupportedException($"ReadOnlyLockWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// ReadOnlyLockWithSize has no case that returns this getter, so code that wants the
		/// dark-mode-aware icon must read this property by name.
		/// </summary>
		public static Image ReadOnlyLock_DarkModeAware
		{
			get
			{
				// The getter only reads Value and contains no theme check, so any choice between
				// light and dark artwork is made wherever this field's value is produced.
				return lazy_ReadOnlyLock_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReadRight
		
		/// <summary>
		/// Raw form of ReadRight. ReadRightWithSize has no case for it, so it can be read only
		/// through this name.
		/// </summary>
		public static Image ReadRight_Raw
		{
			get
			{
				return lazy_ReadRight_Raw.Value;
			}
		}
		
		/// <summary>
		/// This is what ReadRightWithSize returns for IconSize.Normal. It is the one sized form
		/// without a suffix in its name.
		/// </summary>
		public static Image ReadRight
		{
			get
			{
				return lazy_ReadRight.Value;
			}
		}
		
		public static Image ReadRight_Unscaled
		{
			get
			{
				return lazy_ReadRight_Unscaled.Value;
			}
		}
		
		public static Image ReadRight_Half
		{
			get
			{
				return lazy_ReadRight_Half.Value;
			}
		}
		
		public static Image ReadRight_OneAndAHalf
		{
			get
			{
				return lazy_ReadRight_OneAndAHalf.Value;
			}
		}
		
		public static Image ReadRight_Double
		{
			get
			{
				return lazy_ReadRight_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: ReadRightWithSize(IconSize.Half) matches the first case, reads ReadRight_Half,
		/// and that getter returns lazy_ReadRight_Half.Value.
		/// </summary>
		public static Image ReadRightWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReadRight_Half;
				}

				case IconSize.Normal:
				{
					return ReadRight;
				}

				case IconSize.Unscaled:
				{
					return ReadRight_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReadRight_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReadRight_Double;
				}

				default:
				{
					// If a member is added to IconSize, this method throws for it until a matching
					// case is added here. The same holds for every other WithSize method in this
					// class.
					throw new NotSupportedException($"ReadRightWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Not one of the sizes offered by ReadRightWithSize. It reads its own field, separate from
		/// the five sized fields.
		/// </summary>
		public static Image ReadRight_DarkModeAware
		{
			get
			{
				return lazy_ReadRight_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RedLight
		
		/// <summary>
		/// Raw RedLight image, kept apart from the five sized forms and absent from
		/// RedLightWithSize.
		/// </summary>
		public static Image RedLight_Raw
		{
			get
			{
				return lazy_RedLight_Raw.Value;
			}
		}
		
		/// <summary>
		/// RedLightWithSize returns this for IconSize.Normal. Because the name has no suffix, a
		/// search for "_Normal" will not find it.
		/// </summary>
		public static Image RedLight
		{
			get
			{
				return lazy_RedLight.Value;
			}
		}
		
		public static Image RedLight_Unscaled
		{
			get
			{
				return lazy_RedLight_Unscaled.Value;
			}
		}
		
		public static Image RedLight_Half
		{
			get
			{
				return lazy_RedLight_Half.Value;
			}
		}
		
		public static Image RedLight_OneAndAHalf
		{
			get
			{
				return lazy_RedLight_OneAndAHalf.Value;
			}
		}
		
		public static Image RedLight_Double
		{
			get
			{
				return lazy_RedLight_Double.Value;
			}
		}
		
		/// <summary>
		/// Plain switch from IconSize to a RedLight getter. For example, IconSize.Double selects
		/// RedLight_Double, which returns lazy_RedLight_Double.Value.
		/// </summary>
		public static Image RedLightWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RedLight_Half;
				}

				case IconSize.Normal:
				{
					return RedLight;
				}

				case IconSize.Unscaled:
				{
					return RedLight_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RedLight_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RedLight_Double;
				}

				default:
				{
					// The exception type is NotSupportedException rather than an argument
					// exception, so handlers written for ArgumentException will not catch an
					// unmatched size.
					throw new NotSupportedException($"RedLightWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Only reachable by name. RedLightWithSize never returns this getter.
		/// </summary>
		public static Image RedLight_DarkModeAware
		{
			get
			{
				return lazy_RedLight_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region Redo
		
		/// <summary>
		/// Raw form of Redo. No IconSize value leads to it through RedoWithSize.
		/// </summary>
		public static Image Redo_Raw
		{
			get
			{
				return lazy_Redo_Raw.Value;
			}
		}
		
		/// <summary>
		/// Normal-size Redo, which RedoWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image Redo
		{
			get
			{
				return lazy_Redo.Value;
			}
		}
		
		public static Image Redo_Unscaled
		{
			get
			{
				return lazy_Redo_Unscaled.Value;
			}
		}
		
		public static Image Redo_Half
		{
			get
			{
				return lazy_Redo_Half.Value;
			}
		}
		
		public static Image Redo_OneAndAHalf
		{
			get
			{
				return lazy_Redo_OneAndAHalf.Value;
			}
		}
		
		public static Image Redo_Double
		{
			get
			{
				return lazy_Redo_Double.Value;
			}
		}
		
		/// <summary>
		/// Each of the five listed IconSize members returns a different Redo getter. For example,
		/// IconSize.Unscaled gives Redo_Unscaled, which is separate from the unsuffixed Redo that
		/// Normal returns.
		/// </summary>
		public static Image RedoWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return Redo_Half;
				}

				case IconSize.Normal:
				{
					return Redo;
				}

				case IconSize.Unscaled:
				{
					return Redo_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return Redo_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return Redo_Double;
				}

				default:
				{
					// Any other value lands here. Nothing is clamped or defaulted, so an unmatched
					// size always raises rather than returning Normal.
					throw new NotSupportedException($"RedoWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Separate dark-mode-aware Redo that RedoWithSize does not cover.
		/// </summary>
		public static Image Redo_DarkModeAware
		{
			get
			{
				return lazy_Redo_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReferenceSelector
		
		/// <summary>
		/// Raw ReferenceSelector image. It has no case in ReferenceSelectorWithSize.
		/// </summary>
		public static Image ReferenceSelector_Raw
		{
			get
			{
				return lazy_ReferenceSelector_Raw.Value;
			}
		}
		
		/// <summary>
		/// Returned by ReferenceSelectorWithSize for IconSize.Normal.
		/// </summary>
		public static Image ReferenceSelector
		{
			get
			{
				return lazy_ReferenceSelector.Value;
			}
		}
		
		public static Image ReferenceSelector_Unscaled
		{
			get
			{
				return lazy_ReferenceSelector_Unscaled.Value;
			}
		}
		
		public static Image ReferenceSelector_Half
		{
			get
			{
				return lazy_ReferenceSelector_Half.Value;
			}
		}
		
		public static Image ReferenceSelector_OneAndAHalf
		{
			get
			{
				return lazy_ReferenceSelector_OneAndAHalf.Value;
			}
		}
		
		public static Image ReferenceSelector_Double
		{
			get
			{
				return lazy_ReferenceSelector_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: ReferenceSelectorWithSize(IconSize.OneAndAHalf) skips the Half, Normal and
		/// Unscaled cases, then returns ReferenceSelector_OneAndAHalf, which is
		/// lazy_ReferenceSelector_OneAndAHalf.Value.
		/// </summary>
		public static Image ReferenceSelectorWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReferenceSelector_Half;
				}

				case IconSize.Normal:
				{
					return ReferenceSelector;
				}

				case IconSize.Unscaled:
				{
					return ReferenceSelector_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReferenceSelector_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReferenceSelector_Double;
				}

				default:
				{
					// Thrown for every IconSize value that has no case above.
					throw new NotSupportedException($"ReferenceSelectorWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Reads its own field. No size passed to ReferenceSelectorWithSize returns it.
		/// </summary>
		public static Image ReferenceSelector_DarkModeAware
		{
			get
			{
				return lazy_ReferenceSelector_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReferenceSetSelector
		
		/// <summary>
		/// Raw ReferenceSetSelector form. Code can reach it only by this name.
		/// </summary>
		public static Image ReferenceSetSelector_Raw
		{
			get
			{
				return lazy_ReferenceSetSelector_Raw.Value;
			}
		}
		
		/// <summary>
		/// ReferenceSetSelectorWithSize returns this unsuffixed getter for IconSize.Normal.
		/// </summary>
		public static Image ReferenceSetSelector
		{
			get
			{
				return lazy_ReferenceSetSelector.Value;
			}
		}
		
		public static Image ReferenceSetSelector_Unscaled
		{
			get
			{
				return lazy_ReferenceSetSelector_Unscaled.Value;
			}
		}
		
		public static Image ReferenceSetSelector_Half
		{
			get
			{
				return lazy_ReferenceSetSelector_Half.Value;
			}
		}
		
		public static Image ReferenceSetSelector_OneAndAHalf
		{
			get
			{
				return lazy_ReferenceSetSelector_OneAndAHalf.Value;
			}
		}
		
		public static Image ReferenceSetSelector_Double
		{
			get
			{
				return lazy_ReferenceSetSelector_Double.Value;
			}
		}
		
		/// <summary>
		/// Works like the other WithSize methods: IconSize.Half returns ReferenceSetSelector_Half,
		/// and Double returns ReferenceSetSelector_Double.
		/// </summary>
		public static Image ReferenceSetSelectorWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReferenceSetSelector_Half;
				}

				case IconSize.Normal:
				{
					return ReferenceSetSelector;
				}

				case IconSize.Unscaled:
				{
					return ReferenceSetSelector_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReferenceSetSelector_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReferenceSetSelector_Double;
				}

				default:
				{
					// Raised for any value with no case. The text begins with the method name so
					// the failing lookup can be identified.
					throw new NotSupportedException($"ReferenceSetSelectorWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware form of ReferenceSetSelector. It has no case in the size switch.
		/// </summary>
		public static Image ReferenceSetSelector_DarkModeAware
		{
			get
			{
				return lazy_ReferenceSetSelector_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region Refresh
		
		/// <summary>
		/// Raw Refresh image. RefreshWithSize does not return it.
		/// </summary>
		public static Image Refresh_Raw
		{
			get
			{
				return lazy_Refresh_Raw.Value;
			}
		}
		
		/// <summary>
		/// Normal-size Refresh. This is what RefreshWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image Refresh
		{
			get
			{
				return lazy_Refresh.Value;
			}
		}
		
		public static Image Refresh_Unscaled
		{
			get
			{
				return lazy_Refresh_Unscaled.Value;
			}
		}
		
		public static Image Refresh_Half
		{
			get
			{
				return lazy_Refresh_Half.Value;
			}
		}
		
		public static Image Refresh_OneAndAHalf
		{
			get
			{
				return lazy_Refresh_OneAndAHalf.Value;
			}
		}
		
		public static Image Refresh_Double
		{
			get
			{
				return lazy_Refresh_Double.Value;
			}
		}
		
		/// <summary>
		/// Refresh has a sibling icon, RefreshGray, with its own fields and its own WithSize
		/// method. This method returns only Refresh getters; for example, IconSize.Half gives
		/// Refresh_Half and never RefreshGray_Half.
		/// </summary>
		public static Image RefreshWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return Refresh_Half;
				}

				case IconSize.Normal:
				{
					return Refresh;
				}

				case IconSize.Unscaled:
				{
					return Refresh_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return Refresh_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return Refresh_Double;
				}

				default:
				{
					// Unmatched IconSize values end here for Refresh.
					throw new NotSupportedException($"RefreshWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Reads its own field and sits outside the five sizes covered by RefreshWithSize.
		/// </summary>
		public static Image Refresh_DarkModeAware
		{
			get
			{
				return lazy_Refresh_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RefreshGray
		
		/// <summary>
		/// Raw RefreshGray form. It is separate from Refresh_Raw and has no case in
		/// RefreshGrayWithSize.
		/// </summary>
		public static Image RefreshGray_Raw
		{
			get
			{
				return lazy_RefreshGray_Raw.Value;
			}
		}
		
		/// <summary>
		/// What RefreshGrayWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image RefreshGray
		{
			get
			{
				return lazy_RefreshGray.Value;
			}
		}
		
		public static Image RefreshGray_Unscaled
		{
			get
			{
				return lazy_RefreshGray_Unscaled.Value;
			}
		}
		
		public static Image RefreshGray_Half
		{
			get
			{
				return lazy_RefreshGray_Half.Value;
			}
		}
		
		public static Image RefreshGray_OneAndAHalf
		{
			get
			{
				return lazy_RefreshGray_OneAndAHalf.Value;
			}
		}
		
		public static Image RefreshGray_Double
		{
			get
			{
				return lazy_RefreshGray_Double.Value;
			}
		}
		
		/// <summary>
		/// Chooses among the five sized RefreshGray getters. For example, IconSize.Unscaled returns
		/// RefreshGray_Unscaled, which reads lazy_RefreshGray_Unscaled.Value.
		/// </summary>
		public static Image RefreshGrayWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RefreshGray_Half;
				}

				case IconSize.Normal:
				{
					return RefreshGray;
				}

				case IconSize.Unscaled:
				{
					return RefreshGray_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RefreshGray_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RefreshGray_Double;
				}

				default:
				{
					// Thrown for any IconSize without a case above.
					throw new NotSupportedException($"RefreshGrayWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware RefreshGray. RefreshGrayWithSize never returns it.
		/// </summary>
		public static Image RefreshGray_DarkModeAware
		{
			get
			{
				return lazy_RefreshGray_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RegularExpression
		
		/// <summary>
		/// Raw RegularExpression image. It can be reached only by this name.
		/// </summary>
		public static Image RegularExpression_Raw
		{
			get
			{
				return lazy_RegularExpression_Raw.Value;
			}
		}
		
		/// <summary>
		/// Unsuffixed RegularExpression, which RegularExpressionWithSize returns for
		/// IconSize.Normal.
		/// </summary>
		public static Image RegularExpression
		{
			get
			{
				return lazy_RegularExpression.Value;
			}
		}
		
		public static Image RegularExpression_Unscaled
		{
			get
			{
				return lazy_RegularExpression_Unscaled.Value;
			}
		}
		
		public static Image RegularExpression_Half
		{
			get
			{
				return lazy_RegularExpression_Half.Value;
			}
		}
		
		public static Image RegularExpression_OneAndAHalf
		{
			get
			{
				return lazy_RegularExpression_OneAndAHalf.Value;
			}
		}
		
		public static Image RegularExpression_Double
		{
			get
			{
				return lazy_RegularExpression_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: RegularExpressionWithSize(IconSize.Double) falls past the first four cases and
		/// returns RegularExpression_Double.
		/// </summary>
		public static Image RegularExpressionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RegularExpression_Half;
				}

				case IconSize.Normal:
				{
					return RegularExpression;
				}

				case IconSize.Unscaled:
				{
					return RegularExpression_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RegularExpression_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RegularExpression_Double;
				}

				default:
				{
					// A value missing from the cases throws here instead of falling back to the
					// Normal icon.
					throw new NotSupportedException($"RegularExpressionWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Read directly by name. It is not among the sizes this region's switch returns.
		/// </summary>
		public static Image RegularExpression_DarkModeAware
		{
			get
			{
				return lazy_RegularExpression_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RemoteAssociation
		
		/// <summary>
		/// Raw RemoteAssociation image, outside the RemoteAssociationWithSize switch.
		/// </summary>
		public static Image RemoteAssociation_Raw
		{
			get
			{
				return lazy_RemoteAssociation_Raw.Value;
			}
		}
		
		/// <summary>
		/// RemoteAssociationWithSize returns this for IconSize.Normal.
		/// </summary>
		public static Image RemoteAssociation
		{
			get
			{
				return lazy_RemoteAssociation.Value;
			}
		}
		
		public static Image RemoteAssociation_Unscaled
		{
			get
			{
				return lazy_RemoteAssociation_Unscaled.Value;
			}
		}
		
		public static Image RemoteAssociation_Half
		{
			get
			{
				return lazy_RemoteAssociation_Half.Value;
			}
		}
		
		public static Image RemoteAssociation_OneAndAHalf
		{
			get
			{
				return lazy_RemoteAssociation_OneAndAHalf.Value;
			}
		}
		
		public static Image RemoteAssociation_Double
		{
			get
			{
				return lazy_RemoteAssociation_Double.Value;
			}
		}
		
		/// <summary>
		/// Returns RemoteAssociation getters only, never those of the RemoteAssociationGroup
		/// region. For example, IconSize.Half returns RemoteAssociation_Half.
		/// </summary>
		public static Image RemoteAssociationWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RemoteAssociation_Half;
				}

				case IconSize.Normal:
				{
					return RemoteAssociation;
				}

				case IconSize.Unscaled:
				{
					return RemoteAssociation_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RemoteAssociation_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RemoteAssociation_Double;
				}

				default:
				{
					// Thrown for an IconSize value that none of the five cases handles.
					throw new NotSupportedException($"RemoteAssociationWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware RemoteAssociation. It has no case in the size switch.
		/// </summary>
		public static Image RemoteAssociation_DarkModeAware
		{
			get
			{
				return lazy_RemoteAssociation_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RemoteAssociationGroup
		
		/// <summary>
		/// Raw RemoteAssociationGroup form. It is reachable only by this name.
		/// </summary>
		public static Image RemoteAssociationGroup_Raw
		{
			get
			{
				return lazy_RemoteAssociationGroup_Raw.Value;
			}
		}
		
		/// <summary>
		/// Normal-size RemoteAssociationGroup, as returned by RemoteAssociationGroupWithSize for
		/// IconSize.Normal.
		/// </summary>
		public static Image RemoteAssociationGroup
		{
			get
			{
				return lazy_RemoteAssociationGroup.Value;
			}
		}
		
		public static Image RemoteAssociationGroup_Unscaled
		{
			get
			{
				return lazy_RemoteAssociationGroup_Unscaled.Value;
			}
		}
		
		public static Image RemoteAssociationGroup_Half
		{
			get
			{
				return lazy_RemoteAssociationGroup_Half.Value;
			}
		}
		
		public static Image RemoteAssociationGroup_OneAndAHalf
		{
			get
			{
				return lazy_RemoteAssociationGroup_OneAndAHalf.Value;
			}
		}
		
		public static Image RemoteAssociationGroup_Double
		{
			get
			{
				return lazy_RemoteAssociationGroup_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: IconSize.OneAndAHalf selects RemoteAssociationGroup_OneAndAHalf, which returns
		/// lazy_RemoteAssociationGroup_OneAndAHalf.Value.
		/// </summary>
		public static Image RemoteAssociationGroupWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RemoteAssociationGroup_Half;
				}

				case IconSize.Normal:
				{
					return RemoteAssociationGroup;
				}

				case IconSize.Unscaled:
				{
					return RemoteAssociationGroup_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RemoteAssociationGroup_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RemoteAssociationGroup_Double;
				}

				default:
				{
					// Every IconSize value without a case raises this exception.
					throw new NotSupportedException($"RemoteAssociationGroupWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Separate dark-mode-aware getter. RemoteAssociationGroupWithSize does not return it.
		/// </summary>
		public static Image RemoteAssociationGroup_DarkModeAware
		{
			get
			{
				return lazy_RemoteAssociationGroup_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region Remove
		
		/// <summary>
		/// Raw Remove image. It has no case in RemoveWithSize.
		/// </summary>
		public static Image Remove_Raw
		{
			get
			{
				return lazy_Remove_Raw.Value;
			}
		}
		
		/// <summary>
		/// Unsuffixed Remove, which RemoveWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image Remove
		{
			get
			{
				return lazy_Remove.Value;
			}
		}
		
		public static Image Remove_Unscaled
		{
			get
			{
				return lazy_Remove_Unscaled.Value;
			}
		}
		
		public static Image Remove_Half
		{
			get
			{
				return lazy_Remove_Half.Value;
			}
		}
		
		public static Image Remove_OneAndAHalf
		{
			get
			{
				return lazy_Remove_OneAndAHalf.Value;
			}
		}
		
		public static Image Remove_Double
		{
			get
			{
				return lazy_Remove_Double.Value;
			}
		}
		
		/// <summary>
		/// Maps the five listed IconSize members to Remove getters. For example, IconSize.Unscaled
		/// returns Remove_Unscaled.
		/// </summary>
		public static Image RemoveWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return Remove_Half;
				}

				case IconSize.Normal:
				{
					return Remove;
				}

				case IconSize.Unscaled:
				{
					return Remove_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return Remove_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return Remove_Double;
				}

				default:
				{
					// Any other IconSize value throws here.
					throw new NotSupportedException($"RemoveWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Reads its own field. Callers reach it only by this name.
		/// </summary>
		public static Image Remove_DarkModeAware
		{
			get
			{
				return lazy_Remove_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region Rename
		
		/// <summary>
		/// Raw Rename form. RenameWithSize does not return it.
		/// </summary>
		public static Image Rename_Raw
		{
			get
			{
				return lazy_Rename_Raw.Value;
			}
		}
		
		/// <summary>
		/// What RenameWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image Rename
		{
			get
			{
				return lazy_Rename.Value;
			}
		}
		
		public static Image Rename_Unscaled
		{
			get
			{
				return lazy_Rename_Unscaled.Value;
			}
		}
		
		public static Image Rename_Half
		{
			get
			{
				return lazy_Rename_Half.Value;
			}
		}
		
		public static Image Rename_OneAndAHalf
		{
			get
			{
				return lazy_Rename_OneAndAHalf.Value;
			}
		}
		
		public static Image Rename_Double
		{
			get
			{
				return lazy_Rename_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: RenameWithSize(IconSize.Half) matches the first case and returns Rename_Half,
		/// which is lazy_Rename_Half.Value.
		/// </summary>
		public static Image RenameWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return Rename_Half;
				}

				case IconSize.Normal:
				{
					return Rename;
				}

				case IconSize.Unscaled:
				{
					return Rename_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return Rename_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return Rename_Double;
				}

				default:
				{
					// Unmatched values throw. Nothing here substitutes a default size.
					throw new NotSupportedException($"RenameWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware Rename, left out of the size switch.
		/// </summary>
		public static Image Rename_DarkModeAware
		{
			get
			{
				return lazy_Rename_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReportChart
		
		/// <summary>
		/// Raw ReportChart image. It is reachable only by this name.
		/// </summary>
		public static Image ReportChart_Raw
		{
			get
			{
				return lazy_ReportChart_Raw.Value;
			}
		}
		
		/// <summary>
		/// ReportChartWithSize returns this for IconSize.Normal.
		/// </summary>
		public static Image ReportChart
		{
			get
			{
				return lazy_ReportChart.Value;
			}
		}
		
		public static Image ReportChart_Unscaled
		{
			get
			{
				return lazy_ReportChart_Unscaled.Value;
			}
		}
		
		public static Image ReportChart_Half
		{
			get
			{
				return lazy_ReportChart_Half.Value;
			}
		}
		
		public static Image ReportChart_OneAndAHalf
		{
			get
			{
				return lazy_ReportChart_OneAndAHalf.Value;
			}
		}
		
		public static Image ReportChart_Double
		{
			get
			{
				return lazy_ReportChart_Double.Value;
			}
		}
		
		/// <summary>
		/// Returns one of five ReportChart getters. For example, IconSize.Double gives
		/// ReportChart_Double.
		/// </summary>
		public static Image ReportChartWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReportChart_Half;
				}

				case IconSize.Normal:
				{
					return ReportChart;
				}

				case IconSize.Unscaled:
				{
					return ReportChart_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReportChart_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReportChart_Double;
				}

				default:
				{
					// Thrown for any IconSize without a case.
					throw new NotSupportedException($"ReportChartWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Separate dark-mode-aware ReportChart. No size passed to ReportChartWithSize returns it.
		/// </summary>
		public static Image ReportChart_DarkModeAware
		{
			get
			{
				return lazy_ReportChart_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReportDateParameter
		
		/// <summary>
		/// Raw ReportDateParameter form, outside ReportDateParameterWithSize.
		/// </summary>
		public static Image ReportDateParameter_Raw
		{
			get
			{
				return lazy_ReportDateParameter_Raw.Value;
			}
		}
		
		/// <summary>
		/// Normal-size ReportDateParameter, returned by ReportDateParameterWithSize for
		/// IconSize.Normal.
		/// </summary>
		public static Image ReportDateParameter
		{
			get
			{
				return lazy_ReportDateParameter.Value;
			}
		}
		
		public static Image ReportDateParameter_Unscaled
		{
			get
			{
				return lazy_ReportDateParameter_Unscaled.Value;
			}
		}
		
		public static Image ReportDateParameter_Half
		{
			get
			{
				return lazy_ReportDateParameter_Half.Value;
			}
		}
		
		public static Image ReportDateParameter_OneAndAHalf
		{
			get
			{
				return lazy_ReportDateParameter_OneAndAHalf.Value;
			}
		}
		
		public static Image ReportDateParameter_Double
		{
			get
			{
				return lazy_ReportDateParameter_Double.Value;
			}
		}
		
		/// <summary>
		/// Returns ReportDateParameter getters only, never those of the ReportParameter region. For
		/// example, IconSize.OneAndAHalf gives ReportDateParameter_OneAndAHalf.
		/// </summary>
		public static Image ReportDateParameterWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReportDateParameter_Half;
				}

				case IconSize.Normal:
				{
					return ReportDateParameter;
				}

				case IconSize.Unscaled:
				{
					return ReportDateParameter_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReportDateParameter_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReportDateParameter_Double;
				}

				default:
				{
					// Every IconSize value without a case ends here.
					throw new NotSupportedException($"ReportDateParameterWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Read by name only. It is not part of the size switch.
		/// </summary>
		public static Image ReportDateParameter_DarkModeAware
		{
			get
			{
				return lazy_ReportDateParameter_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReportGrid
		
		/// <summary>
		/// Raw ReportGrid image. ReportGridWithSize does not return it.
		/// </summary>
		public static Image ReportGrid_Raw
		{
			get
			{
				return lazy_ReportGrid_Raw.Value;
			}
		}
		
		/// <summary>
		/// What ReportGridWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image ReportGrid
		{
			get
			{
				return lazy_ReportGrid.Value;
			}
		}
		
		public static Image ReportGrid_Unscaled
		{
			get
			{
				return lazy_ReportGrid_Unscaled.Value;
			}
		}
		
		public static Image ReportGrid_Half
		{
			get
			{
				return lazy_ReportGrid_Half.Value;
			}
		}
		
		public static Image ReportGrid_OneAndAHalf
		{
			get
			{
				return lazy_ReportGrid_OneAndAHalf.Value;
			}
		}
		
		public static Image ReportGrid_Double
		{
			get
			{
				return lazy_ReportGrid_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: IconSize.Unscaled skips Half and Normal, then returns ReportGrid_Unscaled, which
		/// is lazy_ReportGrid_Unscaled.Value.
		/// </summary>
		public static Image ReportGridWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReportGrid_Half;
				}

				case IconSize.Normal:
				{
					return ReportGrid;
				}

				case IconSize.Unscaled:
				{
					return ReportGrid_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReportGrid_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReportGrid_Double;
				}

				default:
				{
					// Raised for any IconSize that no case handles.
					throw new NotSupportedException($"ReportGridWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware ReportGrid, outside the five sizes.
		/// </summary>
		public static Image ReportGrid_DarkModeAware
		{
			get
			{
				return lazy_ReportGrid_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ReportParameter
		
		/// <summary>
		/// Raw ReportParameter form. It is reachable only by this name.
		/// </summary>
		public static Image ReportParameter_Raw
		{
			get
			{
				return lazy_ReportParameter_Raw.Value;
			}
		}
		
		/// <summary>
		/// Unsuffixed ReportParameter, which ReportParameterWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image ReportParameter
		{
			get
			{
				return lazy_ReportParameter.Value;
			}
		}
		
		public static Image ReportParameter_Unscaled
		{
			get
			{
				return lazy_ReportParameter_Unscaled.Value;
			}
		}
		
		public static Image ReportParameter_Half
		{
			get
			{
				return lazy_ReportParameter_Half.Value;
			}
		}
		
		public static Image ReportParameter_OneAndAHalf
		{
			get
			{
				return lazy_ReportParameter_OneAndAHalf.Value;
			}
		}
		
		public static Image ReportParameter_Double
		{
			get
			{
				return lazy_ReportParameter_Double.Value;
			}
		}
		
		/// <summary>
		/// Maps IconSize to a ReportParameter getter. For example, IconSize.Half returns
		/// ReportParameter_Half.
		/// </summary>
		public static Image ReportParameterWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ReportParameter_Half;
				}

				case IconSize.Normal:
				{
					return ReportParameter;
				}

				case IconSize.Unscaled:
				{
					return ReportParameter_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ReportParameter_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ReportParameter_Double;
				}

				default:
				{
					// Thrown for unmatched IconSize values.
					throw new NotSupportedException($"ReportParameterWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware ReportParameter. ReportParameterWithSize never returns it.
		/// </summary>
		public static Image ReportParameter_DarkModeAware
		{
			get
			{
				return lazy_ReportParameter_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region Rerun
		
		/// <summary>
		/// Raw Rerun image, with no case in RerunWithSize.
		/// </summary>
		public static Image Rerun_Raw
		{
			get
			{
				return lazy_Rerun_Raw.Value;
			}
		}
		
		/// <summary>
		/// RerunWithSize returns this for IconSize.Normal.
		/// </summary>
		public static Image Rerun
		{
			get
			{
				return lazy_Rerun.Value;
			}
		}
		
		public static Image Rerun_Unscaled
		{
			get
			{
				return lazy_Rerun_Unscaled.Value;
			}
		}
		
		public static Image Rerun_Half
		{
			get
			{
				return lazy_Rerun_Half.Value;
			}
		}
		
		public static Image Rerun_OneAndAHalf
		{
			get
			{
				return lazy_Rerun_OneAndAHalf.Value;
			}
		}
		
		public static Image Rerun_Double
		{
			get
			{
				return lazy_Rerun_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: RerunWithSize(IconSize.Double) reaches the last case and returns Rerun_Double.
		/// </summary>
		public static Image RerunWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return Rerun_Half;
				}

				case IconSize.Normal:
				{
					return Rerun;
				}

				case IconSize.Unscaled:
				{
					return Rerun_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return Rerun_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return Rerun_Double;
				}

				default:
				{
					// Any IconSize value outside the five cases throws here.
					throw new NotSupportedException($"RerunWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware Rerun. It can be read only by this name.
		/// </summary>
		public static Image Rerun_DarkModeAware
		{
			get
			{
				return lazy_Rerun_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region ResolveUsingHead
		
		/// <summary>
		/// Raw ResolveUsingHead form. ResolveUsingHeadWithSize does not return it.
		/// </summary>
		public static Image ResolveUsingHead_Raw
		{
			get
			{
				return lazy_ResolveUsingHead_Raw.Value;
			}
		}
		
		/// <summary>
		/// Normal-size ResolveUsingHead, as returned for IconSize.Normal.
		/// </summary>
		public static Image ResolveUsingHead
		{
			get
			{
				return lazy_ResolveUsingHead.Value;
			}
		}
		
		public static Image ResolveUsingHead_Unscaled
		{
			get
			{
				return lazy_ResolveUsingHead_Unscaled.Value;
			}
		}
		
		public static Image ResolveUsingHead_Half
		{
			get
			{
				return lazy_ResolveUsingHead_Half.Value;
			}
		}
		
		public static Image ResolveUsingHead_OneAndAHalf
		{
			get
			{
				return lazy_ResolveUsingHead_OneAndAHalf.Value;
			}
		}
		
		public static Image ResolveUsingHead_Double
		{
			get
			{
				return lazy_ResolveUsingHead_Double.Value;
			}
		}
		
		/// <summary>
		/// Returns one of five ResolveUsingHead getters. For example, IconSize.OneAndAHalf gives
		/// ResolveUsingHead_OneAndAHalf.
		/// </summary>
		public static Image ResolveUsingHeadWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return ResolveUsingHead_Half;
				}

				case IconSize.Normal:
				{
					return ResolveUsingHead;
				}

				case IconSize.Unscaled:
				{
					return ResolveUsingHead_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return ResolveUsingHead_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return ResolveUsingHead_Double;
				}

				default:
				{
					// Unmatched IconSize values raise this exception.
					throw new NotSupportedException($"ResolveUsingHeadWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Separate dark-mode-aware getter, outside the size switch.
		/// </summary>
		public static Image ResolveUsingHead_DarkModeAware
		{
			get
			{
				return lazy_ResolveUsingHead_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RestResource
		
		/// <summary>
		/// Raw RestResource image. It is reachable only by this name.
		/// </summary>
		public static Image RestResource_Raw
		{
			get
			{
				return lazy_RestResource_Raw.Value;
			}
		}
		
		/// <summary>
		/// What RestResourceWithSize returns for IconSize.Normal.
		/// </summary>
		public static Image RestResource
		{
			get
			{
				return lazy_RestResource.Value;
			}
		}
		
		public static Image RestResource_Unscaled
		{
			get
			{
				return lazy_RestResource_Unscaled.Value;
			}
		}
		
		public static Image RestResource_Half
		{
			get
			{
				return lazy_RestResource_Half.Value;
			}
		}
		
		public static Image RestResource_OneAndAHalf
		{
			get
			{
				return lazy_RestResource_OneAndAHalf.Value;
			}
		}
		
		public static Image RestResource_Double
		{
			get
			{
				return lazy_RestResource_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: IconSize.Half returns RestResource_Half, which is lazy_RestResource_Half.Value.
		/// </summary>
		public static Image RestResourceWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RestResource_Half;
				}

				case IconSize.Normal:
				{
					return RestResource;
				}

				case IconSize.Unscaled:
				{
					return RestResource_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RestResource_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RestResource_Double;
				}

				default:
				{
					// Thrown for any IconSize with no case above.
					throw new NotSupportedException($"RestResourceWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware RestResource, with no case in RestResourceWithSize.
		/// </summary>
		public static Image RestResource_DarkModeAware
		{
			get
			{
				return lazy_RestResource_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RevBranch
		
		/// <summary>
		/// Raw RevBranch form, outside RevBranchWithSize.
		/// </summary>
		public static Image RevBranch_Raw
		{
			get
			{
				return lazy_RevBranch_Raw.Value;
			}
		}
		
		/// <summary>
		/// RevBranchWithSize returns this unsuffixed getter for IconSize.Normal.
		/// </summary>
		public static Image RevBranch
		{
			get
			{
				return lazy_RevBranch.Value;
			}
		}
		
		public static Image RevBranch_Unscaled
		{
			get
			{
				return lazy_RevBranch_Unscaled.Value;
			}
		}
		
		public static Image RevBranch_Half
		{
			get
			{
				return lazy_RevBranch_Half.Value;
			}
		}
		
		public static Image RevBranch_OneAndAHalf
		{
			get
			{
				return lazy_RevBranch_OneAndAHalf.Value;
			}
		}
		
		public static Image RevBranch_Double
		{
			get
			{
				return lazy_RevBranch_Double.Value;
			}
		}
		
		/// <summary>
		/// Returns RevBranch getters only, never those of the RevChangesDisk region. For example,
		/// IconSize.Unscaled gives RevBranch_Unscaled.
		/// </summary>
		public static Image RevBranchWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RevBranch_Half;
				}

				case IconSize.Normal:
				{
					return RevBranch;
				}

				case IconSize.Unscaled:
				{
					return RevBranch_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RevBranch_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RevBranch_Double;
				}

				default:
				{
					// Every unmatched IconSize value throws here.
					throw new NotSupportedException($"RevBranchWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware RevBranch. It is read only by this name.
		/// </summary>
		public static Image RevBranch_DarkModeAware
		{
			get
			{
				return lazy_RevBranch_DarkModeAware.Value;
			}
		}
		
		#endregion
		
		#region RevChangesDisk
		
		/// <summary>
		/// Raw RevChangesDisk image. RevChangesDiskWithSize does not return it.
		/// </summary>
		public static Image RevChangesDisk_Raw
		{
			get
			{
				return lazy_RevChangesDisk_Raw.Value;
			}
		}
		
		/// <summary>
		/// Normal-size RevChangesDisk, returned for IconSize.Normal.
		/// </summary>
		public static Image RevChangesDisk
		{
			get
			{
				return lazy_RevChangesDisk.Value;
			}
		}
		
		public static Image RevChangesDisk_Unscaled
		{
			get
			{
				return lazy_RevChangesDisk_Unscaled.Value;
			}
		}
		
		public static Image RevChangesDisk_Half
		{
			get
			{
				return lazy_RevChangesDisk_Half.Value;
			}
		}
		
		public static Image RevChangesDisk_OneAndAHalf
		{
			get
			{
				return lazy_RevChangesDisk_OneAndAHalf.Value;
			}
		}
		
		public static Image RevChangesDisk_Double
		{
			get
			{
				return lazy_RevChangesDisk_Double.Value;
			}
		}
		
		/// <summary>
		/// Trace: RevChangesDiskWithSize(IconSize.Double) returns RevChangesDisk_Double, which is
		/// lazy_RevChangesDisk_Double.Value.
		/// </summary>
		public static Image RevChangesDiskWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
				{
					return RevChangesDisk_Half;
				}

				case IconSize.Normal:
				{
					return RevChangesDisk;
				}

				case IconSize.Unscaled:
				{
					return RevChangesDisk_Unscaled;
				}

				case IconSize.OneAndAHalf:
				{
					return RevChangesDisk_OneAndAHalf;
				}

				case IconSize.Double:
				{
					return RevChangesDisk_Double;
				}

				default:
				{
					// Thrown for any IconSize value that none of the five cases matches.
					throw new NotSupportedException($"RevChangesDiskWithSize does not support size {iconSize}");
				}
			}
		}
		
		/// <summary>
		/// Dark-mode-aware RevChangesDisk, the last getter here. Like every _DarkModeAware getter
		/// in this class, it has no case in its region's WithSize method.
		/// </summary>
		public static Image RevChangesDisk_DarkModeAware
		{
			get
			{
				return lazy_RevChangesDisk_DarkModeAware.Value;
			}
		}
		
		#endregion
		
	}
}
