/*
 * Serves a fixed set of named icon images as static properties. Each property reads its own
 * Lazy<Image>, so ImageLoader.LoadImage runs only on the first read of that property, and later
 * reads return the same cached Image. Every icon group pairs one resource key with six integer
 * sizes. The plain property passes the base size from the group's header comment. Half,
 * OneAndAHalf and Double pass that base times 0.5, 1.5 and 2, and Raw and Unscaled both pass two
 * thirds of it. Each ...WithSize method maps an IconSize value onto one of these properties,
 * letting callers pick a size at run time, and throws NotSupportedException for any value it does
 * not list.
 */
using System;

using System.Drawing;


namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {    
        // "Action" icon. Size: 24x24

        private static Lazy<Image> lazy_Action_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_action", 16));
        /// <summary>
        /// Reading Value runs the factory only once. A Lazy&lt;T&gt; built with only a factory uses
        /// ExecutionAndPublication, so concurrent first reads from several threads still make a
        /// single LoadImage call. If that call throws, the exception is cached and rethrown on
        /// every later read of this property rather than retrying the load.
        /// </summary>
        public static Image Action_Raw { get { return lazy_Action_Raw.Value; } }  

        private static Lazy<Image> lazy_Action = new Lazy<Image>(() => ImageLoader.LoadImage("dark_action", 24));
        /// <summary>
        /// This plain property carries the group's base size, 24, which matches the header.
        /// ActionWithSize returns it for IconSize.Normal, and the other five numbers in the group
        /// are derived from this one.
        /// </summary>
        public static Image Action { get { return lazy_Action.Value; } }  

        private static Lazy<Image> lazy_Action_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_action", 16));
        /// <summary>
        /// Same key and same size, 16, as Action_Raw, but backed by its own Lazy, so reading both
        /// properties calls LoadImage twice. Whether those two calls give back one shared Image or
        /// two separate ones is decided inside ImageLoader.
        /// </summary>
        public static Image Action_Unscaled { get { return lazy_Action_Unscaled.Value; } }  

        private static Lazy<Image> lazy_Action_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_action", 12));
        /// <summary>
        /// 12 is the base of 24 halved.
        /// </summary>
        public static Image Action_Half { get { return lazy_Action_Half.Value; } }  

        private static Lazy<Image> lazy_Action_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_action", 36));
        /// <summary>
        /// 36 is the base of 24 times 1.5.
        /// </summary>
        public static Image Action_OneAndAHalf { get { return lazy_Action_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_Action_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_action", 48));
        /// <summary>
        /// 48 is the base of 24 doubled. The same integer is the base size of the 48x48 groups
        /// below, paired there with other keys.
        /// </summary>
        public static Image Action_Double { get { return lazy_Action_Double.Value; } }  

        /// <summary>
        /// Picks one of the properties above by size, so it inherits their caching: the first
        /// request for a size loads the image and later requests get the same instance. Example:
        /// ActionWithSize(IconSize.OneAndAHalf) reads Action_OneAndAHalf, whose first read calls
        /// LoadImage("dark_action", 36).
        /// </summary>
        public static Image ActionWithSize(IconSize iconSize)
        {
            // No case leads to Action_Raw, so that property is reached only by naming it directly.
            // Its size, 16, is still available through NormalUnscaled, which returns
            // Action_Unscaled.
            switch (iconSize)
            {
                case IconSize.Half: return Action_Half;
                case IconSize.Normal: return Action;
                case IconSize.NormalUnscaled: return Action_Unscaled;
                case IconSize.OneAndAHalf: return Action_OneAndAHalf;
                case IconSize.Double: return Action_Double;
                // Any value not listed above ends here, including an integer cast to IconSize.
                // string.Format puts that value into the message. The method name in the text is a
                // literal, so it must be edited by hand if the method is renamed.
                default: throw new NotSupportedException(string.Format("ActionWithSize does not support size {0}", iconSize));
            }
        }


        // "Activity" icon. Size: 24x24

        private static Lazy<Image> lazy_Activity_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_activity", 16));
        /// <summary>
        /// Every read returns the same cached Image instance. A caller that disposes it therefore
        /// leaves a disposed object for every later reader, because nothing in this class reloads
        /// or replaces a value once it has been created.
        /// </summary>
        public static Image Activity_Raw { get { return lazy_Activity_Raw.Value; } }  

        private static Lazy<Image> lazy_Activity = new Lazy<Image>(() => ImageLoader.LoadImage("dark_activity", 24));
        /// <summary>
        /// Changing an icon's base size means editing all six numbers in its group together, since
        /// each is written out as a literal. For a base of 24, they are 16, 24, 16, 12, 36 and 48
        /// in declaration order.
        /// </summary>
        public static Image Activity { get { return lazy_Activity.Value; } }  

        private static Lazy<Image> lazy_Activity_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_activity", 16));
        /// <summary>
        /// 16 here and in Activity_Raw is two thirds of the base 24. The same ratio holds for the
        /// Raw and Unscaled pair of every group in the class.
        /// </summary>
        public static Image Activity_Unscaled { get { return lazy_Activity_Unscaled.Value; } }  

        private static Lazy<Image> lazy_Activity_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_activity", 12));
        /// <summary>
        /// Half of 24 gives 12, the smallest size any group in this class requests.
        /// </summary>
        public static Image Activity_Half { get { return lazy_Activity_Half.Value; } }  

        private static Lazy<Image> lazy_Activity_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_activity", 36));
        /// <summary>
        /// 24 × 1.5 = 36, a whole number because the base is even.
        /// </summary>
        public static Image Activity_OneAndAHalf { get { return lazy_Activity_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_Activity_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_activity", 48));
        /// <summary>
        /// 24 × 2 = 48.
        /// </summary>
        public static Image Activity_Double { get { return lazy_Activity_Double.Value; } }  

        /// <summary>
        /// Uses the same mapping as ActionWithSize, but with the "dark_activity" key. Trace:
        /// ActivityWithSize(IconSize.Half) reads Activity_Half, which reads
        /// lazy_Activity_Half.Value, which calls LoadImage("dark_activity", 12) on the first such
        /// call only.
        /// </summary>
        public static Image ActivityWithSize(IconSize iconSize)
        {
            // The switch compares the enum against constant case labels, so the order of the cases
            // has no effect on the result, and the compiler rejects a duplicated label.
            switch (iconSize)
            {
                case IconSize.Half: return Activity_Half;
                case IconSize.Normal: return Activity;
                case IconSize.NormalUnscaled: return Activity_Unscaled;
                case IconSize.OneAndAHalf: return Activity_OneAndAHalf;
                case IconSize.Double: return Activity_Double;
                // Throwing instead of falling back to Activity makes an unlisted size fail at the
                // call site rather than returning an image at some other size.
                default: throw new NotSupportedException(string.Format("ActivityWithSize does not support size {0}", iconSize));
            }
        }


        // "Add" icon. Size: 24x24

        private static Lazy<Image> lazy_Add_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add", 16));
        /// <summary>
        /// Static field initializers create only the Lazy wrappers when the Icons type is
        /// initialized. No image for this or any other property is loaded until that property
        /// itself is read.
        /// </summary>
        public static Image Add_Raw { get { return lazy_Add_Raw.Value; } }  

        private static Lazy<Image> lazy_Add = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add", 24));
        /// <summary>
        /// Base size 24 for the "dark_add" key. This is the image AddWithSize returns for
        /// IconSize.Normal.
        /// </summary>
        public static Image Add { get { return lazy_Add.Value; } }  

        private static Lazy<Image> lazy_Add_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add", 16));
        /// <summary>
        /// NormalUnscaled maps here, giving 16 where Normal gives 24. Normal and Unscaled differ by
        /// a factor of 1.5 in every group of this class (24/16, 96/64, 48/32).
        /// </summary>
        public static Image Add_Unscaled { get { return lazy_Add_Unscaled.Value; } }  

        private static Lazy<Image> lazy_Add_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add", 12));
        /// <summary>
        /// Half requests 12, which is 24 / 2.
        /// </summary>
        public static Image Add_Half { get { return lazy_Add_Half.Value; } }  

        private static Lazy<Image> lazy_Add_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add", 36));
        /// <summary>
        /// OneAndAHalf requests 36, which is 24 × 1.5.
        /// </summary>
        public static Image Add_OneAndAHalf { get { return lazy_Add_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_Add_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add", 48));
        /// <summary>
        /// Double requests 48, which is 24 × 2.
        /// </summary>
        public static Image Add_Double { get { return lazy_Add_Double.Value; } }  

        /// <summary>
        /// Example: AddWithSize(IconSize.Normal) returns Add, whose first read calls
        /// LoadImage("dark_add", 24). A second AddWithSize(IconSize.Normal) returns that same
        /// object without calling LoadImage again.
        /// </summary>
        public static Image AddWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Add_Half;
                case IconSize.Normal: return Add;
                case IconSize.NormalUnscaled: return Add_Unscaled;
                case IconSize.OneAndAHalf: return Add_OneAndAHalf;
                case IconSize.Double: return Add_Double;
                // Reached for any IconSize outside the five listed cases. A new exception is
                // thrown on each such call, because nothing on this path is cached.
                default: throw new NotSupportedException(string.Format("AddWithSize does not support size {0}", iconSize));
            }
        }


        // "AddSmall" icon. Size: 24x24

        private static Lazy<Image> lazy_AddSmall_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add_small", 16));
        /// <summary>
        /// The key "dark_add_small" is passed to LoadImage exactly as written and does not follow
        /// the property name's spelling. Renaming the property leaves the loaded resource
        /// unchanged, while editing the key changes which resource is loaded.
        /// </summary>
        public static Image AddSmall_Raw { get { return lazy_AddSmall_Raw.Value; } }  

        private static Lazy<Image> lazy_AddSmall = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add_small", 24));
        /// <summary>
        /// Although the key differs from "dark_add", the sizes are the same 24-based set as the Add
        /// group: 16, 24, 16, 12, 36 and 48.
        /// </summary>
        public static Image AddSmall { get { return lazy_AddSmall.Value; } }  

        private static Lazy<Image> lazy_AddSmall_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add_small", 16));
        /// <summary>
        /// Separate Lazy from AddSmall_Raw, so reading both properties makes two LoadImage calls
        /// with the same arguments.
        /// </summary>
        public static Image AddSmall_Unscaled { get { return lazy_AddSmall_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AddSmall_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add_small", 12));
        /// <summary>
        /// 12 = 24 / 2.
        /// </summary>
        public static Image AddSmall_Half { get { return lazy_AddSmall_Half.Value; } }  

        private static Lazy<Image> lazy_AddSmall_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add_small", 36));
        /// <summary>
        /// 36 = 24 × 1.5.
        /// </summary>
        public static Image AddSmall_OneAndAHalf { get { return lazy_AddSmall_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AddSmall_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_add_small", 48));
        /// <summary>
        /// 48 = 24 × 2.
        /// </summary>
        public static Image AddSmall_Double { get { return lazy_AddSmall_Double.Value; } }  

        /// <summary>
        /// Example: AddSmallWithSize(IconSize.Double) reads AddSmall_Double, so the first such call
        /// runs LoadImage("dark_add_small", 48) and later ones reuse that result.
        /// </summary>
        public static Image AddSmallWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AddSmall_Half;
                case IconSize.Normal: return AddSmall;
                case IconSize.NormalUnscaled: return AddSmall_Unscaled;
                case IconSize.OneAndAHalf: return AddSmall_OneAndAHalf;
                case IconSize.Double: return AddSmall_Double;
                // The NotSupportedException text names AddSmallWithSize and the rejected value,
                // for example the integer a cast produced if it matches no named IconSize.
                default: throw new NotSupportedException(string.Format("AddSmallWithSize does not support size {0}", iconSize));
            }
        }


        // "Annotate" icon. Size: 24x24

        private static Lazy<Image> lazy_Annotate_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_annotate", 16));
        /// <summary>
        /// Raw for "dark_annotate" requests 16, two thirds of the 24 base.
        /// </summary>
        public static Image Annotate_Raw { get { return lazy_Annotate_Raw.Value; } }  

        private static Lazy<Image> lazy_Annotate = new Lazy<Image>(() => ImageLoader.LoadImage("dark_annotate", 24));
        /// <summary>
        /// Base 24, the size returned for IconSize.Normal.
        /// </summary>
        public static Image Annotate { get { return lazy_Annotate.Value; } }  

        private static Lazy<Image> lazy_Annotate_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_annotate", 16));
        public static Image Annotate_Unscaled { get { return lazy_Annotate_Unscaled.Value; } }  

        private static Lazy<Image> lazy_Annotate_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_annotate", 12));
        public static Image Annotate_Half { get { return lazy_Annotate_Half.Value; } }  

        private static Lazy<Image> lazy_Annotate_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_annotate", 36));
        public static Image Annotate_OneAndAHalf { get { return lazy_Annotate_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_Annotate_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_annotate", 48));
        /// <summary>
        /// Double requests 48; for this key it is the largest size loaded.
        /// </summary>
        public static Image Annotate_Double { get { return lazy_Annotate_Double.Value; } }  

        /// <summary>
        /// Trace: AnnotateWithSize(IconSize.NormalUnscaled) reads Annotate_Unscaled, which calls
        /// LoadImage("dark_annotate", 16) the first time. The result matches Annotate_Raw in
        /// arguments but not in cache slot.
        /// </summary>
        public static Image AnnotateWithSize(IconSize iconSize)
        {
            // Each case returns directly, so no case falls through to another, and the method
            // never returns null on its own; any null would have to come from LoadImage.
            switch (iconSize)
            {
                case IconSize.Half: return Annotate_Half;
                case IconSize.Normal: return Annotate;
                case IconSize.NormalUnscaled: return Annotate_Unscaled;
                case IconSize.OneAndAHalf: return Annotate_OneAndAHalf;
                case IconSize.Double: return Annotate_Double;
                // Unlisted sizes throw here rather than returning a default image.
                default: throw new NotSupportedException(string.Format("AnnotateWithSize does not support size {0}", iconSize));
            }
        }


        // "AppBeingDeployed" icon. Size: 96x96

        private static Lazy<Image> lazy_AppBeingDeployed_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppBeingDeployed", 64));
        /// <summary>
        /// First of the 96x96 groups. Its Raw and Unscaled size is 64, two thirds of 96, the same
        /// ratio as 16 to 24 in the smaller groups.
        /// </summary>
        public static Image AppBeingDeployed_Raw { get { return lazy_AppBeingDeployed_Raw.Value; } }  

        private static Lazy<Image> lazy_AppBeingDeployed = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppBeingDeployed", 96));
        /// <summary>
        /// Base size 96 as in the header; Normal returns this property.
        /// </summary>
        public static Image AppBeingDeployed { get { return lazy_AppBeingDeployed.Value; } }  

        private static Lazy<Image> lazy_AppBeingDeployed_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppBeingDeployed", 64));
        /// <summary>
        /// 64 again, held in a separate Lazy from AppBeingDeployed_Raw.
        /// </summary>
        public static Image AppBeingDeployed_Unscaled { get { return lazy_AppBeingDeployed_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppBeingDeployed_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppBeingDeployed", 48));
        /// <summary>
        /// 48 is 96 / 2. It is the same integer as the Double size of the 24-based groups, so those
        /// requests differ only by key.
        /// </summary>
        public static Image AppBeingDeployed_Half { get { return lazy_AppBeingDeployed_Half.Value; } }  

        private static Lazy<Image> lazy_AppBeingDeployed_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppBeingDeployed", 144));
        /// <summary>
        /// 144 = 96 × 1.5.
        /// </summary>
        public static Image AppBeingDeployed_OneAndAHalf { get { return lazy_AppBeingDeployed_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppBeingDeployed_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppBeingDeployed", 192));
        /// <summary>
        /// 192 = 96 × 2, the largest size any property in this class requests.
        /// </summary>
        public static Image AppBeingDeployed_Double { get { return lazy_AppBeingDeployed_Double.Value; } }  

        /// <summary>
        /// Trace: AppBeingDeployedWithSize(IconSize.OneAndAHalf) reads
        /// AppBeingDeployed_OneAndAHalf, which calls LoadImage("dark_AppBeingDeployed", 144) on its
        /// first read.
        /// </summary>
        public static Image AppBeingDeployedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppBeingDeployed_Half;
                case IconSize.Normal: return AppBeingDeployed;
                case IconSize.NormalUnscaled: return AppBeingDeployed_Unscaled;
                case IconSize.OneAndAHalf: return AppBeingDeployed_OneAndAHalf;
                case IconSize.Double: return AppBeingDeployed_Double;
                // Any value other than the five cases above throws, naming this method and the
                // value.
                default: throw new NotSupportedException(string.Format("AppBeingDeployedWithSize does not support size {0}", iconSize));
            }
        }


        // "AppRunningLocally" icon. Size: 96x96

        private static Lazy<Image> lazy_AppRunningLocally_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppRunningLocally", 64));
        /// <summary>
        /// The key "dark_AppRunningLocally" keeps the property's capitalisation, unlike the
        /// lower-case, underscored keys of the 24-based groups. The key string is what LoadImage
        /// receives either way.
        /// </summary>
        public static Image AppRunningLocally_Raw { get { return lazy_AppRunningLocally_Raw.Value; } }  

        private static Lazy<Image> lazy_AppRunningLocally = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppRunningLocally", 96));
        /// <summary>
        /// Base 96, matching the header.
        /// </summary>
        public static Image AppRunningLocally { get { return lazy_AppRunningLocally.Value; } }  

        private static Lazy<Image> lazy_AppRunningLocally_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppRunningLocally", 64));
        public static Image AppRunningLocally_Unscaled { get { return lazy_AppRunningLocally_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppRunningLocally_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppRunningLocally", 48));
        public static Image AppRunningLocally_Half { get { return lazy_AppRunningLocally_Half.Value; } }  

        private static Lazy<Image> lazy_AppRunningLocally_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppRunningLocally", 144));
        public static Image AppRunningLocally_OneAndAHalf { get { return lazy_AppRunningLocally_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppRunningLocally_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppRunningLocally", 192));
        /// <summary>
        /// Double requests 192, twice the base of 96.
        /// </summary>
        public static Image AppRunningLocally_Double { get { return lazy_AppRunningLocally_Double.Value; } }  

        /// <summary>
        /// Uses the same five-way mapping as the other ...WithSize methods, over the 96-based sizes
        /// 48, 96, 64, 144 and 192 for Half, Normal, NormalUnscaled, OneAndAHalf and Double.
        /// </summary>
        public static Image AppRunningLocallyWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppRunningLocally_Half;
                case IconSize.Normal: return AppRunningLocally;
                case IconSize.NormalUnscaled: return AppRunningLocally_Unscaled;
                case IconSize.OneAndAHalf: return AppRunningLocally_OneAndAHalf;
                case IconSize.Double: return AppRunningLocally_Double;
                // Throws for an unlisted size; the method name in the message is a literal.
                default: throw new NotSupportedException(string.Format("AppRunningLocallyWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorAllApps" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorAllApps_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_AllApps", 32));
        /// <summary>
        /// First of the 48x48 groups. A base of 48 gives Raw and Unscaled 32, Half 24, OneAndAHalf
        /// 72 and Double 96.
        /// </summary>
        public static Image AppSelectorAllApps_Raw { get { return lazy_AppSelectorAllApps_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorAllApps = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_AllApps", 48));
        /// <summary>
        /// The key "dark_AppSelector_AllApps" has an underscore after "AppSelector" that the
        /// property name lacks. The key string is what LoadImage receives.
        /// </summary>
        public static Image AppSelectorAllApps { get { return lazy_AppSelectorAllApps.Value; } }  

        private static Lazy<Image> lazy_AppSelectorAllApps_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_AllApps", 32));
        public static Image AppSelectorAllApps_Unscaled { get { return lazy_AppSelectorAllApps_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorAllApps_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_AllApps", 24));
        public static Image AppSelectorAllApps_Half { get { return lazy_AppSelectorAllApps_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorAllApps_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_AllApps", 72));
        public static Image AppSelectorAllApps_OneAndAHalf { get { return lazy_AppSelectorAllApps_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorAllApps_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_AllApps", 96));
        public static Image AppSelectorAllApps_Double { get { return lazy_AppSelectorAllApps_Double.Value; } }  

        /// <summary>
        /// Example: AppSelectorAllAppsWithSize(IconSize.Half) returns AppSelectorAllApps_Half,
        /// loaded once with LoadImage("dark_AppSelector_AllApps", 24).
        /// </summary>
        public static Image AppSelectorAllAppsWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorAllApps_Half;
                case IconSize.Normal: return AppSelectorAllApps;
                case IconSize.NormalUnscaled: return AppSelectorAllApps_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorAllApps_OneAndAHalf;
                case IconSize.Double: return AppSelectorAllApps_Double;
                // Unlisted IconSize values throw instead of returning an image.
                default: throw new NotSupportedException(string.Format("AppSelectorAllAppsWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorDownload" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorDownload_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Download", 32));
        /// <summary>
        /// Key "dark_AppSelector_Download" differs from the next group's
        /// "dark_AppSelector_Downloaded" only by its ending, so a typo here would load the other
        /// icon's resource without any error in this class.
        /// </summary>
        public static Image AppSelectorDownload_Raw { get { return lazy_AppSelectorDownload_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownload = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Download", 48));
        /// <summary>
        /// Base 48, matching the header.
        /// </summary>
        public static Image AppSelectorDownload { get { return lazy_AppSelectorDownload.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownload_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Download", 32));
        public static Image AppSelectorDownload_Unscaled { get { return lazy_AppSelectorDownload_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownload_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Download", 24));
        public static Image AppSelectorDownload_Half { get { return lazy_AppSelectorDownload_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownload_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Download", 72));
        public static Image AppSelectorDownload_OneAndAHalf { get { return lazy_AppSelectorDownload_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownload_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Download", 96));
        public static Image AppSelectorDownload_Double { get { return lazy_AppSelectorDownload_Double.Value; } }  

        /// <summary>
        /// Maps Normal to 48 and Double to 96 for the "dark_AppSelector_Download" key, loading each
        /// size on first use.
        /// </summary>
        public static Image AppSelectorDownloadWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorDownload_Half;
                case IconSize.Normal: return AppSelectorDownload;
                case IconSize.NormalUnscaled: return AppSelectorDownload_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorDownload_OneAndAHalf;
                case IconSize.Double: return AppSelectorDownload_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorDownloadWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorDownloaded" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorDownloaded_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Downloaded", 32));
        /// <summary>
        /// "dark_AppSelector_Downloaded" requests 32 for Raw, two thirds of 48.
        /// </summary>
        public static Image AppSelectorDownloaded_Raw { get { return lazy_AppSelectorDownloaded_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownloaded = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Downloaded", 48));
        /// <summary>
        /// Base 48 for the Downloaded key.
        /// </summary>
        public static Image AppSelectorDownloaded { get { return lazy_AppSelectorDownloaded.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownloaded_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Downloaded", 32));
        public static Image AppSelectorDownloaded_Unscaled { get { return lazy_AppSelectorDownloaded_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownloaded_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Downloaded", 24));
        public static Image AppSelectorDownloaded_Half { get { return lazy_AppSelectorDownloaded_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownloaded_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Downloaded", 72));
        public static Image AppSelectorDownloaded_OneAndAHalf { get { return lazy_AppSelectorDownloaded_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorDownloaded_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Downloaded", 96));
        public static Image AppSelectorDownloaded_Double { get { return lazy_AppSelectorDownloaded_Double.Value; } }  

        /// <summary>
        /// Example: AppSelectorDownloadedWithSize(IconSize.OneAndAHalf) returns
        /// AppSelectorDownloaded_OneAndAHalf, whose first read calls
        /// LoadImage("dark_AppSelector_Downloaded", 72).
        /// </summary>
        public static Image AppSelectorDownloadedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorDownloaded_Half;
                case IconSize.Normal: return AppSelectorDownloaded;
                case IconSize.NormalUnscaled: return AppSelectorDownloaded_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorDownloaded_OneAndAHalf;
                case IconSize.Double: return AppSelectorDownloaded_Double;
                // Any size outside the five cases throws NotSupportedException.
                default: throw new NotSupportedException(string.Format("AppSelectorDownloadedWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorFolder" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorFolder_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Folder", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_Folder" requests 32.
        /// </summary>
        public static Image AppSelectorFolder_Raw { get { return lazy_AppSelectorFolder_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorFolder = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Folder", 48));
        /// <summary>
        /// Base 48, returned for IconSize.Normal.
        /// </summary>
        public static Image AppSelectorFolder { get { return lazy_AppSelectorFolder.Value; } }  

        private static Lazy<Image> lazy_AppSelectorFolder_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Folder", 32));
        public static Image AppSelectorFolder_Unscaled { get { return lazy_AppSelectorFolder_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorFolder_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Folder", 24));
        public static Image AppSelectorFolder_Half { get { return lazy_AppSelectorFolder_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorFolder_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Folder", 72));
        public static Image AppSelectorFolder_OneAndAHalf { get { return lazy_AppSelectorFolder_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorFolder_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Folder", 96));
        /// <summary>
        /// 96 = 48 × 2.
        /// </summary>
        public static Image AppSelectorFolder_Double { get { return lazy_AppSelectorFolder_Double.Value; } }  

        /// <summary>
        /// Same switch shape as every other ...WithSize method, so adding a new IconSize member
        /// means adding a case here and in each sibling, or that member throws.
        /// </summary>
        public static Image AppSelectorFolderWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorFolder_Half;
                case IconSize.Normal: return AppSelectorFolder;
                case IconSize.NormalUnscaled: return AppSelectorFolder_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorFolder_OneAndAHalf;
                case IconSize.Double: return AppSelectorFolder_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorFolderWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorGit" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorGit_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Git", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_Git" requests 32.
        /// </summary>
        public static Image AppSelectorGit_Raw { get { return lazy_AppSelectorGit_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorGit = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Git", 48));
        /// <summary>
        /// Base 48 for the Git key.
        /// </summary>
        public static Image AppSelectorGit { get { return lazy_AppSelectorGit.Value; } }  

        private static Lazy<Image> lazy_AppSelectorGit_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Git", 32));
        public static Image AppSelectorGit_Unscaled { get { return lazy_AppSelectorGit_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorGit_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Git", 24));
        public static Image AppSelectorGit_Half { get { return lazy_AppSelectorGit_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorGit_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Git", 72));
        /// <summary>
        /// 72 = 48 × 1.5.
        /// </summary>
        public static Image AppSelectorGit_OneAndAHalf { get { return lazy_AppSelectorGit_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorGit_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Git", 96));
        public static Image AppSelectorGit_Double { get { return lazy_AppSelectorGit_Double.Value; } }  

        /// <summary>
        /// Trace: AppSelectorGitWithSize(IconSize.NormalUnscaled) reads AppSelectorGit_Unscaled and
        /// calls LoadImage("dark_AppSelector_Git", 32) on the first such read.
        /// </summary>
        public static Image AppSelectorGitWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorGit_Half;
                case IconSize.Normal: return AppSelectorGit;
                case IconSize.NormalUnscaled: return AppSelectorGit_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorGit_OneAndAHalf;
                case IconSize.Double: return AppSelectorGit_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorGitWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorNavigationMenu" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorNavigationMenu_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NavigationMenu", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_NavigationMenu" requests 32.
        /// </summary>
        public static Image AppSelectorNavigationMenu_Raw { get { return lazy_AppSelectorNavigationMenu_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNavigationMenu = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NavigationMenu", 48));
        /// <summary>
        /// Base 48 for the NavigationMenu key.
        /// </summary>
        public static Image AppSelectorNavigationMenu { get { return lazy_AppSelectorNavigationMenu.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNavigationMenu_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NavigationMenu", 32));
        public static Image AppSelectorNavigationMenu_Unscaled { get { return lazy_AppSelectorNavigationMenu_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNavigationMenu_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NavigationMenu", 24));
        public static Image AppSelectorNavigationMenu_Half { get { return lazy_AppSelectorNavigationMenu_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNavigationMenu_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NavigationMenu", 72));
        public static Image AppSelectorNavigationMenu_OneAndAHalf { get { return lazy_AppSelectorNavigationMenu_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNavigationMenu_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NavigationMenu", 96));
        public static Image AppSelectorNavigationMenu_Double { get { return lazy_AppSelectorNavigationMenu_Double.Value; } }  

        /// <summary>
        /// Returns one of the cached NavigationMenu images; for example, Double gives the 96 image.
        /// </summary>
        public static Image AppSelectorNavigationMenuWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorNavigationMenu_Half;
                case IconSize.Normal: return AppSelectorNavigationMenu;
                case IconSize.NormalUnscaled: return AppSelectorNavigationMenu_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorNavigationMenu_OneAndAHalf;
                case IconSize.Double: return AppSelectorNavigationMenu_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorNavigationMenuWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorNewApp" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorNewApp_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NewApp", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_NewApp" requests 32.
        /// </summary>
        public static Image AppSelectorNewApp_Raw { get { return lazy_AppSelectorNewApp_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNewApp = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NewApp", 48));
        /// <summary>
        /// Base 48.
        /// </summary>
        public static Image AppSelectorNewApp { get { return lazy_AppSelectorNewApp.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNewApp_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NewApp", 32));
        public static Image AppSelectorNewApp_Unscaled { get { return lazy_AppSelectorNewApp_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNewApp_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NewApp", 24));
        public static Image AppSelectorNewApp_Half { get { return lazy_AppSelectorNewApp_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNewApp_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NewApp", 72));
        public static Image AppSelectorNewApp_OneAndAHalf { get { return lazy_AppSelectorNewApp_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNewApp_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NewApp", 96));
        public static Image AppSelectorNewApp_Double { get { return lazy_AppSelectorNewApp_Double.Value; } }  

        /// <summary>
        /// Example: AppSelectorNewAppWithSize(IconSize.Normal) returns AppSelectorNewApp, loaded
        /// with LoadImage("dark_AppSelector_NewApp", 48).
        /// </summary>
        public static Image AppSelectorNewAppWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorNewApp_Half;
                case IconSize.Normal: return AppSelectorNewApp;
                case IconSize.NormalUnscaled: return AppSelectorNewApp_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorNewApp_OneAndAHalf;
                case IconSize.Double: return AppSelectorNewApp_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorNewAppWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorNoVersion" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorNoVersion_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NoVersion", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_NoVersion" requests 32.
        /// </summary>
        public static Image AppSelectorNoVersion_Raw { get { return lazy_AppSelectorNoVersion_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNoVersion = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NoVersion", 48));
        /// <summary>
        /// Base 48.
        /// </summary>
        public static Image AppSelectorNoVersion { get { return lazy_AppSelectorNoVersion.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNoVersion_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NoVersion", 32));
        public static Image AppSelectorNoVersion_Unscaled { get { return lazy_AppSelectorNoVersion_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNoVersion_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NoVersion", 24));
        public static Image AppSelectorNoVersion_Half { get { return lazy_AppSelectorNoVersion_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNoVersion_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NoVersion", 72));
        public static Image AppSelectorNoVersion_OneAndAHalf { get { return lazy_AppSelectorNoVersion_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorNoVersion_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_NoVersion", 96));
        public static Image AppSelectorNoVersion_Double { get { return lazy_AppSelectorNoVersion_Double.Value; } }  

        /// <summary>
        /// Maps the five IconSize cases to 24, 48, 32, 72 and 96 for this key.
        /// </summary>
        public static Image AppSelectorNoVersionWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorNoVersion_Half;
                case IconSize.Normal: return AppSelectorNoVersion;
                case IconSize.NormalUnscaled: return AppSelectorNoVersion_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorNoVersion_OneAndAHalf;
                case IconSize.Double: return AppSelectorNoVersion_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorNoVersionWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorOnDisk" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorOnDisk_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_OnDisk", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_OnDisk" requests 32.
        /// </summary>
        public static Image AppSelectorOnDisk_Raw { get { return lazy_AppSelectorOnDisk_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorOnDisk = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_OnDisk", 48));
        /// <summary>
        /// Base 48 for the OnDisk key.
        /// </summary>
        public static Image AppSelectorOnDisk { get { return lazy_AppSelectorOnDisk.Value; } }  

        private static Lazy<Image> lazy_AppSelectorOnDisk_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_OnDisk", 32));
        public static Image AppSelectorOnDisk_Unscaled { get { return lazy_AppSelectorOnDisk_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorOnDisk_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_OnDisk", 24));
        public static Image AppSelectorOnDisk_Half { get { return lazy_AppSelectorOnDisk_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorOnDisk_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_OnDisk", 72));
        public static Image AppSelectorOnDisk_OneAndAHalf { get { return lazy_AppSelectorOnDisk_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorOnDisk_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_OnDisk", 96));
        public static Image AppSelectorOnDisk_Double { get { return lazy_AppSelectorOnDisk_Double.Value; } }  

        /// <summary>
        /// Trace: AppSelectorOnDiskWithSize(IconSize.Half) reads AppSelectorOnDisk_Half and calls
        /// LoadImage("dark_AppSelector_OnDisk", 24) once.
        /// </summary>
        public static Image AppSelectorOnDiskWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorOnDisk_Half;
                case IconSize.Normal: return AppSelectorOnDisk;
                case IconSize.NormalUnscaled: return AppSelectorOnDisk_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorOnDisk_OneAndAHalf;
                case IconSize.Double: return AppSelectorOnDisk_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorOnDiskWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorPackage" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorPackage_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Package", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_Package" requests 32.
        /// </summary>
        public static Image AppSelectorPackage_Raw { get { return lazy_AppSelectorPackage_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPackage = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Package", 48));
        /// <summary>
        /// Base 48.
        /// </summary>
        public static Image AppSelectorPackage { get { return lazy_AppSelectorPackage.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPackage_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Package", 32));
        public static Image AppSelectorPackage_Unscaled { get { return lazy_AppSelectorPackage_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPackage_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Package", 24));
        public static Image AppSelectorPackage_Half { get { return lazy_AppSelectorPackage_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPackage_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Package", 72));
        public static Image AppSelectorPackage_OneAndAHalf { get { return lazy_AppSelectorPackage_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPackage_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Package", 96));
        public static Image AppSelectorPackage_Double { get { return lazy_AppSelectorPackage_Double.Value; } }  

        /// <summary>
        /// Returns a cached Package image for the five listed sizes and throws for any other value.
        /// </summary>
        public static Image AppSelectorPackageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorPackage_Half;
                case IconSize.Normal: return AppSelectorPackage;
                case IconSize.NormalUnscaled: return AppSelectorPackage_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorPackage_OneAndAHalf;
                case IconSize.Double: return AppSelectorPackage_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorPackageWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorPrivateProject" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorPrivateProject_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_PrivateProject", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_PrivateProject" requests 32.
        /// </summary>
        public static Image AppSelectorPrivateProject_Raw { get { return lazy_AppSelectorPrivateProject_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPrivateProject = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_PrivateProject", 48));
        /// <summary>
        /// Base 48.
        /// </summary>
        public static Image AppSelectorPrivateProject { get { return lazy_AppSelectorPrivateProject.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPrivateProject_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_PrivateProject", 32));
        public static Image AppSelectorPrivateProject_Unscaled { get { return lazy_AppSelectorPrivateProject_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPrivateProject_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_PrivateProject", 24));
        public static Image AppSelectorPrivateProject_Half { get { return lazy_AppSelectorPrivateProject_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPrivateProject_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_PrivateProject", 72));
        public static Image AppSelectorPrivateProject_OneAndAHalf { get { return lazy_AppSelectorPrivateProject_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorPrivateProject_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_PrivateProject", 96));
        public static Image AppSelectorPrivateProject_Double { get { return lazy_AppSelectorPrivateProject_Double.Value; } }  

        /// <summary>
        /// Example: AppSelectorPrivateProjectWithSize(IconSize.Double) returns the image from
        /// LoadImage("dark_AppSelector_PrivateProject", 96).
        /// </summary>
        public static Image AppSelectorPrivateProjectWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorPrivateProject_Half;
                case IconSize.Normal: return AppSelectorPrivateProject;
                case IconSize.NormalUnscaled: return AppSelectorPrivateProject_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorPrivateProject_OneAndAHalf;
                case IconSize.Double: return AppSelectorPrivateProject_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorPrivateProjectWithSize does not support size {0}", iconSize));
            }
        }


        // "AppSelectorSvn" icon. Size: 48x48

        private static Lazy<Image> lazy_AppSelectorSvn_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Svn", 32));
        /// <summary>
        /// Raw for "dark_AppSelector_Svn" requests 32.
        /// </summary>
        public static Image AppSelectorSvn_Raw { get { return lazy_AppSelectorSvn_Raw.Value; } }  

        private static Lazy<Image> lazy_AppSelectorSvn = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Svn", 48));
        /// <summary>
        /// Base 48, the last of the 48x48 groups.
        /// </summary>
        public static Image AppSelectorSvn { get { return lazy_AppSelectorSvn.Value; } }  

        private static Lazy<Image> lazy_AppSelectorSvn_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Svn", 32));
        public static Image AppSelectorSvn_Unscaled { get { return lazy_AppSelectorSvn_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppSelectorSvn_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Svn", 24));
        public static Image AppSelectorSvn_Half { get { return lazy_AppSelectorSvn_Half.Value; } }  

        private static Lazy<Image> lazy_AppSelectorSvn_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Svn", 72));
        public static Image AppSelectorSvn_OneAndAHalf { get { return lazy_AppSelectorSvn_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppSelectorSvn_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppSelector_Svn", 96));
        public static Image AppSelectorSvn_Double { get { return lazy_AppSelectorSvn_Double.Value; } }  

        /// <summary>
        /// Maps sizes onto the Svn properties; the first call for each size triggers its load.
        /// </summary>
        public static Image AppSelectorSvnWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppSelectorSvn_Half;
                case IconSize.Normal: return AppSelectorSvn;
                case IconSize.NormalUnscaled: return AppSelectorSvn_Unscaled;
                case IconSize.OneAndAHalf: return AppSelectorSvn_OneAndAHalf;
                case IconSize.Double: return AppSelectorSvn_Double;
                default: throw new NotSupportedException(string.Format("AppSelectorSvnWithSize does not support size {0}", iconSize));
            }
        }


        // "AppStarting" icon. Size: 96x96

        private static Lazy<Image> lazy_AppStarting_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppStarting", 64));
        /// <summary>
        /// Back to a 96 base: Raw for "dark_AppStarting" requests 64.
        /// </summary>
        public static Image AppStarting_Raw { get { return lazy_AppStarting_Raw.Value; } }  

        private static Lazy<Image> lazy_AppStarting = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppStarting", 96));
        /// <summary>
        /// Base 96, matching the header.
        /// </summary>
        public static Image AppStarting { get { return lazy_AppStarting.Value; } }  

        private static Lazy<Image> lazy_AppStarting_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppStarting", 64));
        public static Image AppStarting_Unscaled { get { return lazy_AppStarting_Unscaled.Value; } }  

        private static Lazy<Image> lazy_AppStarting_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppStarting", 48));
        public static Image AppStarting_Half { get { return lazy_AppStarting_Half.Value; } }  

        private static Lazy<Image> lazy_AppStarting_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppStarting", 144));
        public static Image AppStarting_OneAndAHalf { get { return lazy_AppStarting_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_AppStarting_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_AppStarting", 192));
        /// <summary>
        /// 192 = 96 × 2.
        /// </summary>
        public static Image AppStarting_Double { get { return lazy_AppStarting_Double.Value; } }  

        /// <summary>
        /// Trace: AppStartingWithSize(IconSize.Double) reads AppStarting_Double, which calls
        /// LoadImage("dark_AppStarting", 192) on the first read.
        /// </summary>
        public static Image AppStartingWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return AppStarting_Half;
                case IconSize.Normal: return AppStarting;
                case IconSize.NormalUnscaled: return AppStarting_Unscaled;
                case IconSize.OneAndAHalf: return AppStarting_OneAndAHalf;
                case IconSize.Double: return AppStarting_Double;
                // Throws for any IconSize not listed.
                default: throw new NotSupportedException(string.Format("AppStartingWithSize does not support size {0}", iconSize));
            }
        }


        // "ArrowDiagonal" icon. Size: 24x24

        private static Lazy<Image> lazy_ArrowDiagonal_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_diagonal", 16));
        /// <summary>
        /// Back to a 24 base: Raw for "dark_arrow_diagonal" requests 16.
        /// </summary>
        public static Image ArrowDiagonal_Raw { get { return lazy_ArrowDiagonal_Raw.Value; } }  

        private static Lazy<Image> lazy_ArrowDiagonal = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_diagonal", 24));
        /// <summary>
        /// Base 24.
        /// </summary>
        public static Image ArrowDiagonal { get { return lazy_ArrowDiagonal.Value; } }  

        private static Lazy<Image> lazy_ArrowDiagonal_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_diagonal", 16));
        public static Image ArrowDiagonal_Unscaled { get { return lazy_ArrowDiagonal_Unscaled.Value; } }  

        private static Lazy<Image> lazy_ArrowDiagonal_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_diagonal", 12));
        public static Image ArrowDiagonal_Half { get { return lazy_ArrowDiagonal_Half.Value; } }  

        private static Lazy<Image> lazy_ArrowDiagonal_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_diagonal", 36));
        public static Image ArrowDiagonal_OneAndAHalf { get { return lazy_ArrowDiagonal_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_ArrowDiagonal_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_diagonal", 48));
        public static Image ArrowDiagonal_Double { get { return lazy_ArrowDiagonal_Double.Value; } }  

        /// <summary>
        /// Maps the five cases to 12, 24, 16, 36 and 48 for the "dark_arrow_diagonal" key.
        /// </summary>
        public static Image ArrowDiagonalWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ArrowDiagonal_Half;
                case IconSize.Normal: return ArrowDiagonal;
                case IconSize.NormalUnscaled: return ArrowDiagonal_Unscaled;
                case IconSize.OneAndAHalf: return ArrowDiagonal_OneAndAHalf;
                case IconSize.Double: return ArrowDiagonal_Double;
                // Unlisted sizes throw, naming this method.
                default: throw new NotSupportedException(string.Format("ArrowDiagonalWithSize does not support size {0}", iconSize));
            }
        }


        // "ArrowSmallRight" icon. Size: 24x24

        private static Lazy<Image> lazy_ArrowSmallRight_Raw = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_small_right", 16));
        /// <summary>
        /// Raw for "dark_arrow_small_right" requests 16, two thirds of the 24 base.
        /// </summary>
        public static Image ArrowSmallRight_Raw { get { return lazy_ArrowSmallRight_Raw.Value; } }  

        private static Lazy<Image> lazy_ArrowSmallRight = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_small_right", 24));
        /// <summary>
        /// Base 24, matching the header.
        /// </summary>
        public static Image ArrowSmallRight { get { return lazy_ArrowSmallRight.Value; } }  

        private static Lazy<Image> lazy_ArrowSmallRight_Unscaled = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_small_right", 16));
        /// <summary>
        /// Uses the same arguments as ArrowSmallRight_Raw, but its own Lazy.
        /// </summary>
        public static Image ArrowSmallRight_Unscaled { get { return lazy_ArrowSmallRight_Unscaled.Value; } }  

        private static Lazy<Image> lazy_ArrowSmallRight_Half = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_small_right", 12));
        /// <summary>
        /// 12 = 24 / 2.
        /// </summary>
        public static Image ArrowSmallRight_Half { get { return lazy_ArrowSmallRight_Half.Value; } }  

        private static Lazy<Image> lazy_ArrowSmallRight_OneAndAHalf = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_small_right", 36));
        /// <summary>
        /// 36 = 24 × 1.5.
        /// </summary>
        public static Image ArrowSmallRight_OneAndAHalf { get { return lazy_ArrowSmallRight_OneAndAHalf.Value; } }  

        private static Lazy<Image> lazy_ArrowSmallRight_Double = new Lazy<Image>(() => ImageLoader.LoadImage("dark_arrow_small_right", 48));
        /// <summary>
        /// 48 = 24 × 2. Like every property here, it is loaded on first read and then kept by its
        /// static Lazy field.
        /// </summary>
        public static Image ArrowSmallRight_Double { get { return lazy_ArrowSmallRight_Double.Value; } }  
    }
}
