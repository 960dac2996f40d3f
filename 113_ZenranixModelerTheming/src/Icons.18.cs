/*
 * Exposes icon images as static read-only properties of the partial Icons class, with each getter
 * returning the Value of a matching lazy_ field rather than building an image itself. Icons come
 * in families that share a stem name, with _Raw, plain, _Unscaled, _Half, _OneAndAHalf, _Double
 * and _DarkModeAware variants. After most families comes a WithSize method that turns an IconSize
 * value into one of five size variants through a switch, so callers can choose the size at run
 * time instead of naming a property. The _Raw and _DarkModeAware variants are never returned by
 * any switch and can only be read by name. No state is kept here beyond the fields the getters
 * read, and no call order is required.
 */
using System;
using System.Drawing;
using Eto.Forms;
using System.Runtime.Versioning;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// Reads lazy_ServiceIconPlaceholder_Half.Value on every access and keeps no copy of its
		/// own, so whether an image is reused or rebuilt depends on that field.
		/// ServiceIconPlaceholderWithSize returns this property for IconSize.Half.
		/// </summary>
		public static Image ServiceIconPlaceholder_Half => lazy_ServiceIconPlaceholder_Half.Value;
		public static Image ServiceIconPlaceholder_OneAndAHalf => lazy_ServiceIconPlaceholder_OneAndAHalf.Value;
		public static Image ServiceIconPlaceholder_Double => lazy_ServiceIconPlaceholder_Double.Value;

		/// <summary>
		/// Maps an IconSize to one of five placeholder variants, and each case returns at once, so
		/// only the first matching case runs. Example:
		/// ServiceIconPlaceholderWithSize(IconSize.OneAndAHalf) takes the fourth case and returns
		/// ServiceIconPlaceholder_OneAndAHalf, which then reads
		/// lazy_ServiceIconPlaceholder_OneAndAHalf.Value.
		/// </summary>
		public static Image ServiceIconPlaceholderWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return ServiceIconPlaceholder_Half;
				// _Default has no suffixed property of its own and maps to the plain
				// ServiceIconPlaceholder. Passing the default size therefore gives the same image
				// as reading the unsuffixed property directly.
				case IconSize._Default:     return ServiceIconPlaceholder;
				case IconSize.Unscaled:     return ServiceIconPlaceholder_Unscaled;
				case IconSize.OneAndAHalf:  return ServiceIconPlaceholder_OneAndAHalf;
				case IconSize.Double:       return ServiceIconPlaceholder_Double;
				// Any IconSize value not named in the five cases ends up here, including a number
				// cast to the enum such as (IconSize)42. An undefined enum value formats as its
				// integer, so the message reads "ServiceIconPlaceholderWithSize does not support
				// size 42". An IconSize member with no case in this switch also reaches this
				// branch.
				default:
					throw new NotSupportedException($"ServiceIconPlaceholderWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// ServiceIconPlaceholderWithSize does not return this variant for any size, so code that
		/// wants the dark-mode-aware image must read this property by name.
		/// </summary>
		public static Image ServiceIconPlaceholder_DarkModeAware => lazy_ServiceIconPlaceholder_DarkModeAware.Value;
		/// <summary>
		/// The Settings family starts here. Each of the six getters that follow reads only its own
		/// lazy_Settings_ field, so reading one variant does not touch the fields behind the
		/// others.
		/// </summary>
		public static Image Settings_Raw => lazy_Settings_Raw.Value;
		public static Image Settings => lazy_Settings.Value;
		public static Image Settings_Unscaled => lazy_Settings_Unscaled.Value;
		public static Image Settings_Half => lazy_Settings_Half.Value;
		public static Image Settings_OneAndAHalf => lazy_Settings_OneAndAHalf.Value;
		public static Image Settings_Double => lazy_Settings_Double.Value;

		/// <summary>
		/// Uses the same five-way mapping as the other WithSize methods. IconSize.Double gives
		/// Settings_Double, which reads lazy_Settings_Double.Value. IconSize.Unscaled gives
		/// Settings_Unscaled. Settings_Raw is never chosen.
		/// </summary>
		public static Image SettingsWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return Settings_Half;
				case IconSize._Default:     return Settings;
				case IconSize.Unscaled:     return Settings_Unscaled;
				case IconSize.OneAndAHalf:  return Settings_OneAndAHalf;
				case IconSize.Double:       return Settings_Double;
				// Throws instead of falling back to the plain Settings image, so an unsupported
				// size shows up as NotSupportedException at the call site rather than as a
				// wrong-sized icon.
				default:
					throw new NotSupportedException($"SettingsWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Like every _DarkModeAware property in this class, it lies outside the size switch.
		/// Choosing between it and the plain Settings icon is up to the caller.
		/// </summary>
		public static Image Settings_DarkModeAware => lazy_Settings_DarkModeAware.Value;
		/// <summary>
		/// The _Raw variant is also outside ShareWithSize, and no IconSize value reaches it.
		/// </summary>
		public static Image Share_Raw => lazy_Share_Raw.Value;
		public static Image Share => lazy_Share.Value;
		public static Image Share_Unscaled => lazy_Share_Unscaled.Value;
		public static Image Share_Half => lazy_Share_Half.Value;
		public static Image Share_OneAndAHalf => lazy_Share_OneAndAHalf.Value;
		public static Image Share_Double => lazy_Share_Double.Value;

		/// <summary>
		/// IconSize.Half returns Share_Half, and IconSize._Default returns the plain Share rather
		/// than Share_Raw. The other three named sizes each return the property with the matching
		/// suffix.
		/// </summary>
		public static Image ShareWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return Share_Half;
				case IconSize._Default:     return Share;
				case IconSize.Unscaled:     return Share_Unscaled;
				case IconSize.OneAndAHalf:  return Share_OneAndAHalf;
				case IconSize.Double:       return Share_Double;
				default:
					// The interpolated text contains the method name as a literal, so a logged
					// message alone shows which icon family rejected the size.
					throw new NotSupportedException($"ShareWithSize does not support size {iconSize}");
			}
		}
		public static Image Share_DarkModeAware => lazy_Share_DarkModeAware.Value;
		public static Image ShowFormAction_Raw => lazy_ShowFormAction_Raw.Value;
		public static Image ShowFormAction => lazy_ShowFormAction.Value;
		public static Image ShowFormAction_Unscaled => lazy_ShowFormAction_Unscaled.Value;
		public static Image ShowFormAction_Half => lazy_ShowFormAction_Half.Value;
		public static Image ShowFormAction_OneAndAHalf => lazy_ShowFormAction_OneAndAHalf.Value;
		public static Image ShowFormAction_Double => lazy_ShowFormAction_Double.Value;

		/// <summary>
		/// Example: ShowFormActionWithSize(IconSize.Unscaled) returns ShowFormAction_Unscaled.
		/// Calling it twice reads lazy_ShowFormAction_Unscaled.Value twice, since this method
		/// caches nothing.
		/// </summary>
		public static Image ShowFormActionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return ShowFormAction_Half;
				case IconSize._Default:     return ShowFormAction;
				case IconSize.Unscaled:     return ShowFormAction_Unscaled;
				case IconSize.OneAndAHalf:  return ShowFormAction_OneAndAHalf;
				case IconSize.Double:       return ShowFormAction_Double;
				default:
					throw new NotSupportedException($"ShowFormActionWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// The dark-mode-aware form of the ShowFormAction icon, read by name only.
		/// </summary>
		public static Image ShowFormAction_DarkModeAware => lazy_ShowFormAction_DarkModeAware.Value;
		public static Image ShowMessageAction_Raw => lazy_ShowMessageAction_Raw.Value;
		public static Image ShowMessageAction => lazy_ShowMessageAction.Value;
		public static Image ShowMessageAction_Unscaled => lazy_ShowMessageAction_Unscaled.Value;
		public static Image ShowMessageAction_Half => lazy_ShowMessageAction_Half.Value;
		public static Image ShowMessageAction_OneAndAHalf => lazy_ShowMessageAction_OneAndAHalf.Value;
		public static Image ShowMessageAction_Double => lazy_ShowMessageAction_Double.Value;

		/// <summary>
		/// Same switch shape as ShowFormActionWithSize. A size outside Half, _Default, Unscaled,
		/// OneAndAHalf and Double throws, naming ShowMessageActionWithSize in the message.
		/// </summary>
		public static Image ShowMessageActionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return ShowMessageAction_Half;
				case IconSize._Default:     return ShowMessageAction;
				case IconSize.Unscaled:     return ShowMessageAction_Unscaled;
				case IconSize.OneAndAHalf:  return ShowMessageAction_OneAndAHalf;
				case IconSize.Double:       return ShowMessageAction_Double;
				default:
					throw new NotSupportedException($"ShowMessageActionWithSize does not support size {iconSize}");
			}
		}
		public static Image ShowMessageAction_DarkModeAware => lazy_ShowMessageAction_DarkModeAware.Value;
		public static Image ShowMore_Raw => lazy_ShowMore_Raw.Value;
		public static Image ShowMore => lazy_ShowMore.Value;
		public static Image ShowMore_Unscaled => lazy_ShowMore_Unscaled.Value;
		public static Image ShowMore_Half => lazy_ShowMore_Half.Value;
		public static Image ShowMore_OneAndAHalf => lazy_ShowMore_OneAndAHalf.Value;
		public static Image ShowMore_Double => lazy_ShowMore_Double.Value;

		/// <summary>
		/// IconSize._Default returns ShowMore, the unsuffixed getter. The ShowMore_Raw and
		/// ShowMore_DarkModeAware variants are never returned.
		/// </summary>
		public static Image ShowMoreWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return ShowMore_Half;
				case IconSize._Default:     return ShowMore;
				case IconSize.Unscaled:     return ShowMore_Unscaled;
				case IconSize.OneAndAHalf:  return ShowMore_OneAndAHalf;
				case IconSize.Double:       return ShowMore_Double;
				default:
					throw new NotSupportedException($"ShowMoreWithSize does not support size {iconSize}");
			}
		}
		public static Image ShowMore_DarkModeAware => lazy_ShowMore_DarkModeAware.Value;
		public static Image ShowUserTaskPageButton_Raw => lazy_ShowUserTaskPageButton_Raw.Value;
		public static Image ShowUserTaskPageButton => lazy_ShowUserTaskPageButton.Value;
		public static Image ShowUserTaskPageButton_Unscaled => lazy_ShowUserTaskPageButton_Unscaled.Value;
		public static Image ShowUserTaskPageButton_Half => lazy_ShowUserTaskPageButton_Half.Value;
		public static Image ShowUserTaskPageButton_OneAndAHalf => lazy_ShowUserTaskPageButton_OneAndAHalf.Value;
		public static Image ShowUserTaskPageButton_Double => lazy_ShowUserTaskPageButton_Double.Value;

		/// <summary>
		/// Example: IconSize.OneAndAHalf returns ShowUserTaskPageButton_OneAndAHalf. A cast value
		/// such as (IconSize)-1 throws with "size -1" in the message.
		/// </summary>
		public static Image ShowUserTaskPageButtonWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return ShowUserTaskPageButton_Half;
				case IconSize._Default:     return ShowUserTaskPageButton;
				case IconSize.Unscaled:     return ShowUserTaskPageButton_Unscaled;
				case IconSize.OneAndAHalf:  return ShowUserTaskPageButton_OneAndAHalf;
				case IconSize.Double:       return ShowUserTaskPageButton_Double;
				default:
					throw new NotSupportedException($"ShowUserTaskPageButtonWithSize does not support size {iconSize}");
			}
		}
		public static Image ShowUserTaskPageButton_DarkModeAware => lazy_ShowUserTaskPageButton_DarkModeAware.Value;
		public static Image ShowWorkflowAdminPageButton_Raw => lazy_ShowWorkflowAdminPageButton_Raw.Value;
		public static Image ShowWorkflowAdminPageButton => lazy_ShowWorkflowAdminPageButton.Value;
		public static Image ShowWorkflowAdminPageButton_Unscaled => lazy_ShowWorkflowAdminPageButton_Unscaled.Value;
		public static Image ShowWorkflowAdminPageButton_Half => lazy_ShowWorkflowAdminPageButton_Half.Value;
		public static Image ShowWorkflowAdminPageButton_OneAndAHalf => lazy_ShowWorkflowAdminPageButton_OneAndAHalf.Value;
		public static Image ShowWorkflowAdminPageButton_Double => lazy_ShowWorkflowAdminPageButton_Double.Value;

		/// <summary>
		/// Mirrors the other WithSize methods for the ShowWorkflowAdminPageButton family. The
		/// result always comes from one of its five sized getters or from the exception.
		/// </summary>
		public static Image ShowWorkflowAdminPageButtonWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return ShowWorkflowAdminPageButton_Half;
				case IconSize._Default:     return ShowWorkflowAdminPageButton;
				case IconSize.Unscaled:     return ShowWorkflowAdminPageButton_Unscaled;
				case IconSize.OneAndAHalf:  return ShowWorkflowAdminPageButton_OneAndAHalf;
				case IconSize.Double:       return ShowWorkflowAdminPageButton_Double;
				default:
					throw new NotSupportedException($"ShowWorkflowAdminPageButtonWithSize does not support size {iconSize}");
			}
		}
		public static Image ShowWorkflowAdminPageButton_DarkModeAware => lazy_ShowWorkflowAdminPageButton_DarkModeAware.Value;
		public static Image SidebarToggle_Raw => lazy_SidebarToggle_Raw.Value;
		public static Image SidebarToggle => lazy_SidebarToggle.Value;
		public static Image SidebarToggle_Unscaled => lazy_SidebarToggle_Unscaled.Value;
		public static Image SidebarToggle_Half => lazy_SidebarToggle_Half.Value;
		public static Image SidebarToggle_OneAndAHalf => lazy_SidebarToggle_OneAndAHalf.Value;
		public static Image SidebarToggle_Double => lazy_SidebarToggle_Double.Value;

		/// <summary>
		/// IconSize.Double returns SidebarToggle_Double. The dark-mode-aware toggle image must be
		/// requested through SidebarToggle_DarkModeAware directly.
		/// </summary>
		public static Image SidebarToggleWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SidebarToggle_Half;
				case IconSize._Default:     return SidebarToggle;
				case IconSize.Unscaled:     return SidebarToggle_Unscaled;
				case IconSize.OneAndAHalf:  return SidebarToggle_OneAndAHalf;
				case IconSize.Double:       return SidebarToggle_Double;
				default:
					throw new NotSupportedException($"SidebarToggleWithSize does not support size {iconSize}");
			}
		}
		public static Image SidebarToggle_DarkModeAware => lazy_SidebarToggle_DarkModeAware.Value;
		public static Image SignIn_Raw => lazy_SignIn_Raw.Value;
		public static Image SignIn => lazy_SignIn.Value;
		public static Image SignIn_Unscaled => lazy_SignIn_Unscaled.Value;
		public static Image SignIn_Half => lazy_SignIn_Half.Value;
		public static Image SignIn_OneAndAHalf => lazy_SignIn_OneAndAHalf.Value;
		public static Image SignIn_Double => lazy_SignIn_Double.Value;

		/// <summary>
		/// Maps sizes for the SignIn family. IconSize.Half goes to SignIn_Half, which reads
		/// lazy_SignIn_Half.Value.
		/// </summary>
		public static Image SignInWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SignIn_Half;
				case IconSize._Default:     return SignIn;
				case IconSize.Unscaled:     return SignIn_Unscaled;
				case IconSize.OneAndAHalf:  return SignIn_OneAndAHalf;
				case IconSize.Double:       return SignIn_Double;
				default:
					throw new NotSupportedException($"SignInWithSize does not support size {iconSize}");
			}
		}
		public static Image SignIn_DarkModeAware => lazy_SignIn_DarkModeAware.Value;
		public static Image SignOut_Raw => lazy_SignOut_Raw.Value;
		public static Image SignOut => lazy_SignOut.Value;
		public static Image SignOut_Unscaled => lazy_SignOut_Unscaled.Value;
		public static Image SignOut_Half => lazy_SignOut_Half.Value;
		public static Image SignOut_OneAndAHalf => lazy_SignOut_OneAndAHalf.Value;
		public static Image SignOut_Double => lazy_SignOut_Double.Value;

		/// <summary>
		/// Same mapping for SignOut. Because each case returns, adding a case for a new IconSize
		/// member here does not affect the existing five.
		/// </summary>
		public static Image SignOutWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SignOut_Half;
				case IconSize._Default:     return SignOut;
				case IconSize.Unscaled:     return SignOut_Unscaled;
				case IconSize.OneAndAHalf:  return SignOut_OneAndAHalf;
				case IconSize.Double:       return SignOut_Double;
				default:
					throw new NotSupportedException($"SignOutWithSize does not support size {iconSize}");
			}
		}
		public static Image SignOut_DarkModeAware => lazy_SignOut_DarkModeAware.Value;
		public static Image SkipBreakpoint_Raw => lazy_SkipBreakpoint_Raw.Value;
		public static Image SkipBreakpoint => lazy_SkipBreakpoint.Value;
		public static Image SkipBreakpoint_Unscaled => lazy_SkipBreakpoint_Unscaled.Value;
		public static Image SkipBreakpoint_Half => lazy_SkipBreakpoint_Half.Value;
		public static Image SkipBreakpoint_OneAndAHalf => lazy_SkipBreakpoint_OneAndAHalf.Value;
		public static Image SkipBreakpoint_Double => lazy_SkipBreakpoint_Double.Value;

		/// <summary>
		/// Selects among the SkipBreakpoint variants. SkipBreakpointSmall is a separate family with
		/// its own fields and its own switch below, and it is not one of these sizes.
		/// </summary>
		public static Image SkipBreakpointWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SkipBreakpoint_Half;
				case IconSize._Default:     return SkipBreakpoint;
				case IconSize.Unscaled:     return SkipBreakpoint_Unscaled;
				case IconSize.OneAndAHalf:  return SkipBreakpoint_OneAndAHalf;
				case IconSize.Double:       return SkipBreakpoint_Double;
				default:
					throw new NotSupportedException($"SkipBreakpointWithSize does not support size {iconSize}");
			}
		}
		public static Image SkipBreakpoint_DarkModeAware => lazy_SkipBreakpoint_DarkModeAware.Value;
		public static Image SkipBreakpointSmall_Raw => lazy_SkipBreakpointSmall_Raw.Value;
		public static Image SkipBreakpointSmall => lazy_SkipBreakpointSmall.Value;
		public static Image SkipBreakpointSmall_Unscaled => lazy_SkipBreakpointSmall_Unscaled.Value;
		public static Image SkipBreakpointSmall_Half => lazy_SkipBreakpointSmall_Half.Value;
		public static Image SkipBreakpointSmall_OneAndAHalf => lazy_SkipBreakpointSmall_OneAndAHalf.Value;
		public static Image SkipBreakpointSmall_Double => lazy_SkipBreakpointSmall_Double.Value;

		/// <summary>
		/// IconSize.Double gives SkipBreakpointSmall_Double, not a doubled SkipBreakpoint. The
		/// Small family is selected independently of the SkipBreakpoint family.
		/// </summary>
		public static Image SkipBreakpointSmallWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SkipBreakpointSmall_Half;
				case IconSize._Default:     return SkipBreakpointSmall;
				case IconSize.Unscaled:     return SkipBreakpointSmall_Unscaled;
				case IconSize.OneAndAHalf:  return SkipBreakpointSmall_OneAndAHalf;
				case IconSize.Double:       return SkipBreakpointSmall_Double;
				default:
					throw new NotSupportedException($"SkipBreakpointSmallWithSize does not support size {iconSize}");
			}
		}
		public static Image SkipBreakpointSmall_DarkModeAware => lazy_SkipBreakpointSmall_DarkModeAware.Value;
		public static Image SkipConditionalBreakpoint_Raw => lazy_SkipConditionalBreakpoint_Raw.Value;
		public static Image SkipConditionalBreakpoint => lazy_SkipConditionalBreakpoint.Value;
		public static Image SkipConditionalBreakpoint_Unscaled => lazy_SkipConditionalBreakpoint_Unscaled.Value;
		public static Image SkipConditionalBreakpoint_Half => lazy_SkipConditionalBreakpoint_Half.Value;
		public static Image SkipConditionalBreakpoint_OneAndAHalf => lazy_SkipConditionalBreakpoint_OneAndAHalf.Value;
		public static Image SkipConditionalBreakpoint_Double => lazy_SkipConditionalBreakpoint_Double.Value;

		/// <summary>
		/// Example: IconSize._Default returns SkipConditionalBreakpoint. An unmatched value throws
		/// with SkipConditionalBreakpointWithSize in the message.
		/// </summary>
		public static Image SkipConditionalBreakpointWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SkipConditionalBreakpoint_Half;
				case IconSize._Default:     return SkipConditionalBreakpoint;
				case IconSize.Unscaled:     return SkipConditionalBreakpoint_Unscaled;
				case IconSize.OneAndAHalf:  return SkipConditionalBreakpoint_OneAndAHalf;
				case IconSize.Double:       return SkipConditionalBreakpoint_Double;
				default:
					throw new NotSupportedException($"SkipConditionalBreakpointWithSize does not support size {iconSize}");
			}
		}
		public static Image SkipConditionalBreakpoint_DarkModeAware => lazy_SkipConditionalBreakpoint_DarkModeAware.Value;
		public static Image SkipConditionalBreakpointSmall_Raw => lazy_SkipConditionalBreakpointSmall_Raw.Value;
		public static Image SkipConditionalBreakpointSmall => lazy_SkipConditionalBreakpointSmall.Value;
		public static Image SkipConditionalBreakpointSmall_Unscaled => lazy_SkipConditionalBreakpointSmall_Unscaled.Value;
		public static Image SkipConditionalBreakpointSmall_Half => lazy_SkipConditionalBreakpointSmall_Half.Value;
		public static Image SkipConditionalBreakpointSmall_OneAndAHalf => lazy_SkipConditionalBreakpointSmall_OneAndAHalf.Value;
		public static Image SkipConditionalBreakpointSmall_Double => lazy_SkipConditionalBreakpointSmall_Double.Value;

		/// <summary>
		/// Same five cases for the Small conditional-breakpoint family. Its results come only from
		/// the SkipConditionalBreakpointSmall_ getters.
		/// </summary>
		public static Image SkipConditionalBreakpointSmallWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SkipConditionalBreakpointSmall_Half;
				case IconSize._Default:     return SkipConditionalBreakpointSmall;
				case IconSize.Unscaled:     return SkipConditionalBreakpointSmall_Unscaled;
				case IconSize.OneAndAHalf:  return SkipConditionalBreakpointSmall_OneAndAHalf;
				case IconSize.Double:       return SkipConditionalBreakpointSmall_Double;
				default:
					throw new NotSupportedException($"SkipConditionalBreakpointSmallWithSize does not support size {iconSize}");
			}
		}
		public static Image SkipConditionalBreakpointSmall_DarkModeAware => lazy_SkipConditionalBreakpointSmall_DarkModeAware.Value;
		public static Image Snippet_Raw => lazy_Snippet_Raw.Value;
		public static Image Snippet => lazy_Snippet.Value;
		public static Image Snippet_Unscaled => lazy_Snippet_Unscaled.Value;
		public static Image Snippet_Half => lazy_Snippet_Half.Value;
		public static Image Snippet_OneAndAHalf => lazy_Snippet_OneAndAHalf.Value;
		public static Image Snippet_Double => lazy_Snippet_Double.Value;

		/// <summary>
		/// IconSize.Unscaled returns Snippet_Unscaled. Snippet_Raw and Snippet_DarkModeAware are
		/// reachable only by name.
		/// </summary>
		public static Image SnippetWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return Snippet_Half;
				case IconSize._Default:     return Snippet;
				case IconSize.Unscaled:     return Snippet_Unscaled;
				case IconSize.OneAndAHalf:  return Snippet_OneAndAHalf;
				case IconSize.Double:       return Snippet_Double;
				default:
					throw new NotSupportedException($"SnippetWithSize does not support size {iconSize}");
			}
		}
		public static Image Snippet_DarkModeAware => lazy_Snippet_DarkModeAware.Value;
		public static Image Solution_Raw => lazy_Solution_Raw.Value;
		public static Image Solution => lazy_Solution.Value;
		public static Image Solution_Unscaled => lazy_Solution_Unscaled.Value;
		public static Image Solution_Half => lazy_Solution_Half.Value;
		public static Image Solution_OneAndAHalf => lazy_Solution_OneAndAHalf.Value;
		public static Image Solution_Double => lazy_Solution_Double.Value;

		/// <summary>
		/// Maps sizes for Solution. SolutionModule is a separate family, and this switch never
		/// returns any of its variants.
		/// </summary>
		public static Image SolutionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return Solution_Half;
				case IconSize._Default:     return Solution;
				case IconSize.Unscaled:     return Solution_Unscaled;
				case IconSize.OneAndAHalf:  return Solution_OneAndAHalf;
				case IconSize.Double:       return Solution_Double;
				default:
					throw new NotSupportedException($"SolutionWithSize does not support size {iconSize}");
			}
		}
		public static Image Solution_DarkModeAware => lazy_Solution_DarkModeAware.Value;
		public static Image SolutionModule_Raw => lazy_SolutionModule_Raw.Value;
		public static Image SolutionModule => lazy_SolutionModule.Value;
		public static Image SolutionModule_Unscaled => lazy_SolutionModule_Unscaled.Value;
		public static Image SolutionModule_Half => lazy_SolutionModule_Half.Value;
		public static Image SolutionModule_OneAndAHalf => lazy_SolutionModule_OneAndAHalf.Value;
		public static Image SolutionModule_Double => lazy_SolutionModule_Double.Value;

		/// <summary>
		/// Example: SolutionModuleWithSize(IconSize.Half) returns SolutionModule_Half, which reads
		/// lazy_SolutionModule_Half.Value.
		/// </summary>
		public static Image SolutionModuleWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SolutionModule_Half;
				case IconSize._Default:     return SolutionModule;
				case IconSize.Unscaled:     return SolutionModule_Unscaled;
				case IconSize.OneAndAHalf:  return SolutionModule_OneAndAHalf;
				case IconSize.Double:       return SolutionModule_Double;
				default:
					throw new NotSupportedException($"SolutionModuleWithSize does not support size {iconSize}");
			}
		}
		public static Image SolutionModule_DarkModeAware => lazy_SolutionModule_DarkModeAware.Value;
		public static Image Spinner_Raw => lazy_Spinner_Raw.Value;
		public static Image Spinner => lazy_Spinner.Value;
		public static Image Spinner_Unscaled => lazy_Spinner_Unscaled.Value;
		public static Image Spinner_Half => lazy_Spinner_Half.Value;
		public static Image Spinner_OneAndAHalf => lazy_Spinner_OneAndAHalf.Value;
		public static Image Spinner_Double => lazy_Spinner_Double.Value;

		/// <summary>
		/// Maps sizes for Spinner with the same five cases. Each call returns whatever the selected
		/// lazy_Spinner_ field's Value gives at that moment.
		/// </summary>
		public static Image SpinnerWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return Spinner_Half;
				case IconSize._Default:     return Spinner;
				case IconSize.Unscaled:     return Spinner_Unscaled;
				case IconSize.OneAndAHalf:  return Spinner_OneAndAHalf;
				case IconSize.Double:       return Spinner_Double;
				default:
					throw new NotSupportedException($"SpinnerWithSize does not support size {iconSize}");
			}
		}
		public static Image Spinner_DarkModeAware => lazy_Spinner_DarkModeAware.Value;
		public static Image SprinterTaskTodo_Raw => lazy_SprinterTaskTodo_Raw.Value;
		public static Image SprinterTaskTodo => lazy_SprinterTaskTodo.Value;
		public static Image SprinterTaskTodo_Unscaled => lazy_SprinterTaskTodo_Unscaled.Value;
		public static Image SprinterTaskTodo_Half => lazy_SprinterTaskTodo_Half.Value;
		public static Image SprinterTaskTodo_OneAndAHalf => lazy_SprinterTaskTodo_OneAndAHalf.Value;
		public static Image SprinterTaskTodo_Double => lazy_SprinterTaskTodo_Double.Value;

		/// <summary>
		/// IconSize.OneAndAHalf returns SprinterTaskTodo_OneAndAHalf. Sizes that are not listed
		/// throw NotSupportedException instead of returning null.
		/// </summary>
		public static Image SprinterTaskTodoWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:         return SprinterTaskTodo_Half;
				case IconSize._Default:     return SprinterTaskTodo;
				case IconSize.Unscaled:     return SprinterTaskTodo_Unscaled;
				case IconSize.OneAndAHalf:  return SprinterTaskTodo_OneAndAHalf;
				case IconSize.Double:       return SprinterTaskTodo_Double;
				default:
					throw new NotSupportedException($"SprinterTaskTodoWithSize does not support size {iconSize}");
			}
		}
		public static Image SprinterTaskTodo_DarkModeAware => lazy_SprinterTaskTodo_DarkModeAware.Value;
		/// <summary>
		/// The SprintrFeature variants are read by name, and none of the IconSize switches above
		/// return them. Each getter reads only its own lazy_SprintrFeature_ field.
		/// </summary>
		public static Image SprintrFeature_Raw => lazy_SprintrFeature_Raw.Value;
		public static Image SprintrFeature => lazy_SprintrFeature.Value;
		public static Image SprintrFeature_Unscaled => lazy_SprintrFeature_Unscaled.Value;
		public static Image SprintrFeature_Half => lazy_SprintrFeature_Half.Value;
		public static Image SprintrFeature_OneAndAHalf => lazy_SprintrFeature_OneAndAHalf.Value;
		/// <summary>
		/// Reads lazy_SprintrFeature_Double.Value. This is the largest of the SprintrFeature sizes
		/// these getters expose.
		/// </summary>
		public static Image SprintrFeature_Double => lazy_SprintrFeature_Double.Value;
	}
}
