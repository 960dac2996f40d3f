/*
 * Exposes a run of named icons as static Image properties, six per icon: _Raw, an unsuffixed one,
 * _Unscaled, _Half, _OneAndAHalf and _Double. Each getter does nothing but return the Value of the
 * lazy_ field with the same name, so when and how an image is loaded or scaled is decided by that
 * field, not here. For each icon, a WithSize method turns an IconSize into one of five of those
 * properties through a switch and throws NotSupportedException for any other value. No WithSize
 * method returns a _Raw image, and none of these members keeps state or needs calls in a set
 * order.
 */
namespace Zenranix.Modeler.Theming
{
	using System;
	using System.Drawing;
	using System.Resources;
	using Zenranix.Modeler.Utility;

	public partial class Icons
	{
		/// <summary>
		/// Resolves the requested IconSize to a SearchDisabled property. For example, IconSize.Half
		/// returns SearchDisabled_Half and IconSize.Normal returns the suffix-free SearchDisabled.
		/// The method only selects, so a call costs one switch plus whatever the chosen property's
		/// getter does.
		/// </summary>
		public static Image SearchDisabledWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SearchDisabled_Half;
				case IconSize.Normal:
					return SearchDisabled;
				case IconSize.NormalUnscaled:
					return SearchDisabled_Unscaled;
				case IconSize.OneAndAHalf:
					return SearchDisabled_OneAndAHalf;
				case IconSize.Double:
					return SearchDisabled_Double;
				default:
					// Reached for any value other than the five named sizes, such as (IconSize)99
					// cast from an int. string.Format puts the size after the method name, and
					// that name is a typed literal that will not follow a rename.
					throw new NotSupportedException(string.Format("SearchDisabledWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// No case in ServerWithSize reaches this _Raw variant, so code that needs it must read
		/// Server_Raw directly rather than go through the size lookup.
		/// </summary>
		public static Image Server_Raw
		{
			get { return lazy_Server_Raw.Value; }
		}

		/// <summary>
		/// This suffix-free property is the one IconSize.Normal selects. IconSize.NormalUnscaled
		/// selects Server_Unscaled instead, so those two sizes are not interchangeable.
		/// </summary>
		public static Image Server
		{
			get { return lazy_Server.Value; }
		}

		public static Image Server_Unscaled
		{
			get { return lazy_Server_Unscaled.Value; }
		}

		public static Image Server_Half
		{
			get { return lazy_Server_Half.Value; }
		}

		public static Image Server_OneAndAHalf
		{
			get { return lazy_Server_OneAndAHalf.Value; }
		}

		public static Image Server_Double
		{
			get { return lazy_Server_Double.Value; }
		}

		/// <summary>
		/// Trace: ServerWithSize(IconSize.OneAndAHalf) passes the Half and Normal cases, matches
		/// OneAndAHalf and returns Server_OneAndAHalf, whose getter yields
		/// lazy_Server_OneAndAHalf.Value.
		/// </summary>
		public static Image ServerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Server_Half;
				case IconSize.Normal:
					return Server;
				case IconSize.NormalUnscaled:
					return Server_Unscaled;
				case IconSize.OneAndAHalf:
					return Server_OneAndAHalf;
				case IconSize.Double:
					return Server_Double;
				default:
					// If IconSize gains another member, this method throws for it until a case is
					// added here. The same holds for each WithSize method in this file.
					throw new NotSupportedException(string.Format("ServerWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Like its siblings, this getter adds no logic. The returned image is exactly what
		/// lazy_ServiceIconZenranix_Raw.Value yields at the time of the read.
		/// </summary>
		public static Image ServiceIconZenranix_Raw
		{
			get { return lazy_ServiceIconZenranix_Raw.Value; }
		}

		public static Image ServiceIconZenranix
		{
			get { return lazy_ServiceIconZenranix.Value; }
		}

		public static Image ServiceIconZenranix_Unscaled
		{
			get { return lazy_ServiceIconZenranix_Unscaled.Value; }
		}

		public static Image ServiceIconZenranix_Half
		{
			get { return lazy_ServiceIconZenranix_Half.Value; }
		}

		public static Image ServiceIconZenranix_OneAndAHalf
		{
			get { return lazy_ServiceIconZenranix_OneAndAHalf.Value; }
		}

		public static Image ServiceIconZenranix_Double
		{
			get { return lazy_ServiceIconZenranix_Double.Value; }
		}

		/// <summary>
		/// Returns one of the five scaled ServiceIconZenranix variants, never the _Raw one.
		/// </summary>
		public static Image ServiceIconZenranixWithSize(IconSize iconSize)
		{
			// Each case label is a distinct constant, so their order does not affect which branch
			// runs. Reordering them changes nothing, while dropping one sends that size to the
			// throwing default.
			switch (iconSize)
			{
				case IconSize.Half:
					return ServiceIconZenranix_Half;
				case IconSize.Normal:
					return ServiceIconZenranix;
				case IconSize.NormalUnscaled:
					return ServiceIconZenranix_Unscaled;
				case IconSize.OneAndAHalf:
					return ServiceIconZenranix_OneAndAHalf;
				case IconSize.Double:
					return ServiceIconZenranix_Double;
				default:
					// An unmatched size ends here rather than falling back to the Normal image, so
					// a caller passing an unsupported value gets an exception instead of a
					// silently chosen icon.
					throw new NotSupportedException(string.Format("ServiceIconZenranixWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// ServiceIconPlaceholder_Raw and the five properties after it follow the same one-line
		/// pattern. Each is bound to the field named by prefixing lazy_ to its own name.
		/// </summary>
		public static Image ServiceIconPlaceholder_Raw
		{
			get { return lazy_ServiceIconPlaceholder_Raw.Value; }
		}

		public static Image ServiceIconPlaceholder
		{
			get { return lazy_ServiceIconPlaceholder.Value; }
		}

		public static Image ServiceIconPlaceholder_Unscaled
		{
			get { return lazy_ServiceIconPlaceholder_Unscaled.Value; }
		}

		public static Image ServiceIconPlaceholder_Half
		{
			get { return lazy_ServiceIconPlaceholder_Half.Value; }
		}

		public static Image ServiceIconPlaceholder_OneAndAHalf
		{
			get { return lazy_ServiceIconPlaceholder_OneAndAHalf.Value; }
		}

		public static Image ServiceIconPlaceholder_Double
		{
			get { return lazy_ServiceIconPlaceholder_Double.Value; }
		}

		/// <summary>
		/// Normal and NormalUnscaled are the two cases whose targets do not simply append the enum
		/// member name. Normal maps to the bare ServiceIconPlaceholder, and NormalUnscaled maps to
		/// ServiceIconPlaceholder_Unscaled.
		/// </summary>
		public static Image ServiceIconPlaceholderWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ServiceIconPlaceholder_Half;
				case IconSize.Normal:
					return ServiceIconPlaceholder;
				case IconSize.NormalUnscaled:
					return ServiceIconPlaceholder_Unscaled;
				case IconSize.OneAndAHalf:
					return ServiceIconPlaceholder_OneAndAHalf;
				case IconSize.Double:
					return ServiceIconPlaceholder_Double;
				default:
					// The message names ServiceIconPlaceholderWithSize and the offending size,
					// which tells which icon lookup failed when several run in a row.
					throw new NotSupportedException(string.Format("ServiceIconPlaceholderWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// SettingsWithSize has no branch for this variant, so only direct reads of Settings_Raw
		/// reach lazy_Settings_Raw.
		/// </summary>
		public static Image Settings_Raw
		{
			get { return lazy_Settings_Raw.Value; }
		}

		public static Image Settings
		{
			get { return lazy_Settings.Value; }
		}

		public static Image Settings_Unscaled
		{
			get { return lazy_Settings_Unscaled.Value; }
		}

		public static Image Settings_Half
		{
			get { return lazy_Settings_Half.Value; }
		}

		public static Image Settings_OneAndAHalf
		{
			get { return lazy_Settings_OneAndAHalf.Value; }
		}

		public static Image Settings_Double
		{
			get { return lazy_Settings_Double.Value; }
		}

		/// <summary>
		/// Pure dispatch with no caching of its own. Calling SettingsWithSize twice with the same
		/// size reads the same property twice, and any reuse of the Image depends on the lazy_
		/// field behind it.
		/// </summary>
		public static Image SettingsWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Settings_Half;
				case IconSize.Normal:
					return Settings;
				case IconSize.NormalUnscaled:
					return Settings_Unscaled;
				case IconSize.OneAndAHalf:
					return Settings_OneAndAHalf;
				case IconSize.Double:
					return Settings_Double;
				default:
					// The exception type is NotSupportedException, not an argument exception, so
					// that is what callers catching failures from these lookups must expect.
					throw new NotSupportedException(string.Format("SettingsWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Share_Raw sits apart from the IconSize mapping; reading it by name is the only route to
		/// lazy_Share_Raw.
		/// </summary>
		public static Image Share_Raw
		{
			get { return lazy_Share_Raw.Value; }
		}

		public static Image Share
		{
			get { return lazy_Share.Value; }
		}

		public static Image Share_Unscaled
		{
			get { return lazy_Share_Unscaled.Value; }
		}

		public static Image Share_Half
		{
			get { return lazy_Share_Half.Value; }
		}

		public static Image Share_OneAndAHalf
		{
			get { return lazy_Share_OneAndAHalf.Value; }
		}

		public static Image Share_Double
		{
			get { return lazy_Share_Double.Value; }
		}

		/// <summary>
		/// Example: ShareWithSize(IconSize.Half) returns Share_Half, while
		/// ShareWithSize(IconSize.Normal) returns Share itself.
		/// </summary>
		public static Image ShareWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Share_Half;
				case IconSize.Normal:
					return Share;
				case IconSize.NormalUnscaled:
					return Share_Unscaled;
				case IconSize.OneAndAHalf:
					return Share_OneAndAHalf;
				case IconSize.Double:
					return Share_Double;
				default:
					// The resulting message reads "ShareWithSize does not support size " followed
					// by the enum value as string.Format renders it.
					throw new NotSupportedException(string.Format("ShareWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// This property gives the image straight from lazy_ShowFormAction_Raw without size
		/// selection; ShowFormActionWithSize does not return it.
		/// </summary>
		public static Image ShowFormAction_Raw
		{
			get { return lazy_ShowFormAction_Raw.Value; }
		}

		public static Image ShowFormAction
		{
			get { return lazy_ShowFormAction.Value; }
		}

		public static Image ShowFormAction_Unscaled
		{
			get { return lazy_ShowFormAction_Unscaled.Value; }
		}

		public static Image ShowFormAction_Half
		{
			get { return lazy_ShowFormAction_Half.Value; }
		}

		public static Image ShowFormAction_OneAndAHalf
		{
			get { return lazy_ShowFormAction_OneAndAHalf.Value; }
		}

		public static Image ShowFormAction_Double
		{
			get { return lazy_ShowFormAction_Double.Value; }
		}

		/// <summary>
		/// The switch covers exactly five IconSize members and returns from each one. Every path
		/// therefore leaves the method with either an Image or an exception.
		/// </summary>
		public static Image ShowFormActionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ShowFormAction_Half;
				case IconSize.Normal:
					return ShowFormAction;
				case IconSize.NormalUnscaled:
					return ShowFormAction_Unscaled;
				case IconSize.OneAndAHalf:
					return ShowFormAction_OneAndAHalf;
				case IconSize.Double:
					return ShowFormAction_Double;
				default:
					// There is no default image: an unlisted size always throws rather than
					// returning null.
					throw new NotSupportedException(string.Format("ShowFormActionWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Like the other _Raw properties, this one has no IconSize that maps to it.
		/// </summary>
		public static Image ShowMessageAction_Raw
		{
			get { return lazy_ShowMessageAction_Raw.Value; }
		}

		public static Image ShowMessageAction
		{
			get { return lazy_ShowMessageAction.Value; }
		}

		public static Image ShowMessageAction_Unscaled
		{
			get { return lazy_ShowMessageAction_Unscaled.Value; }
		}

		public static Image ShowMessageAction_Half
		{
			get { return lazy_ShowMessageAction_Half.Value; }
		}

		public static Image ShowMessageAction_OneAndAHalf
		{
			get { return lazy_ShowMessageAction_OneAndAHalf.Value; }
		}

		public static Image ShowMessageAction_Double
		{
			get { return lazy_ShowMessageAction_Double.Value; }
		}

		/// <summary>
		/// Trace: ShowMessageActionWithSize(IconSize.NormalUnscaled) matches the third case and
		/// returns ShowMessageAction_Unscaled. It does not return the suffix-free
		/// ShowMessageAction, which IconSize.Normal gives.
		/// </summary>
		public static Image ShowMessageActionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ShowMessageAction_Half;
				case IconSize.Normal:
					return ShowMessageAction;
				case IconSize.NormalUnscaled:
					return ShowMessageAction_Unscaled;
				case IconSize.OneAndAHalf:
					return ShowMessageAction_OneAndAHalf;
				case IconSize.Double:
					return ShowMessageAction_Double;
				default:
					throw new NotSupportedException(string.Format("ShowMessageActionWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Read only by name. ShowMoreWithSize stops at the five sized variants.
		/// </summary>
		public static Image ShowMore_Raw
		{
			get { return lazy_ShowMore_Raw.Value; }
		}

		public static Image ShowMore
		{
			get { return lazy_ShowMore.Value; }
		}

		public static Image ShowMore_Unscaled
		{
			get { return lazy_ShowMore_Unscaled.Value; }
		}

		public static Image ShowMore_Half
		{
			get { return lazy_ShowMore_Half.Value; }
		}

		public static Image ShowMore_OneAndAHalf
		{
			get { return lazy_ShowMore_OneAndAHalf.Value; }
		}

		public static Image ShowMore_Double
		{
			get { return lazy_ShowMore_Double.Value; }
		}

		/// <summary>
		/// The selected property's result is returned as-is, with no null check. Whatever
		/// lazy_ShowMore_Half.Value or its siblings yield is handed straight to the caller.
		/// </summary>
		public static Image ShowMoreWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ShowMore_Half;
				case IconSize.Normal:
					return ShowMore;
				case IconSize.NormalUnscaled:
					return ShowMore_Unscaled;
				case IconSize.OneAndAHalf:
					return ShowMore_OneAndAHalf;
				case IconSize.Double:
					return ShowMore_Double;
				default:
					// Failing here is the only non-returning path in ShowMoreWithSize.
					throw new NotSupportedException(string.Format("ShowMoreWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// SidebarToggle_Raw reads lazy_SidebarToggle_Raw.Value on each access and is outside the
		/// size lookup.
		/// </summary>
		public static Image SidebarToggle_Raw
		{
			get { return lazy_SidebarToggle_Raw.Value; }
		}

		public static Image SidebarToggle
		{
			get { return lazy_SidebarToggle.Value; }
		}

		public static Image SidebarToggle_Unscaled
		{
			get { return lazy_SidebarToggle_Unscaled.Value; }
		}

		public static Image SidebarToggle_Half
		{
			get { return lazy_SidebarToggle_Half.Value; }
		}

		public static Image SidebarToggle_OneAndAHalf
		{
			get { return lazy_SidebarToggle_OneAndAHalf.Value; }
		}

		public static Image SidebarToggle_Double
		{
			get { return lazy_SidebarToggle_Double.Value; }
		}

		/// <summary>
		/// Each handled IconSize member maps to exactly one SidebarToggle property, and no two
		/// members share a target. The five sizes therefore give five distinct property reads.
		/// </summary>
		public static Image SidebarToggleWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SidebarToggle_Half;
				case IconSize.Normal:
					return SidebarToggle;
				case IconSize.NormalUnscaled:
					return SidebarToggle_Unscaled;
				case IconSize.OneAndAHalf:
					return SidebarToggle_OneAndAHalf;
				case IconSize.Double:
					return SidebarToggle_Double;
				default:
					// An IconSize value that is not one of the five cases throws, including values
					// added to the enum later.
					throw new NotSupportedException(string.Format("SidebarToggleWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Not reachable through SignInWithSize; only a direct read returns this _Raw image.
		/// </summary>
		public static Image SignIn_Raw
		{
			get { return lazy_SignIn_Raw.Value; }
		}

		public static Image SignIn
		{
			get { return lazy_SignIn.Value; }
		}

		public static Image SignIn_Unscaled
		{
			get { return lazy_SignIn_Unscaled.Value; }
		}

		public static Image SignIn_Half
		{
			get { return lazy_SignIn_Half.Value; }
		}

		public static Image SignIn_OneAndAHalf
		{
			get { return lazy_SignIn_OneAndAHalf.Value; }
		}

		public static Image SignIn_Double
		{
			get { return lazy_SignIn_Double.Value; }
		}

		/// <summary>
		/// Example: SignInWithSize(IconSize.Double) matches the last case and returns
		/// SignIn_Double, whose getter returns lazy_SignIn_Double.Value.
		/// </summary>
		public static Image SignInWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SignIn_Half;
				case IconSize.Normal:
					return SignIn;
				case IconSize.NormalUnscaled:
					return SignIn_Unscaled;
				case IconSize.OneAndAHalf:
					return SignIn_OneAndAHalf;
				case IconSize.Double:
					return SignIn_Double;
				default:
					// Because the size is formatted into the message, a bad value passed from
					// settings or a cast shows up in the exception text.
					throw new NotSupportedException(string.Format("SignInWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// SignOut_Raw, like each _Raw getter here, has no counterpart in the IconSize switch
		/// below.
		/// </summary>
		public static Image SignOut_Raw
		{
			get { return lazy_SignOut_Raw.Value; }
		}

		public static Image SignOut
		{
			get { return lazy_SignOut.Value; }
		}

		public static Image SignOut_Unscaled
		{
			get { return lazy_SignOut_Unscaled.Value; }
		}

		public static Image SignOut_Half
		{
			get { return lazy_SignOut_Half.Value; }
		}

		public static Image SignOut_OneAndAHalf
		{
			get { return lazy_SignOut_OneAndAHalf.Value; }
		}

		public static Image SignOut_Double
		{
			get { return lazy_SignOut_Double.Value; }
		}

		/// <summary>
		/// The argument is matched by value only, so two callers asking for the same IconSize are
		/// routed to the same SignOut property.
		/// </summary>
		public static Image SignOutWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SignOut_Half;
				case IconSize.Normal:
					return SignOut;
				case IconSize.NormalUnscaled:
					return SignOut_Unscaled;
				case IconSize.OneAndAHalf:
					return SignOut_OneAndAHalf;
				case IconSize.Double:
					return SignOut_Double;
				default:
					throw new NotSupportedException(string.Format("SignOutWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Direct access to lazy_SkipBreakpoint_Raw; SkipBreakpointWithSize never selects it.
		/// </summary>
		public static Image SkipBreakpoint_Raw
		{
			get { return lazy_SkipBreakpoint_Raw.Value; }
		}

		public static Image SkipBreakpoint
		{
			get { return lazy_SkipBreakpoint.Value; }
		}

		public static Image SkipBreakpoint_Unscaled
		{
			get { return lazy_SkipBreakpoint_Unscaled.Value; }
		}

		public static Image SkipBreakpoint_Half
		{
			get { return lazy_SkipBreakpoint_Half.Value; }
		}

		public static Image SkipBreakpoint_OneAndAHalf
		{
			get { return lazy_SkipBreakpoint_OneAndAHalf.Value; }
		}

		public static Image SkipBreakpoint_Double
		{
			get { return lazy_SkipBreakpoint_Double.Value; }
		}

		/// <summary>
		/// Trace: SkipBreakpointWithSize(IconSize.Normal) returns SkipBreakpoint, the unsuffixed
		/// property, not SkipBreakpoint_Unscaled.
		/// </summary>
		public static Image SkipBreakpointWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SkipBreakpoint_Half;
				case IconSize.Normal:
					return SkipBreakpoint;
				case IconSize.NormalUnscaled:
					return SkipBreakpoint_Unscaled;
				case IconSize.OneAndAHalf:
					return SkipBreakpoint_OneAndAHalf;
				case IconSize.Double:
					return SkipBreakpoint_Double;
				default:
					throw new NotSupportedException(string.Format("SkipBreakpointWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Another _Raw property kept out of the size mapping; reading it is the sole way to get
		/// lazy_SkipConditionalBreakpoint_Raw.Value.
		/// </summary>
		public static Image SkipConditionalBreakpoint_Raw
		{
			get { return lazy_SkipConditionalBreakpoint_Raw.Value; }
		}

		public static Image SkipConditionalBreakpoint
		{
			get { return lazy_SkipConditionalBreakpoint.Value; }
		}

		public static Image SkipConditionalBreakpoint_Unscaled
		{
			get { return lazy_SkipConditionalBreakpoint_Unscaled.Value; }
		}

		public static Image SkipConditionalBreakpoint_Half
		{
			get { return lazy_SkipConditionalBreakpoint_Half.Value; }
		}

		public static Image SkipConditionalBreakpoint_OneAndAHalf
		{
			get { return lazy_SkipConditionalBreakpoint_OneAndAHalf.Value; }
		}

		public static Image SkipConditionalBreakpoint_Double
		{
			get { return lazy_SkipConditionalBreakpoint_Double.Value; }
		}

		/// <summary>
		/// The same five-way mapping as the other WithSize methods, with targets named
		/// SkipConditionalBreakpoint plus the size suffix, or no suffix for Normal.
		/// </summary>
		public static Image SkipConditionalBreakpointWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SkipConditionalBreakpoint_Half;
				case IconSize.Normal:
					return SkipConditionalBreakpoint;
				case IconSize.NormalUnscaled:
					return SkipConditionalBreakpoint_Unscaled;
				case IconSize.OneAndAHalf:
					return SkipConditionalBreakpoint_OneAndAHalf;
				case IconSize.Double:
					return SkipConditionalBreakpoint_Double;
				default:
					throw new NotSupportedException(string.Format("SkipConditionalBreakpointWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Snippet_Raw is exposed for direct reads; SnippetWithSize does not return it.
		/// </summary>
		public static Image Snippet_Raw
		{
			get { return lazy_Snippet_Raw.Value; }
		}

		public static Image Snippet
		{
			get { return lazy_Snippet.Value; }
		}

		public static Image Snippet_Unscaled
		{
			get { return lazy_Snippet_Unscaled.Value; }
		}

		public static Image Snippet_Half
		{
			get { return lazy_Snippet_Half.Value; }
		}

		public static Image Snippet_OneAndAHalf
		{
			get { return lazy_Snippet_OneAndAHalf.Value; }
		}

		public static Image Snippet_Double
		{
			get { return lazy_Snippet_Double.Value; }
		}

		/// <summary>
		/// A new size needs a new case here as well as a matching Snippet property and lazy_ field,
		/// or it reaches the default throw.
		/// </summary>
		public static Image SnippetWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Snippet_Half;
				case IconSize.Normal:
					return Snippet;
				case IconSize.NormalUnscaled:
					return Snippet_Unscaled;
				case IconSize.OneAndAHalf:
					return Snippet_OneAndAHalf;
				case IconSize.Double:
					return Snippet_Double;
				default:
					throw new NotSupportedException(string.Format("SnippetWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Spinner_Raw returns lazy_Spinner_Raw.Value and is left out of SpinnerWithSize.
		/// </summary>
		public static Image Spinner_Raw
		{
			get { return lazy_Spinner_Raw.Value; }
		}

		public static Image Spinner
		{
			get { return lazy_Spinner.Value; }
		}

		public static Image Spinner_Unscaled
		{
			get { return lazy_Spinner_Unscaled.Value; }
		}

		public static Image Spinner_Half
		{
			get { return lazy_Spinner_Half.Value; }
		}

		public static Image Spinner_OneAndAHalf
		{
			get { return lazy_Spinner_OneAndAHalf.Value; }
		}

		public static Image Spinner_Double
		{
			get { return lazy_Spinner_Double.Value; }
		}

		/// <summary>
		/// Example: SpinnerWithSize(IconSize.OneAndAHalf) returns Spinner_OneAndAHalf; an undefined
		/// size throws below.
		/// </summary>
		public static Image SpinnerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Spinner_Half;
				case IconSize.Normal:
					return Spinner;
				case IconSize.NormalUnscaled:
					return Spinner_Unscaled;
				case IconSize.OneAndAHalf:
					return Spinner_OneAndAHalf;
				case IconSize.Double:
					return Spinner_Double;
				default:
					throw new NotSupportedException(string.Format("SpinnerWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// SprintrFeature_Raw is only reached by name, never through an IconSize.
		/// </summary>
		public static Image SprintrFeature_Raw
		{
			get { return lazy_SprintrFeature_Raw.Value; }
		}

		public static Image SprintrFeature
		{
			get { return lazy_SprintrFeature.Value; }
		}

		public static Image SprintrFeature_Unscaled
		{
			get { return lazy_SprintrFeature_Unscaled.Value; }
		}

		public static Image SprintrFeature_Half
		{
			get { return lazy_SprintrFeature_Half.Value; }
		}

		public static Image SprintrFeature_OneAndAHalf
		{
			get { return lazy_SprintrFeature_OneAndAHalf.Value; }
		}

		public static Image SprintrFeature_Double
		{
			get { return lazy_SprintrFeature_Double.Value; }
		}

		/// <summary>
		/// Each branch returns immediately, so the first matching case ends the method and no later
		/// case is evaluated.
		/// </summary>
		public static Image SprintrFeatureWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SprintrFeature_Half;
				case IconSize.Normal:
					return SprintrFeature;
				case IconSize.NormalUnscaled:
					return SprintrFeature_Unscaled;
				case IconSize.OneAndAHalf:
					return SprintrFeature_OneAndAHalf;
				case IconSize.Double:
					return SprintrFeature_Double;
				default:
					throw new NotSupportedException(string.Format("SprintrFeatureWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Direct route to lazy_SprintrTask_Raw.Value; no size value selects it.
		/// </summary>
		public static Image SprintrTask_Raw
		{
			get { return lazy_SprintrTask_Raw.Value; }
		}

		public static Image SprintrTask
		{
			get { return lazy_SprintrTask.Value; }
		}

		public static Image SprintrTask_Unscaled
		{
			get { return lazy_SprintrTask_Unscaled.Value; }
		}

		public static Image SprintrTask_Half
		{
			get { return lazy_SprintrTask_Half.Value; }
		}

		public static Image SprintrTask_OneAndAHalf
		{
			get { return lazy_SprintrTask_OneAndAHalf.Value; }
		}

		public static Image SprintrTask_Double
		{
			get { return lazy_SprintrTask_Double.Value; }
		}

		/// <summary>
		/// Trace: SprintrTaskWithSize(IconSize.Half) matches the first case and returns
		/// SprintrTask_Half.
		/// </summary>
		public static Image SprintrTaskWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return SprintrTask_Half;
				case IconSize.Normal:
					return SprintrTask;
				case IconSize.NormalUnscaled:
					return SprintrTask_Unscaled;
				case IconSize.OneAndAHalf:
					return SprintrTask_OneAndAHalf;
				case IconSize.Double:
					return SprintrTask_Double;
				default:
					throw new NotSupportedException(string.Format("SprintrTaskWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Start_Raw is read by name only; StartWithSize does not map any IconSize to it.
		/// </summary>
		public static Image Start_Raw
		{
			get { return lazy_Start_Raw.Value; }
		}

		public static Image Start
		{
			get { return lazy_Start.Value; }
		}

		public static Image Start_Unscaled
		{
			get { return lazy_Start_Unscaled.Value; }
		}

		public static Image Start_Half
		{
			get { return lazy_Start_Half.Value; }
		}

		public static Image Start_OneAndAHalf
		{
			get { return lazy_Start_OneAndAHalf.Value; }
		}

		public static Image Start_Double
		{
			get { return lazy_Start_Double.Value; }
		}

		/// <summary>
		/// The five results for Start differ only in suffix: _Half, none, _Unscaled, _OneAndAHalf
		/// and _Double.
		/// </summary>
		public static Image StartWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Start_Half;
				case IconSize.Normal:
					return Start;
				case IconSize.NormalUnscaled:
					return Start_Unscaled;
				case IconSize.OneAndAHalf:
					return Start_OneAndAHalf;
				case IconSize.Double:
					return Start_Double;
				default:
					throw new NotSupportedException(string.Format("StartWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Outside the IconSize mapping, like the other _Raw properties.
		/// </summary>
		public static Image StepInto_Raw
		{
			get { return lazy_StepInto_Raw.Value; }
		}

		public static Image StepInto
		{
			get { return lazy_StepInto.Value; }
		}

		public static Image StepInto_Unscaled
		{
			get { return lazy_StepInto_Unscaled.Value; }
		}

		public static Image StepInto_Half
		{
			get { return lazy_StepInto_Half.Value; }
		}

		public static Image StepInto_OneAndAHalf
		{
			get { return lazy_StepInto_OneAndAHalf.Value; }
		}

		public static Image StepInto_Double
		{
			get { return lazy_StepInto_Double.Value; }
		}

		/// <summary>
		/// StepIntoWithSize(IconSize.Double) returns StepInto_Double; any unlisted value throws
		/// instead of returning a default.
		/// </summary>
		public static Image StepIntoWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return StepInto_Half;
				case IconSize.Normal:
					return StepInto;
				case IconSize.NormalUnscaled:
					return StepInto_Unscaled;
				case IconSize.OneAndAHalf:
					return StepInto_OneAndAHalf;
				case IconSize.Double:
					return StepInto_Double;
				default:
					throw new NotSupportedException(string.Format("StepIntoWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// StepOut_Raw has no branch in StepOutWithSize below.
		/// </summary>
		public static Image StepOut_Raw
		{
			get { return lazy_StepOut_Raw.Value; }
		}

		public static Image StepOut
		{
			get { return lazy_StepOut.Value; }
		}

		public static Image StepOut_Unscaled
		{
			get { return lazy_StepOut_Unscaled.Value; }
		}

		public static Image StepOut_Half
		{
			get { return lazy_StepOut_Half.Value; }
		}

		public static Image StepOut_OneAndAHalf
		{
			get { return lazy_StepOut_OneAndAHalf.Value; }
		}

		public static Image StepOut_Double
		{
			get { return lazy_StepOut_Double.Value; }
		}

		/// <summary>
		/// This maps sizes to StepOut properties only. StepOutUp is a separate icon with its own
		/// getters and its own StepOutUpWithSize method.
		/// </summary>
		public static Image StepOutWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return StepOut_Half;
				case IconSize.Normal:
					return StepOut;
				case IconSize.NormalUnscaled:
					return StepOut_Unscaled;
				case IconSize.OneAndAHalf:
					return StepOut_OneAndAHalf;
				case IconSize.Double:
					return StepOut_Double;
				default:
					throw new NotSupportedException(string.Format("StepOutWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Read only by name; StepOutUpWithSize stops at the five sized variants.
		/// </summary>
		public static Image StepOutUp_Raw
		{
			get { return lazy_StepOutUp_Raw.Value; }
		}

		public static Image StepOutUp
		{
			get { return lazy_StepOutUp.Value; }
		}

		public static Image StepOutUp_Unscaled
		{
			get { return lazy_StepOutUp_Unscaled.Value; }
		}

		public static Image StepOutUp_Half
		{
			get { return lazy_StepOutUp_Half.Value; }
		}

		public static Image StepOutUp_OneAndAHalf
		{
			get { return lazy_StepOutUp_OneAndAHalf.Value; }
		}

		public static Image StepOutUp_Double
		{
			get { return lazy_StepOutUp_Double.Value; }
		}

		/// <summary>
		/// Trace: StepOutUpWithSize(IconSize.NormalUnscaled) returns StepOutUp_Unscaled.
		/// </summary>
		public static Image StepOutUpWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return StepOutUp_Half;
				case IconSize.Normal:
					return StepOutUp;
				case IconSize.NormalUnscaled:
					return StepOutUp_Unscaled;
				case IconSize.OneAndAHalf:
					return StepOutUp_OneAndAHalf;
				case IconSize.Double:
					return StepOutUp_Double;
				default:
					throw new NotSupportedException(string.Format("StepOutUpWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// StepOver_Raw is reached only by a direct read.
		/// </summary>
		public static Image StepOver_Raw
		{
			get { return lazy_StepOver_Raw.Value; }
		}

		public static Image StepOver
		{
			get { return lazy_StepOver.Value; }
		}

		public static Image StepOver_Unscaled
		{
			get { return lazy_StepOver_Unscaled.Value; }
		}

		public static Image StepOver_Half
		{
			get { return lazy_StepOver_Half.Value; }
		}

		public static Image StepOver_OneAndAHalf
		{
			get { return lazy_StepOver_OneAndAHalf.Value; }
		}

		public static Image StepOver_Double
		{
			get { return lazy_StepOver_Double.Value; }
		}

		/// <summary>
		/// Same dispatch as the other icons: the matched size picks the StepOver property with that
		/// suffix.
		/// </summary>
		public static Image StepOverWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return StepOver_Half;
				case IconSize.Normal:
					return StepOver;
				case IconSize.NormalUnscaled:
					return StepOver_Unscaled;
				case IconSize.OneAndAHalf:
					return StepOver_OneAndAHalf;
				case IconSize.Double:
					return StepOver_Double;
				default:
					throw new NotSupportedException(string.Format("StepOverWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Stop_Raw is the last _Raw property here and, like the rest, has no IconSize that reaches
		/// it.
		/// </summary>
		public static Image Stop_Raw
		{
			get { return lazy_Stop_Raw.Value; }
		}

		public static Image Stop
		{
			get { return lazy_Stop.Value; }
		}

		public static Image Stop_Unscaled
		{
			get { return lazy_Stop_Unscaled.Value; }
		}

		public static Image Stop_Half
		{
			get { return lazy_Stop_Half.Value; }
		}

		public static Image Stop_OneAndAHalf
		{
			get { return lazy_Stop_OneAndAHalf.Value; }
		}

		public static Image Stop_Double
		{
			get { return lazy_Stop_Double.Value; }
		}

		/// <summary>
		/// Example: StopWithSize(IconSize.Normal) returns Stop, and StopWithSize(IconSize.Double)
		/// returns Stop_Double.
		/// </summary>
		public static Image StopWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Stop_Half;
				case IconSize.Normal:
					return Stop;
				case IconSize.NormalUnscaled:
					return Stop_Unscaled;
				case IconSize.OneAndAHalf:
					return Stop_OneAndAHalf;
				case IconSize.Double:
					return Stop_Double;
				default:
					// For a value like (IconSize)42, the message ends in the size's formatted
					// text, and the exception leaves StopWithSize without returning an Image.
					throw new NotSupportedException(string.Format("StopWithSize does not support size {0}", iconSize));
			}
		}
	}
}
