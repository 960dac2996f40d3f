/*
 * Serves light and dark themed bitmaps from embedded resources and maps each loaded bitmap back to
 * a short name for UI automation. Each public property names a light and a dark resource. The
 * two-name GetImage picks one of them on every read from isDarkModeEnabled, and the one-name
 * overload looks it up in images, which is keyed by the full resource name, loading it on a miss.
 * Loading goes through Invoke. Invoke runs the load on the calling thread until an application
 * with a main form exists, and after that it marshals the load onto the UI thread. While loading,
 * the bitmap is stored in imageNames under its file-name segment, and GetIconAutomationId reads
 * that name back, falling back to "icon".
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming;

public static partial class EtoIcons
{
    /// <summary>
    /// Picks a resource by reading isDarkModeEnabled on each call and hands it to the one-name
    /// overload. The choice is made per read and not stored, so changing the flag only affects the
    /// next property read. Image objects already given to controls keep the old variant until the
    /// caller reads the property again. Example: with the flag true, Add resolves to the name
    /// ending Icons.Dark.Add.png; with it false, to Icons.Add.png.
    /// </summary>
    private static Image GetImage(string lightResourceName, string darkResourceName)
    {
        if (!isDarkModeEnabled)
        {
            return GetImage(lightResourceName);
        }
        else
        {
            return GetImage(darkResourceName);
        }
    }
    
    /// <summary>
    /// Looks up one full manifest resource name in images. The lambda passed to GetOrAdd is the
    /// loader used when the name is not yet present. Light and dark variants have different names,
    /// so they are separate keys and are loaded independently. A null result comes from the catch
    /// below when a load throws InvalidOperationException.
    /// </summary>
    [CanBeNull]
    private static Image GetImage(string resourceName)
    {
        return images.GetOrAdd(resourceName, (rn) =>
        {
            // Only InvalidOperationException is turned into null. Any other exception from the
            // load escapes GetOrAdd and reaches the property getter, including the index error
            // described below for names without a dot.
            try
            {
                // The bitmap construction and the imageNames write both run inside Invoke. Once a
                // main form exists, they therefore happen on the UI thread rather than on
                // whichever thread read the property.
                return Invoke(() =>
                {
                    // The bitmap is read from the embedded resources of assembly. rn must match a
                    // manifest resource name exactly, including the Dark segment for dark
                    // variants.
                    var i = Bitmap.FromResource(rn, assembly);
                    // Splits the full resource name on dots. The folder segments (Icons,
                    // MiscImages, Dark) are discarded by the index chosen below, so they never
                    // reach the automation id.
                    var filename = rn.Split('.');
                    // Takes the segment before the extension.
                    // "Zenranix.Modeler.Theming.Icons.Add.png" yields "Add", and so does its dark
                    // twin "Zenranix.Modeler.Theming.Icons.Dark.Add.png", so both variants of a
                    // picture report the same automation id. Resource names must contain at least
                    // one dot: with none, Length - 2 is -1, the indexer throws, and the catch
                    // below does not handle that exception.
                    imageNames[i] = filename[filename.Length - 2];
                    // The returned bitmap is both the value handed back through GetOrAdd and the
                    // key just written to imageNames. GetIconAutomationId can therefore resolve
                    // only Image instances produced by this loader.
                    return i;
                });
            }
            catch (InvalidOperationException)
            {
                // Image doesn't exists
                return null;
            }
        });
    }

    /// <summary>
    /// Maps an image back to the name recorded when the loader created it. The null check comes
    /// first so TryGetValue is never called with a null key.
    /// </summary>
    public static string GetIconAutomationId(Image image)
    {
        if (image != null && imageNames.TryGetValue(image, out var imageName))
        {
            return imageName;
        }

        // Null images and images not produced by the loader all fall through to this generic id,
        // so several unrelated images can report the same "icon" id.
        return "icon";
    }

    // Only used by static images methods
    // ReSharper disable once SuggestBaseTypeForParameter
    private static Image Invoke(Func<Image> action)
    {
        // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
        if (Application.Instance == null)
        {
            // No Eto application exists yet, so the load runs synchronously on the calling thread;
            // there is no UI thread to marshal to.
            return action.Invoke();
        }

        // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
        if (Application.Instance.MainForm == null)
        {
            // An application exists but has no main form yet, so the load still runs directly on
            // the calling thread instead of going through Application.Invoke.
            return action.Invoke();
        }

        // From this point, Application.Instance.Invoke runs the loader on the UI thread and
        // returns the bitmap it produced to the calling thread.
        return Application.Instance.Invoke(action);
    }
    
		/// <summary>
		/// First of the MiscImages properties. The dark path inserts a Dark segment before the file
		/// name, so both variants report automation id "AppBeingDeployed" while being separate keys
		/// in images.
		/// </summary>
		[CanBeNull]
		public static Image AppBeingDeployed
		{
		    // The dark path is only loaded when isDarkModeEnabled is true at the moment of the
		    // read. A session that stays in light mode never touches it, so a missing dark
		    // resource only shows up as null after the flag flips.
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.AppBeingDeployed.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.AppBeingDeployed.png"); }
		}
		
		[CanBeNull]
		public static Image AppRunningLocally
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.AppRunningLocally.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.AppRunningLocally.png"); }
		}
		
		/// <summary>
		/// AppSelectorGit and AppSelectorSvn load independently. A missing file for one returns
		/// null for that property alone and does not affect the other.
		/// </summary>
		[CanBeNull]
		public static Image AppSelectorGit
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.AppSelectorGit.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.AppSelectorGit.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorSvn
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.AppSelectorSvn.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.AppSelectorSvn.png"); }
		}
		
		/// <summary>
		/// Getters return null rather than throw for a missing resource, so code that assigns the
		/// result to a control must accept null.
		/// </summary>
		[CanBeNull]
		public static Image AppStarting
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.AppStarting.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.AppStarting.png"); }
		}
		
		/// <summary>
		/// Repeated reads go through images. After the first load, a read of CheckmarkSuccess is
		/// only a flag check and a keyed lookup, not a new bitmap.
		/// </summary>
		[CanBeNull]
		public static Image CheckmarkSuccess
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.CheckmarkSuccess.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.CheckmarkSuccess.png"); }
		}
		
		[CanBeNull]
		public static Image CloudFoundryBanner
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.CloudFoundryBanner.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.CloudFoundryBanner.png"); }
		}
		
		[CanBeNull]
		public static Image DeploymentFailed
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.DeploymentFailed.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.DeploymentFailed.png"); }
		}
		
		[CanBeNull]
		public static Image DeploymentSucceeded
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.DeploymentSucceeded.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.DeploymentSucceeded.png"); }
		}
		
		[CanBeNull]
		public static Image GenericAnnouncement
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.GenericAnnouncement.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.GenericAnnouncement.png"); }
		}
		
		/// <summary>
		/// Starts the LayoutGrid pairs. Each Hover property below is a separate resource with its
		/// own key and its own automation id, for example "LayoutGrid3333Hover", so swapping a
		/// control between the two images also changes the id GetIconAutomationId returns.
		/// </summary>
		[CanBeNull]
		public static Image LayoutGrid3333
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid3333.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid3333.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid3333Hover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid3333Hover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid3333Hover.png"); }
		}
		
		/// <summary>
		/// The digits are part of the file-name segment and contain no dots, so the split keeps
		/// them: the id is "LayoutGrid363".
		/// </summary>
		[CanBeNull]
		public static Image LayoutGrid363
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid363.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid363.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid363Hover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid363Hover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid363Hover.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid39
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid39.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid39.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid39Hover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid39Hover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid39Hover.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid444
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid444.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid444.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid444Hover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid444Hover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid444Hover.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid66
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid66.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid66.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid66Hover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid66Hover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid66Hover.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid93
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid93.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid93.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGrid93Hover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGrid93Hover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGrid93Hover.png"); }
		}
		
		/// <summary>
		/// LayoutGridDuplicate and its Hover variant follow the same pairing. Reading one does not
		/// load the other.
		/// </summary>
		[CanBeNull]
		public static Image LayoutGridDuplicate
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGridDuplicate.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGridDuplicate.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGridDuplicateHover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGridDuplicateHover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGridDuplicateHover.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGridFull
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGridFull.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGridFull.png"); }
		}
		
		[CanBeNull]
		public static Image LayoutGridFullHover
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGridFullHover.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGridFullHover.png"); }
		}
		
		/// <summary>
		/// Unlike the grid entries above, LayoutGridTopLeftCorner has no Hover counterpart here.
		/// </summary>
		[CanBeNull]
		public static Image LayoutGridTopLeftCorner
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.LayoutGridTopLeftCorner.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.LayoutGridTopLeftCorner.png"); }
		}
		
		[CanBeNull]
		public static Image MaiaToast
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.MaiaToast.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.MaiaToast.png"); }
		}
		
		/// <summary>
		/// The rating images MinusTwoRating, MinusOneRating, ZeroRating, PlusOneRating and
		/// PlusTwoRating are five independent resources. Each can be null on its own if its file is
		/// absent.
		/// </summary>
		[CanBeNull]
		public static Image MinusOneRating
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.MinusOneRating.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.MinusOneRating.png"); }
		}
		
		[CanBeNull]
		public static Image MinusTwoRating
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.MinusTwoRating.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.MinusTwoRating.png"); }
		}
		
		[CanBeNull]
		public static Image MxModule
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.MxModule.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.MxModule.png"); }
		}
		
		/// <summary>
		/// The navigation profile images come in plain, Offline and PWA forms for phone, tablet and
		/// responsive. Every form is its own resource pair, so each one is looked up and loaded
		/// separately.
		/// </summary>
		[CanBeNull]
		public static Image NavigationProfileNativePhone
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileNativePhone.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileNativePhone.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfilePhone
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfilePhone.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfilePhone.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfilePhoneOffline
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfilePhoneOffline.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfilePhoneOffline.png"); }
		}
		
		/// <summary>
		/// The id is taken verbatim, so the upper-case suffix survives:
		/// "NavigationProfilePhonePWA".
		/// </summary>
		[CanBeNull]
		public static Image NavigationProfilePhonePWA
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfilePhonePWA.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfilePhonePWA.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfileResponsive
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileResponsive.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileResponsive.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfileResponsiveOffline
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileResponsiveOffline.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileResponsiveOffline.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfileResponsivePWA
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileResponsivePWA.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileResponsivePWA.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfileTablet
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileTablet.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileTablet.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfileTabletOffline
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileTabletOffline.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileTabletOffline.png"); }
		}
		
		[CanBeNull]
		public static Image NavigationProfileTabletPWA
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.NavigationProfileTabletPWA.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.NavigationProfileTabletPWA.png"); }
		}
		
		[CanBeNull]
		public static Image PageTemplatePlaceholder
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PageTemplatePlaceholder.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PageTemplatePlaceholder.png"); }
		}
		
		/// <summary>
		/// PagingFirst, PagingLast, PagingNext and PagingPrevious are four separate resources.
		/// Their ids differ only in the last word.
		/// </summary>
		[CanBeNull]
		public static Image PagingFirst
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PagingFirst.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PagingFirst.png"); }
		}
		
		[CanBeNull]
		public static Image PagingLast
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PagingLast.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PagingLast.png"); }
		}
		
		[CanBeNull]
		public static Image PagingNext
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PagingNext.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PagingNext.png"); }
		}
		
		[CanBeNull]
		public static Image PagingPrevious
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PagingPrevious.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PagingPrevious.png"); }
		}
		
		[CanBeNull]
		public static Image PhoneReady
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PhoneReady.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PhoneReady.png"); }
		}
		
		[CanBeNull]
		public static Image PlusOneRating
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PlusOneRating.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PlusOneRating.png"); }
		}
		
		[CanBeNull]
		public static Image PlusTwoRating
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.PlusTwoRating.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.PlusTwoRating.png"); }
		}
		
		[CanBeNull]
		public static Image Repository
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.Repository.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.Repository.png"); }
		}
		
		[CanBeNull]
		public static Image SprintrDone
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.SprintrDone.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.SprintrDone.png"); }
		}
		
		[CanBeNull]
		public static Image SprintrRunning
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.SprintrRunning.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.SprintrRunning.png"); }
		}
		
		[CanBeNull]
		public static Image SprintrToDo
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.SprintrToDo.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.SprintrToDo.png"); }
		}
		
		/// <summary>
		/// Last MiscImages entry. The properties after it read from the Icons folder.
		/// </summary>
		[CanBeNull]
		public static Image ZeroRating
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.MiscImages.ZeroRating.png",
		darkResourceName: "Zenranix.Modeler.Theming.MiscImages.Dark.ZeroRating.png"); }
		}
		
		/// <summary>
		/// From here on, resources live under Icons instead of MiscImages. The folder is dropped
		/// from the id, so an Icons file and a MiscImages file with the same file name would report
		/// the same automation id.
		/// </summary>
		[CanBeNull]
		public static Image Action
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Action.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Action.png"); }
		}
		
		[CanBeNull]
		public static Image Activity
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Activity.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Activity.png"); }
		}
		
		[CanBeNull]
		public static Image Add
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Add.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Add.png"); }
		}
		
		[CanBeNull]
		public static Image AddOnModule
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AddOnModule.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AddOnModule.png"); }
		}
		
		/// <summary>
		/// Worked example for the id: "Zenranix.Modeler.Theming.Icons.Dark.AddSmall.png" splits
		/// into seven parts. Length - 2 is 5, which selects "AddSmall", the same id as the light
		/// variant.
		/// </summary>
		[CanBeNull]
		public static Image AddSmall
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AddSmall.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AddSmall.png"); }
		}
		
		/// <summary>
		/// The dark path still names the AddWhiteNano file under Icons.Dark. The file name is used
		/// unchanged in both themes, and only the folder differs.
		/// </summary>
		[CanBeNull]
		public static Image AddWhiteNano
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AddWhiteNano.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AddWhiteNano.png"); }
		}
		
		[CanBeNull]
		public static Image Annotate
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Annotate.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Annotate.png"); }
		}
		
		/// <summary>
		/// These AppSelector images come from Icons, while AppSelectorGit and AppSelectorSvn above
		/// come from MiscImages. The lookup path is identical, and only the resource prefix
		/// differs.
		/// </summary>
		[CanBeNull]
		public static Image AppSelectorAllApps
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorAllApps.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorAllApps.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorDownload
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorDownload.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorDownload.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorDownloaded
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorDownloaded.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorDownloaded.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorFolder
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorFolder.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorFolder.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorNavigationMenu
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorNavigationMenu.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorNavigationMenu.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorNewApp
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorNewApp.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorNewApp.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorNoVersion
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorNoVersion.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorNoVersion.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorOnDisk
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorOnDisk.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorOnDisk.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorPackage
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorPackage.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorPackage.png"); }
		}
		
		[CanBeNull]
		public static Image AppSelectorPrivateProject
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AppSelectorPrivateProject.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AppSelectorPrivateProject.png"); }
		}
		
		/// <summary>
		/// Each getter builds both name strings on every read, but only the chosen one reaches
		/// images.
		/// </summary>
		[CanBeNull]
		public static Image ArrowDiagonal
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.ArrowDiagonal.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.ArrowDiagonal.png"); }
		}
		
		[CanBeNull]
		public static Image ArrowSmallRight
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.ArrowSmallRight.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.ArrowSmallRight.png"); }
		}
		
		[CanBeNull]
		public static Image Association
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Association.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Association.png"); }
		}
		
		[CanBeNull]
		public static Image AssociationCaption
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AssociationCaption.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AssociationCaption.png"); }
		}
		
		/// <summary>
		/// AssociationInherited is its own resource with its own id, separate from Association and
		/// AssociationCaption.
		/// </summary>
		[CanBeNull]
		public static Image AssociationInherited
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AssociationInherited.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AssociationInherited.png"); }
		}
		
		[CanBeNull]
		public static Image Attachment
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Attachment.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Attachment.png"); }
		}
		
		[CanBeNull]
		public static Image Attribute
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Attribute.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Attribute.png"); }
		}
		
		[CanBeNull]
		public static Image AttributeAccess
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AttributeAccess.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AttributeAccess.png"); }
		}
		
		[CanBeNull]
		public static Image AttributeInherited
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AttributeInherited.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AttributeInherited.png"); }
		}
		
		/// <summary>
		/// AttributeSmall is a separate file from Attribute. Size variants are not derived from one
		/// another here, and each needs its own light and dark resource.
		/// </summary>
		[CanBeNull]
		public static Image AttributeSmall
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AttributeSmall.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AttributeSmall.png"); }
		}
		
		[CanBeNull]
		public static Image AuthKey
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AuthKey.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AuthKey.png"); }
		}
		
		[CanBeNull]
		public static Image AutoArrange
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.AutoArrange.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.AutoArrange.png"); }
		}
		
		[CanBeNull]
		public static Image BackArrow
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BackArrow.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BackArrow.png"); }
		}
		
		[CanBeNull]
		public static Image BackArrowWhite
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BackArrowWhite.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BackArrowWhite.png"); }
		}
		
		/// <summary>
		/// Blank goes through the same load path as every other icon and is null if its resource is
		/// absent, so callers cannot rely on it as a non-null fallback.
		/// </summary>
		[CanBeNull]
		public static Image Blank
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Blank.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Blank.png"); }
		}
		
		[CanBeNull]
		public static Image BlankCircle
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BlankCircle.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BlankCircle.png"); }
		}
		
		[CanBeNull]
		public static Image BottomMenuBar
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BottomMenuBar.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BottomMenuBar.png"); }
		}
		
		/// <summary>
		/// Box, BoxArrow, BoxLabel, BoxPencil and BoxPlus are five independent resource pairs.
		/// Their ids are the property names as written.
		/// </summary>
		[CanBeNull]
		public static Image Box
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Box.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Box.png"); }
		}
		
		[CanBeNull]
		public static Image BoxArrow
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BoxArrow.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BoxArrow.png"); }
		}
		
		[CanBeNull]
		public static Image BoxLabel
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BoxLabel.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BoxLabel.png"); }
		}
		
		[CanBeNull]
		public static Image BoxPencil
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BoxPencil.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BoxPencil.png"); }
		}
		
		[CanBeNull]
		public static Image BoxPlus
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BoxPlus.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BoxPlus.png"); }
		}
		
		[CanBeNull]
		public static Image BranchLine
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BranchLine.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BranchLine.png"); }
		}
		
		/// <summary>
		/// Breakpoint, BreakpointConditional and BreakpointConditionalSmall each map to their own
		/// resource. None of them falls back to another when its file is missing.
		/// </summary>
		[CanBeNull]
		public static Image Breakpoint
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.Breakpoint.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.Breakpoint.png"); }
		}
		
		[CanBeNull]
		public static Image BreakpointConditional
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BreakpointConditional.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BreakpointConditional.png"); }
		}
		
		/// <summary>
		/// Last property. Its id "BreakpointConditionalSmall" comes from the same second-to-last
		/// split segment as every other entry above.
		/// </summary>
		[CanBeNull]
		public static Image BreakpointConditionalSmall
		{
		    get { return GetImage(lightResourceName: "Zenranix.Modeler.Theming.Icons.BreakpointConditionalSmall.png",
		darkResourceName: "Zenranix.Modeler.Theming.Icons.Dark.BreakpointConditionalSmall.png"); }
		}
}
