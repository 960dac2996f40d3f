/*
 * Exposes a fixed set of embedded image resources as static read-only properties, each passing one
 * literal resource name to a private loader. On first request the loader decodes the image through
 * Eto's Bitmap.FromResource and keeps the result in a process-wide, thread-safe dictionary. Later
 * reads of the same property return that stored instance without decoding again. A resource
 * reported as missing is recorded as null, so any property may yield null and callers must check
 * before use. Nothing is ever removed from the dictionary, and no setup call or order is required:
 * any property can be read first, from any thread.
 */
using System;
using System.Collections.Concurrent;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming
{
    public static class EtoIcons
    {
        /// <summary>
        /// Maps each full resource name to its decoded image, or to null when loading reported the
        /// resource missing. Keys use the default ordinal, case-sensitive string comparer, so names
        /// that differ only in letter case are separate entries. GetImage is private and every
        /// caller in this class passes a string literal, so the dictionary holds at most one entry
        /// per distinct literal below. It is never cleared, so a loaded image stays referenced for
        /// the rest of the process. The concurrent type lets getters run on several threads without
        /// an external lock.
        /// </summary>
        static ConcurrentDictionary<string, Image> images = new ConcurrentDictionary<string, Image>();

        /// <summary>
        /// Returns the cached image for resourceName, loading it on the first request for that
        /// name. Example: the first read of Add finds no entry, runs the factory, decodes the
        /// resource and stores it; a second read finds the entry and returns that same object with
        /// no second decode. If the first attempt ended in InvalidOperationException, the stored
        /// value is null and every later call returns null at once. One instance is handed to all
        /// callers, so a caller that disposes or changes the returned image affects every other
        /// user of that property.
        /// </summary>
        [CanBeNull]
        private static Image GetImage(string resourceName)
        {
            // When several threads ask for the same absent key at once, GetOrAdd may run the
            // factory more than once. Only one result is stored, and all callers receive that
            // stored value, so an extra bitmap decoded during such a race is not kept in the
            // cache. The factory works from its own rn argument, which always equals the key being
            // added.
            return images.GetOrAdd( resourceName, rn =>
            {
                // Only InvalidOperationException is turned into a null entry. Any other exception
                // thrown while decoding escapes GetOrAdd, which then stores nothing for that key.
                // The next read of the same property therefore tries the load again and may throw
                // again.
                try
                {
                    return Bitmap.FromResource(rn);
                }
                catch(InvalidOperationException)
                {
                    // Expected & thrown when image resource doesn't exist
                    return null;
                }
            } );
        }

        /// <summary>
        /// Every public property below follows one pattern: a getter with no backing field that
        /// forwards a fixed manifest resource name to GetImage. The name is the namespace prefix,
        /// then the segment Icons, then the file name with its extension; for this property it is
        /// Zenranix.Modeler.Theming.Icons.Action.png. A new icon needs its file embedded under that
        /// exact name and a matching getter. A typo in the literal compiles without complaint and
        /// simply yields null at run time.
        /// </summary>
        [CanBeNull]
        public static Image Action
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Action.png" ); }
        }

        /// <summary>
        /// Activity and Action are separate keys with separate entries. Reading one never loads the
        /// other, so the dictionary grows only with the properties that are actually read.
        /// </summary>
        [CanBeNull]
        public static Image Activity
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Activity.png" ); }
        }

        [CanBeNull]
        public static Image Add
        {
            // Add and AddSmall name two different files. Nothing here scales one into the other,
            // so each must be embedded on its own, and either one can be null while the other
            // loads.
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Add.png" ); }
        }

        [CanBeNull]
        public static Image AddSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AddSmall.png" ); }
        }

        [CanBeNull]
        public static Image Annotate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Annotate.png" ); }
        }

        /// <summary>
        /// The key is written out in full rather than built from the property name at run time.
        /// Renaming the property leaves the resource name unchanged, while renaming the embedded
        /// file requires editing this literal to match.
        /// </summary>
        [CanBeNull]
        public static Image AppBeingDeployed
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppBeingDeployed.png" ); }
        }

        [CanBeNull]
        public static Image AppRunningLocally
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppRunningLocally.png" ); }
        }

        /// <summary>
        /// This begins a run of AppSelector getters. Each is an independent cache entry, so a
        /// missing file in this group makes only the matching property return null while its
        /// neighbours still load normally.
        /// </summary>
        [CanBeNull]
        public static Image AppSelectorAllApps
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorAllApps.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorDownload
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorDownload.png" ); }
        }

        /// <summary>
        /// AppSelectorDownload and AppSelectorDownloaded differ by two letters in their keys. A
        /// slip between them in the literal would silently load the other picture instead of
        /// failing.
        /// </summary>
        [CanBeNull]
        public static Image AppSelectorDownloaded
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorDownloaded.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorFolder
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorFolder.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorGit
        {
            // The first read of this getter from any thread pays the decode cost; later reads from
            // every thread share the stored result through the concurrent dictionary.
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorGit.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorNavigationMenu
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorNavigationMenu.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorNewApp
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorNewApp.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorNoVersion
        {
            // Reading this property never touches the file system after the first success or the
            // first InvalidOperationException; the answer, image or null, is then fixed for the
            // process.
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorNoVersion.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorOnDisk
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorOnDisk.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorPackage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorPackage.png" ); }
        }

        [CanBeNull]
        public static Image AppSelectorPrivateProject
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorPrivateProject.png" ); }
        }

        /// <summary>
        /// AppSelectorSvn and AppSelectorGit above are unrelated entries; the cache gives neither a
        /// fallback to the other when one resource is absent.
        /// </summary>
        [CanBeNull]
        public static Image AppSelectorSvn
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppSelectorSvn.png" ); }
        }

        [CanBeNull]
        public static Image AppStarting
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AppStarting.png" ); }
        }

        /// <summary>
        /// ArrowDiagonal and ArrowSmallRight are looked up by their full names only; there is no
        /// search by prefix, so a partial or shortened name never matches.
        /// </summary>
        [CanBeNull]
        public static Image ArrowDiagonal
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ArrowDiagonal.png" ); }
        }

        [CanBeNull]
        public static Image ArrowSmallRight
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ArrowSmallRight.png" ); }
        }

        /// <summary>
        /// Association and AssociationCaption share a prefix but are distinct keys; lookup compares
        /// whole strings, so reading one has no effect on the other.
        /// </summary>
        [CanBeNull]
        public static Image Association
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Association.png" ); }
        }

        [CanBeNull]
        public static Image AssociationCaption
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AssociationCaption.png" ); }
        }

        /// <summary>
        /// This starts the Attribute group with AttributeAccess, AttributeInherited and
        /// AttributeSmall. Each getter decodes its own file on first read, so four reads in this
        /// group can mean four decodes.
        /// </summary>
        [CanBeNull]
        public static Image Attribute
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Attribute.png" ); }
        }

        [CanBeNull]
        public static Image AttributeAccess
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AttributeAccess.png" ); }
        }

        [CanBeNull]
        public static Image AttributeInherited
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AttributeInherited.png" ); }
        }

        /// <summary>
        /// The Small suffix here, as with AddSmall, is only part of the file name; the loader
        /// applies no sizing, and the decoded image has whatever dimensions the embedded file has.
        /// </summary>
        [CanBeNull]
        public static Image AttributeSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.AttributeSmall.png" ); }
        }

        [CanBeNull]
        public static Image BarChart
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BarChart.png" ); }
        }

        /// <summary>
        /// Blank is fetched like every other icon: if its resource is absent the property returns
        /// null, not an empty image, so code using it as a placeholder still needs a null check.
        /// </summary>
        [CanBeNull]
        public static Image Blank
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Blank.png" ); }
        }

        [CanBeNull]
        public static Image BottomMenuBar
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BottomMenuBar.png" ); }
        }

        /// <summary>
        /// Box and the BoxArrow, BoxLabel, BoxPencil and BoxPlus getters below each map to their
        /// own file; no overlay or compositing is done here to build one from another.
        /// </summary>
        [CanBeNull]
        public static Image Box
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Box.png" ); }
        }

        [CanBeNull]
        public static Image BoxArrow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BoxArrow.png" ); }
        }

        [CanBeNull]
        public static Image BoxLabel
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BoxLabel.png" ); }
        }

        [CanBeNull]
        public static Image BoxPencil
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BoxPencil.png" ); }
        }

        [CanBeNull]
        public static Image BoxPlus
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BoxPlus.png" ); }
        }

        /// <summary>
        /// Breakpoint, BreakpointConditional and the later ConditionalBreakpoint are three
        /// different keys. BreakpointConditional and ConditionalBreakpoint are cached separately
        /// and decode separate files, even if the pictures turn out to match.
        /// </summary>
        [CanBeNull]
        public static Image Breakpoint
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Breakpoint.png" ); }
        }

        [CanBeNull]
        public static Image BreakpointConditional
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BreakpointConditional.png" ); }
        }

        [CanBeNull]
        public static Image Bug
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Bug.png" ); }
        }

        [CanBeNull]
        public static Image BuildingBlock
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BuildingBlock.png" ); }
        }

        /// <summary>
        /// BulletBlue, BulletOrange and BulletRed carry the colour only in the file name; no
        /// tinting happens in this class.
        /// </summary>
        [CanBeNull]
        public static Image BulletBlue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BulletBlue.png" ); }
        }

        [CanBeNull]
        public static Image BulletOrange
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BulletOrange.png" ); }
        }

        [CanBeNull]
        public static Image BulletRed
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BulletRed.png" ); }
        }

        /// <summary>
        /// This starts the Button group, which runs down to ButtonWorkflow. Every member is an
        /// ordinary cached lookup with its own literal and no shared state beyond the dictionary.
        /// </summary>
        [CanBeNull]
        public static Image Button
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Button.png" ); }
        }

        [CanBeNull]
        public static Image ButtonAction
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonAction.png" ); }
        }

        [CanBeNull]
        public static Image ButtonBack
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonBack.png" ); }
        }

        /// <summary>
        /// Like every getter here, ButtonCallMicroflow may return null; code that assigns the
        /// result straight into a control should be prepared for a missing picture.
        /// </summary>
        [CanBeNull]
        public static Image ButtonCallMicroflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonCallMicroflow.png" ); }
        }

        [CanBeNull]
        public static Image ButtonCancelChanges
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonCancelChanges.png" ); }
        }

        [CanBeNull]
        public static Image ButtonClosePage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonClosePage.png" ); }
        }

        [CanBeNull]
        public static Image ButtonCreateObject
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonCreateObject.png" ); }
        }

        [CanBeNull]
        public static Image ButtonDelete
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonDelete.png" ); }
        }

        [CanBeNull]
        public static Image ButtonLink
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonLink.png" ); }
        }

        [CanBeNull]
        public static Image ButtonNanoflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonNanoflow.png" ); }
        }

        [CanBeNull]
        public static Image ButtonSaveChanges
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonSaveChanges.png" ); }
        }

        [CanBeNull]
        public static Image ButtonShowPage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonShowPage.png" ); }
        }

        /// <summary>
        /// ButtonSynchronizeChanges has one of the longer keys in the group; the dictionary hashes
        /// the whole string on each read, so a hit still costs a hash and a comparison rather than
        /// a field read.
        /// </summary>
        [CanBeNull]
        public static Image ButtonSynchronizeChanges
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonSynchronizeChanges.png" ); }
        }

        [CanBeNull]
        public static Image ButtonWorkflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ButtonWorkflow.png" ); }
        }

        /// <summary>
        /// Buzz and BuzzXP are separate files. A missing BuzzXP resource yields null for that
        /// property alone and does not fall back to Buzz.
        /// </summary>
        [CanBeNull]
        public static Image Buzz
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Buzz.png" ); }
        }

        [CanBeNull]
        public static Image BuzzXP
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.BuzzXP.png" ); }
        }

        /// <summary>
        /// CallRestService here and MFCallRestService further down name different files under
        /// different keys.
        /// </summary>
        [CanBeNull]
        public static Image CallRestService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CallRestService.png" ); }
        }

        [CanBeNull]
        public static Image Cart
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Cart.png" ); }
        }

        [CanBeNull]
        public static Image Cause
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Cause.png" ); }
        }

        /// <summary>
        /// ChangeOverlay and ConflictOverlay are fetched as standalone images; this class does not
        /// draw them over any other icon.
        /// </summary>
        [CanBeNull]
        public static Image ChangeOverlay
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ChangeOverlay.png" ); }
        }

        /// <summary>
        /// Check, CheckAll, CheckMedium, CheckOpenSmall, CheckSmall and CheckmarkFill are separate
        /// entries. Sizes and styles are chosen by picking a property, not by passing a parameter.
        /// </summary>
        [CanBeNull]
        public static Image Check
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Check.png" ); }
        }

        [CanBeNull]
        public static Image CheckAll
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckAll.png" ); }
        }

        /// <summary>
        /// CheckBox, CheckBoxEmpty and CheckBoxUnknown are independent cache entries; code showing
        /// one of them for each checkbox state calls the matching getter and gets a separately
        /// decoded image for each.
        /// </summary>
        [CanBeNull]
        public static Image CheckBox
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckBox.png" ); }
        }

        [CanBeNull]
        public static Image CheckBoxEmpty
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckBoxEmpty.png" ); }
        }

        [CanBeNull]
        public static Image CheckBoxUnknown
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckBoxUnknown.png" ); }
        }

        /// <summary>
        /// The literal spells CheckmarkFill with a lower-case m while CheckMedium nearby uses
        /// capitals. The dictionary and the resource lookup both compare exact text, so the casing
        /// in the literal must match the embedded file name.
        /// </summary>
        [CanBeNull]
        public static Image CheckmarkFill
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckmarkFill.png" ); }
        }

        [CanBeNull]
        public static Image CheckMedium
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckMedium.png" ); }
        }

        [CanBeNull]
        public static Image CheckOpenSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckOpenSmall.png" ); }
        }

        [CanBeNull]
        public static Image CheckSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CheckSmall.png" ); }
        }

        [CanBeNull]
        public static Image Clear
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Clear.png" ); }
        }

        /// <summary>
        /// Close, CloseDisabled, CloseHover and CloseSelected are four keys. Moving between these
        /// getters never re-decodes a file that was read before, because each keeps its own stored
        /// instance.
        /// </summary>
        [CanBeNull]
        public static Image Close
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Close.png" ); }
        }

        [CanBeNull]
        public static Image CloseDisabled
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CloseDisabled.png" ); }
        }

        /// <summary>
        /// CloseFormAction and ShowFormAction further down are independent entries; neither getter
        /// depends on the other having been read.
        /// </summary>
        [CanBeNull]
        public static Image CloseFormAction
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CloseFormAction.png" ); }
        }

        [CanBeNull]
        public static Image CloseHover
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CloseHover.png" ); }
        }

        [CanBeNull]
        public static Image CloseSelected
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CloseSelected.png" ); }
        }

        /// <summary>
        /// CloudRunSolid is unrelated in the cache to RunSolid and ZenranixAssistRunSolid; a shared
        /// word in file names creates no link between entries.
        /// </summary>
        [CanBeNull]
        public static Image CloudRunSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CloudRunSolid.png" ); }
        }

        /// <summary>
        /// Collapse, CollapseAll and Collapsed here, and Expand, ExpandAll and Expanded further
        /// down, are six separate lookups. None is derived by flipping another.
        /// </summary>
        [CanBeNull]
        public static Image Collapse
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Collapse.png" ); }
        }

        [CanBeNull]
        public static Image CollapseAll
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CollapseAll.png" ); }
        }

        [CanBeNull]
        public static Image Collapsed
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Collapsed.png" ); }
        }

        /// <summary>
        /// Column and Columns differ by one letter; the exact-match lookup treats them as unrelated
        /// keys.
        /// </summary>
        [CanBeNull]
        public static Image Column
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Column.png" ); }
        }

        [CanBeNull]
        public static Image Columns
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Columns.png" ); }
        }

        /// <summary>
        /// This key is distinct from BreakpointConditional above despite the overlapping words;
        /// reading either property loads only its own file.
        /// </summary>
        [CanBeNull]
        public static Image ConditionalBreakpoint
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConditionalBreakpoint.png" ); }
        }

        [CanBeNull]
        public static Image ConditionalFormatting
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConditionalFormatting.png" ); }
        }

        [CanBeNull]
        public static Image ConditionalVisibility
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConditionalVisibility.png" ); }
        }

        /// <summary>
        /// ConflictedSmall, DeletedSmall and UsedSmall further down follow the same Small naming,
        /// but nothing links them in code; each is an independent entry.
        /// </summary>
        [CanBeNull]
        public static Image ConflictedSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConflictedSmall.png" ); }
        }

        [CanBeNull]
        public static Image ConflictOverlay
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConflictOverlay.png" ); }
        }

        [CanBeNull]
        public static Image Connect
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Connect.png" ); }
        }

        [CanBeNull]
        public static Image Constant
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Constant.png" ); }
        }

        /// <summary>
        /// ConsumedODataService, ODataService and PublishedODataService are three distinct keys;
        /// each stays null or loaded on its own.
        /// </summary>
        [CanBeNull]
        public static Image ConsumedODataService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConsumedODataService.png" ); }
        }

        [CanBeNull]
        public static Image ConsumedWebService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ConsumedWebService.png" ); }
        }

        /// <summary>
        /// Critical and CriticalOrange are separate files; the orange variant is not produced by
        /// recolouring, so both resources must be embedded for both properties to return images.
        /// </summary>
        [CanBeNull]
        public static Image Critical
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Critical.png" ); }
        }

        [CanBeNull]
        public static Image CriticalOrange
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CriticalOrange.png" ); }
        }

        [CanBeNull]
        public static Image CrossAssociations
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CrossAssociations.png" ); }
        }

        /// <summary>
        /// Cursor returns an Image like every other getter here; it is not converted to any cursor
        /// type by this class.
        /// </summary>
        [CanBeNull]
        public static Image Cursor
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Cursor.png" ); }
        }

        [CanBeNull]
        public static Image CustomWidget
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.CustomWidget.png" ); }
        }

        [CanBeNull]
        public static Image Cut
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Cut.png" ); }
        }

        /// <summary>
        /// This starts the Database group, down to DatabaseSync. As everywhere in this class, the
        /// first read of each decodes and the rest reuse the stored object.
        /// </summary>
        [CanBeNull]
        public static Image Database
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Database.png" ); }
        }

        [CanBeNull]
        public static Image DatabaseCheck
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DatabaseCheck.png" ); }
        }

        [CanBeNull]
        public static Image DatabaseQuery
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DatabaseQuery.png" ); }
        }

        [CanBeNull]
        public static Image DatabaseStart
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DatabaseStart.png" ); }
        }

        [CanBeNull]
        public static Image DatabaseSync
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DatabaseSync.png" ); }
        }

        /// <summary>
        /// DataGrid and DataView keys share a prefix only; lookup is whole-string, so DataGrid
        /// never matches a DataView resource.
        /// </summary>
        [CanBeNull]
        public static Image DataGrid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DataGrid.png" ); }
        }

        [CanBeNull]
        public static Image DataView
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DataView.png" ); }
        }

        /// <summary>
        /// DataViewListen, DataViewListenTarget and DataViewNoListen are three entries; each must
        /// be embedded under its exact name or its getter yields null.
        /// </summary>
        [CanBeNull]
        public static Image DataViewListen
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DataViewListen.png" ); }
        }

        [CanBeNull]
        public static Image DataViewListenTarget
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DataViewListenTarget.png" ); }
        }

        [CanBeNull]
        public static Image DataViewNoListen
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DataViewNoListen.png" ); }
        }

        [CanBeNull]
        public static Image DatePicker
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DatePicker.png" ); }
        }

        /// <summary>
        /// DebuggerAttribute and DebuggerContinue are unrelated to Attribute and EventContinue in
        /// the cache; similar file names share no state.
        /// </summary>
        [CanBeNull]
        public static Image DebuggerAttribute
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DebuggerAttribute.png" ); }
        }

        [CanBeNull]
        public static Image DebuggerContinue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DebuggerContinue.png" ); }
        }

        /// <summary>
        /// Decision, DecisionMerge and DecisionObjectType are separate keys; WorkflowDecision
        /// further down is a fourth, independent one.
        /// </summary>
        [CanBeNull]
        public static Image Decision
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Decision.png" ); }
        }

        [CanBeNull]
        public static Image DecisionMerge
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DecisionMerge.png" ); }
        }

        [CanBeNull]
        public static Image DecisionObjectType
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DecisionObjectType.png" ); }
        }

        [CanBeNull]
        public static Image DeletedSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DeletedSmall.png" ); }
        }

        /// <summary>
        /// DeploymentFailed and DeploymentSucceeded are independent entries. A caller that switches
        /// between them by outcome gets two different cached objects, each decoded once.
        /// </summary>
        [CanBeNull]
        public static Image DeploymentFailed
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DeploymentFailed.png" ); }
        }

        [CanBeNull]
        public static Image DeploymentSucceeded
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DeploymentSucceeded.png" ); }
        }

        /// <summary>
        /// Deprecation is an ordinary lookup; a missing file leaves it null without affecting
        /// Warning or Error.
        /// </summary>
        [CanBeNull]
        public static Image Deprecation
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Deprecation.png" ); }
        }

        /// <summary>
        /// Desktop, DesktopNavigation, DesktopOffline and DesktopWhite are separate files; the
        /// colour variant is a different resource, not a recoloured copy.
        /// </summary>
        [CanBeNull]
        public static Image Desktop
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Desktop.png" ); }
        }

        [CanBeNull]
        public static Image DesktopNavigation
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DesktopNavigation.png" ); }
        }

        [CanBeNull]
        public static Image DesktopOffline
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DesktopOffline.png" ); }
        }

        [CanBeNull]
        public static Image DesktopWhite
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DesktopWhite.png" ); }
        }

        [CanBeNull]
        public static Image DeviceProfiles
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DeviceProfiles.png" ); }
        }

        /// <summary>
        /// DivContainer, ScrollContainer and TabContainer further down are unrelated keys that
        /// happen to share a word.
        /// </summary>
        [CanBeNull]
        public static Image DivContainer
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DivContainer.png" ); }
        }

        [CanBeNull]
        public static Image DomainModel
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DomainModel.png" ); }
        }

        /// <summary>
        /// DoNothing is fetched like any other icon and can be null when its resource is missing.
        /// </summary>
        [CanBeNull]
        public static Image DoNothing
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DoNothing.png" ); }
        }

        /// <summary>
        /// Down, Left, Right and Up are four single-word keys; MoveDown, MoveLeft, MoveRight and
        /// MoveUp further down are four more, unrelated to these in the cache.
        /// </summary>
        [CanBeNull]
        public static Image Down
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Down.png" ); }
        }

        [CanBeNull]
        public static Image Dragger
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Dragger.png" ); }
        }

        /// <summary>
        /// DropDown and DropDownButton use a capital D in Down, while DropdownMenu below uses lower
        /// case. Because the lookup is case-sensitive, each literal must keep its exact casing or
        /// the getter returns null.
        /// </summary>
        [CanBeNull]
        public static Image DropDown
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DropDown.png" ); }
        }

        [CanBeNull]
        public static Image DropDownButton
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DropDownButton.png" ); }
        }

        /// <summary>
        /// The lower-case d in this key's Dropdown is significant: changing it to match DropDown
        /// would point the getter at a different resource name.
        /// </summary>
        [CanBeNull]
        public static Image DropdownMenu
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DropdownMenu.png" ); }
        }

        /// <summary>
        /// Duplicate returns the shared cached image; it does not make a copy of anything despite
        /// its name.
        /// </summary>
        [CanBeNull]
        public static Image Duplicate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Duplicate.png" ); }
        }

        /// <summary>
        /// DynamicImageViewer and DynamicLabel are independent entries sharing only a prefix in
        /// their names.
        /// </summary>
        [CanBeNull]
        public static Image DynamicImageViewer
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DynamicImageViewer.png" ); }
        }

        [CanBeNull]
        public static Image DynamicLabel
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.DynamicLabel.png" ); }
        }

        [CanBeNull]
        public static Image Edit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Edit.png" ); }
        }

        /// <summary>
        /// This starts the Entities group, down to EntitiesRollback, and is followed by the
        /// singular Entity group. Plural and singular names such as EntitiesDelete and EntityDelete
        /// are distinct keys.
        /// </summary>
        [CanBeNull]
        public static Image Entities
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Entities.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesDelete
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesDelete.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesDerived
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesDerived.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesEdit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesEdit.png" ); }
        }

        /// <summary>
        /// EntitiesListAggregate, EntitiesListComparison and EntitiesListCreate are three keys that
        /// differ only after the shared prefix; each needs its own embedded file.
        /// </summary>
        [CanBeNull]
        public static Image EntitiesListAggregate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesListAggregate.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesListComparison
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesListComparison.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesListCreate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesListCreate.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesRetrieveList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesRetrieveList.png" ); }
        }

        [CanBeNull]
        public static Image EntitiesRollback
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntitiesRollback.png" ); }
        }

        /// <summary>
        /// This starts the Entity group, down to EntityTransparent. EntityRemote and
        /// EntityRemoteAdd within it are separate entries, with no relation to RemoteAssociation
        /// further down.
        /// </summary>
        [CanBeNull]
        public static Image Entity
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Entity.png" ); }
        }

        [CanBeNull]
        public static Image EntityCast
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityCast.png" ); }
        }

        [CanBeNull]
        public static Image EntityCommit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityCommit.png" ); }
        }

        [CanBeNull]
        public static Image EntityCreateChange
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityCreateChange.png" ); }
        }

        /// <summary>
        /// EntityDebuggerObject and EntityDerivedDebugger place the same words in different orders;
        /// as whole-string keys they are unrelated.
        /// </summary>
        [CanBeNull]
        public static Image EntityDebuggerObject
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityDebuggerObject.png" ); }
        }

        [CanBeNull]
        public static Image EntityDelete
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityDelete.png" ); }
        }

        [CanBeNull]
        public static Image EntityDerivedDebugger
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityDerivedDebugger.png" ); }
        }

        [CanBeNull]
        public static Image EntityEdit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityEdit.png" ); }
        }

        [CanBeNull]
        public static Image EntityNonPersistable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityNonPersistable.png" ); }
        }

        [CanBeNull]
        public static Image EntityRemote
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityRemote.png" ); }
        }

        [CanBeNull]
        public static Image EntityRemoteAdd
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityRemoteAdd.png" ); }
        }

        [CanBeNull]
        public static Image EntityRetrieveObject
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityRetrieveObject.png" ); }
        }

        [CanBeNull]
        public static Image EntityRollback
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityRollback.png" ); }
        }

        /// <summary>
        /// EntityTransparent is a separate file; this class applies no transparency to the plain
        /// Entity image.
        /// </summary>
        [CanBeNull]
        public static Image EntityTransparent
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EntityTransparent.png" ); }
        }

        /// <summary>
        /// Enumeration and Environment are ordinary lookups; neither depends on any other property
        /// having been read first.
        /// </summary>
        [CanBeNull]
        public static Image Enumeration
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Enumeration.png" ); }
        }

        [CanBeNull]
        public static Image Environment
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Environment.png" ); }
        }

        /// <summary>
        /// Error, ErrorContinue, ErrorDeployment, ErrorImage and ErrorList are five independent
        /// entries.
        /// </summary>
        [CanBeNull]
        public static Image Error
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Error.png" ); }
        }

        [CanBeNull]
        public static Image ErrorContinue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ErrorContinue.png" ); }
        }

        [CanBeNull]
        public static Image ErrorDeployment
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ErrorDeployment.png" ); }
        }

        [CanBeNull]
        public static Image ErrorImage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ErrorImage.png" ); }
        }

        [CanBeNull]
        public static Image ErrorList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ErrorList.png" ); }
        }

        /// <summary>
        /// This starts the Event group, down to EventStart, alongside EventsActive and EventsNone.
        /// Event and Events prefixes are different keys throughout.
        /// </summary>
        [CanBeNull]
        public static Image EventBreak
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventBreak.png" ); }
        }

        [CanBeNull]
        public static Image EventContinue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventContinue.png" ); }
        }

        [CanBeNull]
        public static Image EventEnd
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventEnd.png" ); }
        }

        [CanBeNull]
        public static Image EventError
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventError.png" ); }
        }

        [CanBeNull]
        public static Image EventsActive
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventsActive.png" ); }
        }

        /// <summary>
        /// EventScheduled sits between EventsActive and EventsNone because of plain ordinal name
        /// order; the position of a getter in this class has no effect on lookup.
        /// </summary>
        [CanBeNull]
        public static Image EventScheduled
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventScheduled.png" ); }
        }

        [CanBeNull]
        public static Image EventsNone
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventsNone.png" ); }
        }

        [CanBeNull]
        public static Image EventStart
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.EventStart.png" ); }
        }

        /// <summary>
        /// ExitFullScreen is an ordinary cached lookup with no counterpart getter in this class.
        /// </summary>
        [CanBeNull]
        public static Image ExitFullScreen
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExitFullScreen.png" ); }
        }

        [CanBeNull]
        public static Image Expand
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Expand.png" ); }
        }

        [CanBeNull]
        public static Image ExpandAll
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExpandAll.png" ); }
        }

        [CanBeNull]
        public static Image Expanded
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Expanded.png" ); }
        }

        /// <summary>
        /// ExpandedDropDown and ExpandedSplitButton are distinct from Expanded and from DropDown;
        /// each is its own key.
        /// </summary>
        [CanBeNull]
        public static Image ExpandedDropDown
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExpandedDropDown.png" ); }
        }

        [CanBeNull]
        public static Image ExpandedSplitButton
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExpandedSplitButton.png" ); }
        }

        [CanBeNull]
        public static Image ExpandTab
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExpandTab.png" ); }
        }

        /// <summary>
        /// Export and ExportMapping, and Import and ImportMapping further down, are four separate
        /// entries; MFExportMapping and MFImportMapping are two more.
        /// </summary>
        [CanBeNull]
        public static Image Export
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Export.png" ); }
        }

        [CanBeNull]
        public static Image ExportMapping
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExportMapping.png" ); }
        }

        [CanBeNull]
        public static Image ExternalLink
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ExternalLink.png" ); }
        }

        /// <summary>
        /// Eye is a three-letter file name; short names are handled no differently from long ones
        /// by the lookup.
        /// </summary>
        [CanBeNull]
        public static Image Eye
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Eye.png" ); }
        }

        [CanBeNull]
        public static Image Feedback
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Feedback.png" ); }
        }

        /// <summary>
        /// FileManager and FileUpload share a prefix only; each getter decodes its own file.
        /// </summary>
        [CanBeNull]
        public static Image FileManager
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FileManager.png" ); }
        }

        [CanBeNull]
        public static Image FileUpload
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FileUpload.png" ); }
        }

        [CanBeNull]
        public static Image Filter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Filter.png" ); }
        }

        /// <summary>
        /// Find and FindTab are separate keys, and Search and SearchDisabled further down are
        /// unrelated to both.
        /// </summary>
        [CanBeNull]
        public static Image Find
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Find.png" ); }
        }

        [CanBeNull]
        public static Image FindTab
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FindTab.png" ); }
        }

        [CanBeNull]
        public static Image Finish
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Finish.png" ); }
        }

        /// <summary>
        /// Folder and FolderExplore are independent; AppSelectorFolder above is a third, unrelated
        /// entry.
        /// </summary>
        [CanBeNull]
        public static Image Folder
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Folder.png" ); }
        }

        [CanBeNull]
        public static Image FolderExplore
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FolderExplore.png" ); }
        }

        [CanBeNull]
        public static Image Footer
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Footer.png" ); }
        }

        /// <summary>
        /// This starts the Form group: Form, FormGenerate, FormMobile and FormsDropdown.
        /// FormsDropdown again uses a lower-case d in Dropdown, which must match the embedded file
        /// exactly.
        /// </summary>
        [CanBeNull]
        public static Image Form
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Form.png" ); }
        }

        [CanBeNull]
        public static Image FormGenerate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FormGenerate.png" ); }
        }

        [CanBeNull]
        public static Image FormMobile
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FormMobile.png" ); }
        }

        [CanBeNull]
        public static Image FormsDropdown
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.FormsDropdown.png" ); }
        }

        /// <summary>
        /// Function is looked up like any other key; the shared cache is the only state it touches.
        /// </summary>
        [CanBeNull]
        public static Image Function
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Function.png" ); }
        }

        [CanBeNull]
        public static Image GenerateReportButton
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GenerateReportButton.png" ); }
        }

        [CanBeNull]
        public static Image GenerateToken
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GenerateToken.png" ); }
        }

        /// <summary>
        /// GenericAnnouncement, GenericObject and GenericObjectList are independent entries; the
        /// list variant is a separate file, not a composite.
        /// </summary>
        [CanBeNull]
        public static Image GenericAnnouncement
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GenericAnnouncement.png" ); }
        }

        [CanBeNull]
        public static Image GenericObject
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GenericObject.png" ); }
        }

        [CanBeNull]
        public static Image GenericObjectList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GenericObjectList.png" ); }
        }

        /// <summary>
        /// GreenLight and RedLight capitalise Light, while Yellowlight further down does not. The
        /// lookups are exact, so each literal must keep the casing of its embedded file.
        /// </summary>
        [CanBeNull]
        public static Image GreenLight
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GreenLight.png" ); }
        }

        [CanBeNull]
        public static Image GroupBox
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.GroupBox.png" ); }
        }

        [CanBeNull]
        public static Image Hammer
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Hammer.png" ); }
        }

        /// <summary>
        /// Header and Footer are separate keys, as are LayoutAddHeader, LayoutRemoveHeader and
        /// their footer counterparts further down.
        /// </summary>
        [CanBeNull]
        public static Image Header
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Header.png" ); }
        }

        [CanBeNull]
        public static Image Help
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Help.png" ); }
        }

        /// <summary>
        /// History is fetched and cached like the rest; a missing file here makes only this getter
        /// return null.
        /// </summary>
        [CanBeNull]
        public static Image History
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.History.png" ); }
        }

        /// <summary>
        /// HybridMobile, HybridMobileWhite, HybridPhone and HybridTablet are four files. The White
        /// variant follows the same separate-resource rule as DesktopWhite and PhoneWhite.
        /// </summary>
        [CanBeNull]
        public static Image HybridMobile
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.HybridMobile.png" ); }
        }

        [CanBeNull]
        public static Image HybridMobileWhite
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.HybridMobileWhite.png" ); }
        }

        [CanBeNull]
        public static Image HybridPhone
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.HybridPhone.png" ); }
        }

        [CanBeNull]
        public static Image HybridTablet
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.HybridTablet.png" ); }
        }

        /// <summary>
        /// This property is named Image and has the type Image. The other getters still compile
        /// against Eto.Drawing.Image, because C# type-name lookup considers nested types, not
        /// properties. Reading EtoIcons.Image returns the cached icon, not a type.
        /// </summary>
        [CanBeNull]
        public static Image Image
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Image.png" ); }
        }

        [CanBeNull]
        public static Image ImageAdd
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ImageAdd.png" ); }
        }

        /// <summary>
        /// ImageCollection and Images are distinct keys; the plural in the file name has no effect
        /// on how the image is loaded.
        /// </summary>
        [CanBeNull]
        public static Image ImageCollection
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ImageCollection.png" ); }
        }

        [CanBeNull]
        public static Image ImageDelete
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ImageDelete.png" ); }
        }

        [CanBeNull]
        public static Image Images
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Images.png" ); }
        }

        /// <summary>
        /// ImageAdd, ImageDelete and ImageUploader are independent entries even though they share
        /// the Image prefix with the property above.
        /// </summary>
        [CanBeNull]
        public static Image ImageUploader
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ImageUploader.png" ); }
        }

        [CanBeNull]
        public static Image Import
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Import.png" ); }
        }

        [CanBeNull]
        public static Image ImportMapping
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ImportMapping.png" ); }
        }

        /// <summary>
        /// Information and InformationGray are separate files; NotificationInfo further down is a
        /// third, unrelated entry.
        /// </summary>
        [CanBeNull]
        public static Image Information
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Information.png" ); }
        }

        [CanBeNull]
        public static Image InformationGray
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.InformationGray.png" ); }
        }

        [CanBeNull]
        public static Image InputObject
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.InputObject.png" ); }
        }

        /// <summary>
        /// InputReferenceSetSelector and the later ReferenceSetSelector are different keys; reading
        /// one never fills the other's entry.
        /// </summary>
        [CanBeNull]
        public static Image InputReferenceSetSelector
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.InputReferenceSetSelector.png" ); }
        }

        /// <summary>
        /// Java, Javascript and Json are three keys; Javascript uses a lower-case s, which the
        /// case-sensitive lookup requires to match the file exactly.
        /// </summary>
        [CanBeNull]
        public static Image Java
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Java.png" ); }
        }

        [CanBeNull]
        public static Image Javascript
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Javascript.png" ); }
        }

        [CanBeNull]
        public static Image Json
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Json.png" ); }
        }

        [CanBeNull]
        public static Image Jump
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Jump.png" ); }
        }

        /// <summary>
        /// KafkaService is an ordinary cached lookup; like every getter it may return null.
        /// </summary>
        [CanBeNull]
        public static Image KafkaService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.KafkaService.png" ); }
        }

        /// <summary>
        /// Key and KeySolid are independent entries, in the same way as Parameter and
        /// ParameterSolid further down.
        /// </summary>
        [CanBeNull]
        public static Image Key
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Key.png" ); }
        }

        [CanBeNull]
        public static Image KeySolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.KeySolid.png" ); }
        }

        /// <summary>
        /// Label, DynamicLabel and BoxLabel are unrelated entries that share one word.
        /// </summary>
        [CanBeNull]
        public static Image Label
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Label.png" ); }
        }

        /// <summary>
        /// This starts the Layout group. Add and Remove variants for Footer, Header, LeftSidebar
        /// and RightSidebar are eight separate files, plus LayoutGrid, LayoutGridTopLeftCorner and
        /// LayoutSwitchMode.
        /// </summary>
        [CanBeNull]
        public static Image LayoutAddFooter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutAddFooter.png" ); }
        }

        [CanBeNull]
        public static Image LayoutAddHeader
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutAddHeader.png" ); }
        }

        [CanBeNull]
        public static Image LayoutAddLeftSidebar
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutAddLeftSidebar.png" ); }
        }

        [CanBeNull]
        public static Image LayoutAddRightSidebar
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutAddRightSidebar.png" ); }
        }

        [CanBeNull]
        public static Image LayoutGrid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutGrid.png" ); }
        }

        /// <summary>
        /// LayoutGridTopLeftCorner and LayoutGrid are separate files; no cropping or slicing of
        /// LayoutGrid takes place here.
        /// </summary>
        [CanBeNull]
        public static Image LayoutGridTopLeftCorner
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutGridTopLeftCorner.png" ); }
        }

        [CanBeNull]
        public static Image LayoutRemoveFooter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutRemoveFooter.png" ); }
        }

        [CanBeNull]
        public static Image LayoutRemoveHeader
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutRemoveHeader.png" ); }
        }

        [CanBeNull]
        public static Image LayoutRemoveLeftSidebar
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutRemoveLeftSidebar.png" ); }
        }

        [CanBeNull]
        public static Image LayoutRemoveRightSidebar
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutRemoveRightSidebar.png" ); }
        }

        [CanBeNull]
        public static Image LayoutSwitchMode
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LayoutSwitchMode.png" ); }
        }

        [CanBeNull]
        public static Image Left
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Left.png" ); }
        }

        /// <summary>
        /// LineBreak and PageBreak further down are distinct keys.
        /// </summary>
        [CanBeNull]
        public static Image LineBreak
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LineBreak.png" ); }
        }

        [CanBeNull]
        public static Image ListView
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ListView.png" ); }
        }

        /// <summary>
        /// Lock and Unlock further down are independent entries; toggling between them in a caller
        /// reuses each stored image after its first read.
        /// </summary>
        [CanBeNull]
        public static Image Lock
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Lock.png" ); }
        }

        [CanBeNull]
        public static Image LogAction
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LogAction.png" ); }
        }

        /// <summary>
        /// The literal keeps the upper-case ID at the end, and the lookup requires that exact
        /// casing.
        /// </summary>
        [CanBeNull]
        public static Image LoginID
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LoginID.png" ); }
        }

        /// <summary>
        /// LoopBlue and LoopGrey are separate files; LoopedActivity is a third key unrelated to
        /// both.
        /// </summary>
        [CanBeNull]
        public static Image LoopBlue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LoopBlue.png" ); }
        }

        [CanBeNull]
        public static Image LoopedActivity
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LoopedActivity.png" ); }
        }

        [CanBeNull]
        public static Image LoopGrey
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.LoopGrey.png" ); }
        }

        [CanBeNull]
        public static Image MarkAsResolved
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MarkAsResolved.png" ); }
        }

        /// <summary>
        /// Marketplace and MarketplaceIcon are distinct keys; either can be null independently.
        /// </summary>
        [CanBeNull]
        public static Image Marketplace
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Marketplace.png" ); }
        }

        [CanBeNull]
        public static Image MarketplaceIcon
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MarketplaceIcon.png" ); }
        }

        /// <summary>
        /// The ZenranixAssist group appears here, out of plain alphabetical order. Position in the
        /// class does not affect lookup; only the literal matters.
        /// </summary>
        [CanBeNull]
        public static Image ZenranixAssistAutofixable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistAutofixable.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistBadge
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistBadge.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistBlank
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistBlank.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistBowtie
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistBowtie.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistManualfixable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistManualfixable.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistPopover
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistPopover.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistRunSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistRunSolid.png" ); }
        }

        /// <summary>
        /// ZenranixAssistRunSolidDisable is a separate file from ZenranixAssistRunSolid; no
        /// disabled rendering is derived from the normal one here.
        /// </summary>
        [CanBeNull]
        public static Image ZenranixAssistRunSolidDisable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistRunSolidDisable.png" ); }
        }

        [CanBeNull]
        public static Image ZenranixAssistToRead
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZenranixAssistToRead.png" ); }
        }

        /// <summary>
        /// MenuBar and BottomMenuBar above are separate keys.
        /// </summary>
        [CanBeNull]
        public static Image MenuBar
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MenuBar.png" ); }
        }

        /// <summary>
        /// MergeWithAbove, MergeWithBelow, MergeWithLeft and MergeWithRight are four independent
        /// lookups; UnMerge further down is a fifth.
        /// </summary>
        [CanBeNull]
        public static Image MergeWithAbove
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MergeWithAbove.png" ); }
        }

        [CanBeNull]
        public static Image MergeWithBelow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MergeWithBelow.png" ); }
        }

        [CanBeNull]
        public static Image MergeWithLeft
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MergeWithLeft.png" ); }
        }

        [CanBeNull]
        public static Image MergeWithRight
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MergeWithRight.png" ); }
        }

        /// <summary>
        /// MessageDefinition and MessageDefinitionCollection are distinct entries; the collection
        /// variant is its own file.
        /// </summary>
        [CanBeNull]
        public static Image MessageDefinition
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MessageDefinition.png" ); }
        }

        [CanBeNull]
        public static Image MessageDefinitionCollection
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MessageDefinitionCollection.png" ); }
        }

        /// <summary>
        /// This starts the MF group, which runs to MFUnifyList. Every member uses the same private
        /// loader and is stored under its own full name in the shared dictionary.
        /// </summary>
        [CanBeNull]
        public static Image MFAggregateList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFAggregateList.png" ); }
        }

        [CanBeNull]
        public static Image MFCallRestService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFCallRestService.png" ); }
        }

        [CanBeNull]
        public static Image MFCallWebService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFCallWebService.png" ); }
        }

        [CanBeNull]
        public static Image MFChangeList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFChangeList.png" ); }
        }

        [CanBeNull]
        public static Image MFChangeVariable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFChangeVariable.png" ); }
        }

        [CanBeNull]
        public static Image MFClosePage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFClosePage.png" ); }
        }

        [CanBeNull]
        public static Image MFCreateList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFCreateList.png" ); }
        }

        [CanBeNull]
        public static Image MFCreateVariable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFCreateVariable.png" ); }
        }

        [CanBeNull]
        public static Image MFDownloadFile
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFDownloadFile.png" ); }
        }

        /// <summary>
        /// MFEntitiesCommit, MFEntitiesDelete, MFEntitiesEdit, MFEntitiesRetrieve and
        /// MFEntitiesRollback are five files, separate from the Entities group above despite the
        /// shared words.
        /// </summary>
        [CanBeNull]
        public static Image MFEntitiesCommit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntitiesCommit.png" ); }
        }

        [CanBeNull]
        public static Image MFEntitiesDelete
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntitiesDelete.png" ); }
        }

        [CanBeNull]
        public static Image MFEntitiesEdit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntitiesEdit.png" ); }
        }

        [CanBeNull]
        public static Image MFEntitiesRetrieve
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntitiesRetrieve.png" ); }
        }

        [CanBeNull]
        public static Image MFEntitiesRollback
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntitiesRollback.png" ); }
        }

        [CanBeNull]
        public static Image MFEntityCast
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntityCast.png" ); }
        }

        /// <summary>
        /// MFEntityCreate and MFEntityCreateChange differ only by a suffix; lookup compares whole
        /// strings, so neither matches the other.
        /// </summary>
        [CanBeNull]
        public static Image MFEntityCreate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntityCreate.png" ); }
        }

        [CanBeNull]
        public static Image MFEntityCreateChange
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFEntityCreateChange.png" ); }
        }

        [CanBeNull]
        public static Image MFExportMapping
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFExportMapping.png" ); }
        }

        [CanBeNull]
        public static Image MFGenerateDocument
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFGenerateDocument.png" ); }
        }

        [CanBeNull]
        public static Image MFImportMapping
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFImportMapping.png" ); }
        }

        [CanBeNull]
        public static Image MFJavaActionCall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFJavaActionCall.png" ); }
        }

        /// <summary>
        /// MFListDelete, MFListRetrieve and MFListRollback are separate from MFEntitiesDelete and
        /// the related entries above.
        /// </summary>
        [CanBeNull]
        public static Image MFListDelete
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFListDelete.png" ); }
        }

        [CanBeNull]
        public static Image MFListRetrieve
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFListRetrieve.png" ); }
        }

        [CanBeNull]
        public static Image MFListRollback
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFListRollback.png" ); }
        }

        [CanBeNull]
        public static Image MFLogMessage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFLogMessage.png" ); }
        }

        [CanBeNull]
        public static Image MFMicroflowCall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFMicroflowCall.png" ); }
        }

        [CanBeNull]
        public static Image MFPushToDevice
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFPushToDevice.png" ); }
        }

        /// <summary>
        /// MFShowErrorMessage, MFShowInfoMessage and MFShowWarningMessage are three independent
        /// keys, unrelated in the cache to Error, Information and Warning.
        /// </summary>
        [CanBeNull]
        public static Image MFShowErrorMessage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFShowErrorMessage.png" ); }
        }

        [CanBeNull]
        public static Image MFShowHomePage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFShowHomePage.png" ); }
        }

        [CanBeNull]
        public static Image MFShowInfoMessage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFShowInfoMessage.png" ); }
        }

        [CanBeNull]
        public static Image MFShowPage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFShowPage.png" ); }
        }

        [CanBeNull]
        public static Image MFShowValidationFeedback
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFShowValidationFeedback.png" ); }
        }

        [CanBeNull]
        public static Image MFShowWarningMessage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFShowWarningMessage.png" ); }
        }

        [CanBeNull]
        public static Image MFUnifyList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MFUnifyList.png" ); }
        }

        /// <summary>
        /// Microflow, MicroflowActionHasCommit, MicroflowSolid and MicroflowSolidSmall are four
        /// entries; the Small and Solid variants are distinct files.
        /// </summary>
        [CanBeNull]
        public static Image Microflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Microflow.png" ); }
        }

        [CanBeNull]
        public static Image MicroflowActionHasCommit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MicroflowActionHasCommit.png" ); }
        }

        [CanBeNull]
        public static Image MicroflowSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MicroflowSolid.png" ); }
        }

        [CanBeNull]
        public static Image MicroflowSolidSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MicroflowSolidSmall.png" ); }
        }

        /// <summary>
        /// Module, ModuleImported and ModuleSystem are independent lookups with the usual
        /// null-on-missing behaviour.
        /// </summary>
        [CanBeNull]
        public static Image Module
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Module.png" ); }
        }

        [CanBeNull]
        public static Image ModuleImported
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ModuleImported.png" ); }
        }

        [CanBeNull]
        public static Image ModuleSystem
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ModuleSystem.png" ); }
        }

        /// <summary>
        /// MoveDown, MoveLeft, MoveRight and MoveUp have no tie to Down, Left, Right and Up; each
        /// decodes its own file.
        /// </summary>
        [CanBeNull]
        public static Image MoveDown
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MoveDown.png" ); }
        }

        [CanBeNull]
        public static Image MoveLeft
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MoveLeft.png" ); }
        }

        [CanBeNull]
        public static Image MoveRight
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MoveRight.png" ); }
        }

        [CanBeNull]
        public static Image MoveUp
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.MoveUp.png" ); }
        }

        /// <summary>
        /// Multiple is an ordinary cached lookup; the word in the name has no effect on the loader.
        /// </summary>
        [CanBeNull]
        public static Image Multiple
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Multiple.png" ); }
        }

        /// <summary>
        /// Nanoflow and ButtonNanoflow above are separate keys.
        /// </summary>
        [CanBeNull]
        public static Image Nanoflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Nanoflow.png" ); }
        }

        /// <summary>
        /// This starts the Native group: NativeBuildingBlock, NativeLayout, NativePage,
        /// NativePageTemplate and NativeSnippet. Each is separate from its non-Native counterpart,
        /// such as BuildingBlock or Snippet.
        /// </summary>
        [CanBeNull]
        public static Image NativeBuildingBlock
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NativeBuildingBlock.png" ); }
        }

        [CanBeNull]
        public static Image NativeLayout
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NativeLayout.png" ); }
        }

        [CanBeNull]
        public static Image NativePage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NativePage.png" ); }
        }

        [CanBeNull]
        public static Image NativePageTemplate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NativePageTemplate.png" ); }
        }

        [CanBeNull]
        public static Image NativeSnippet
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NativeSnippet.png" ); }
        }

        /// <summary>
        /// NavigateBackward and NavigateForward are independent entries; NavigationList and
        /// NavigationTree below are two more.
        /// </summary>
        [CanBeNull]
        public static Image NavigateBackward
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NavigateBackward.png" ); }
        }

        [CanBeNull]
        public static Image NavigateForward
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NavigateForward.png" ); }
        }

        [CanBeNull]
        public static Image NavigationList
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NavigationList.png" ); }
        }

        [CanBeNull]
        public static Image NavigationTree
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NavigationTree.png" ); }
        }

        /// <summary>
        /// NFSyncData is a separate key from Sync and DatabaseSync.
        /// </summary>
        [CanBeNull]
        public static Image NFSyncData
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NFSyncData.png" ); }
        }

        /// <summary>
        /// NotEditable is fetched and cached like every other icon.
        /// </summary>
        [CanBeNull]
        public static Image NotEditable
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NotEditable.png" ); }
        }

        /// <summary>
        /// NotificationCloseButton, NotificationCloseButtonHover and
        /// NotificationCloseButtonMouseDown are three files, separate from the Close group above.
        /// </summary>
        [CanBeNull]
        public static Image NotificationCloseButton
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NotificationCloseButton.png" ); }
        }

        [CanBeNull]
        public static Image NotificationCloseButtonHover
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NotificationCloseButtonHover.png" ); }
        }

        [CanBeNull]
        public static Image NotificationCloseButtonMouseDown
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NotificationCloseButtonMouseDown.png" ); }
        }

        [CanBeNull]
        public static Image NotificationInfo
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.NotificationInfo.png" ); }
        }

        /// <summary>
        /// ODataService is one of three OData-related keys in this class, each stored on its own.
        /// </summary>
        [CanBeNull]
        public static Image ODataService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ODataService.png" ); }
        }

        /// <summary>
        /// One and Zero further down are single-word keys looked up by exact name like all the
        /// others.
        /// </summary>
        [CanBeNull]
        public static Image One
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.One.png" ); }
        }

        /// <summary>
        /// OpenBrowser and OpenDocument share a prefix only; ExternalLink above is unrelated.
        /// </summary>
        [CanBeNull]
        public static Image OpenBrowser
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.OpenBrowser.png" ); }
        }

        [CanBeNull]
        public static Image OpenDocument
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.OpenDocument.png" ); }
        }

        /// <summary>
        /// This starts the Page group, down to PageView. Page and PageAdd, and the other Page
        /// entries, are independent files.
        /// </summary>
        [CanBeNull]
        public static Image Page
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Page.png" ); }
        }

        [CanBeNull]
        public static Image PageAdd
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageAdd.png" ); }
        }

        [CanBeNull]
        public static Image PageBreak
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageBreak.png" ); }
        }

        [CanBeNull]
        public static Image PageCheckmark
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageCheckmark.png" ); }
        }

        [CanBeNull]
        public static Image PageDownload
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageDownload.png" ); }
        }

        /// <summary>
        /// PageExcel is an ordinary lookup; nothing about its contents is checked beyond what
        /// Bitmap.FromResource does.
        /// </summary>
        [CanBeNull]
        public static Image PageExcel
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageExcel.png" ); }
        }

        [CanBeNull]
        public static Image PageNumber
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageNumber.png" ); }
        }

        [CanBeNull]
        public static Image PageOpen
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageOpen.png" ); }
        }

        [CanBeNull]
        public static Image PageStyling
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageStyling.png" ); }
        }

        /// <summary>
        /// PageTemplate and NativePageTemplate are different keys, and Template further down is a
        /// third.
        /// </summary>
        [CanBeNull]
        public static Image PageTemplate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageTemplate.png" ); }
        }

        [CanBeNull]
        public static Image PageTitle
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageTitle.png" ); }
        }

        [CanBeNull]
        public static Image PageView
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PageView.png" ); }
        }

        /// <summary>
        /// PagingFirst, PagingLast, PagingNext and PagingPrevious are four independent entries.
        /// </summary>
        [CanBeNull]
        public static Image PagingFirst
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PagingFirst.png" ); }
        }

        [CanBeNull]
        public static Image PagingLast
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PagingLast.png" ); }
        }

        [CanBeNull]
        public static Image PagingNext
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PagingNext.png" ); }
        }

        [CanBeNull]
        public static Image PagingPrevious
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PagingPrevious.png" ); }
        }

        /// <summary>
        /// Parameter and ParameterSolid are separate files, as are ReportParameter,
        /// ReportDateParameter and TypeParameter further down.
        /// </summary>
        [CanBeNull]
        public static Image Parameter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Parameter.png" ); }
        }

        [CanBeNull]
        public static Image ParameterSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ParameterSolid.png" ); }
        }

        /// <summary>
        /// Password is a plain image lookup like the others; its literal is only a resource name.
        /// </summary>
        [CanBeNull]
        public static Image Password
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Password.png" ); }
        }

        [CanBeNull]
        public static Image Paste
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Paste.png" ); }
        }

        /// <summary>
        /// PerformanceBotPrepareFix and PerformanceBotSuppressedRecommendation are two long keys;
        /// the whole string must match the embedded name exactly.
        /// </summary>
        [CanBeNull]
        public static Image PerformanceBotPrepareFix
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PerformanceBotPrepareFix.png" ); }
        }

        [CanBeNull]
        public static Image PerformanceBotSuppressedRecommendation
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PerformanceBotSuppressedRecommendation.png" ); }
        }

        /// <summary>
        /// Phone, PhoneOffline, PhoneReady and PhoneWhite are four files; HybridPhone above is
        /// unrelated.
        /// </summary>
        [CanBeNull]
        public static Image Phone
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Phone.png" ); }
        }

        [CanBeNull]
        public static Image PhoneOffline
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PhoneOffline.png" ); }
        }

        [CanBeNull]
        public static Image PhoneReady
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PhoneReady.png" ); }
        }

        [CanBeNull]
        public static Image PhoneWhite
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PhoneWhite.png" ); }
        }

        /// <summary>
        /// PlaceholderWidget and ServiceIconPlaceholder further down are distinct keys.
        /// </summary>
        [CanBeNull]
        public static Image PlaceholderWidget
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PlaceholderWidget.png" ); }
        }

        [CanBeNull]
        public static Image Project
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Project.png" ); }
        }

        /// <summary>
        /// PublishedODataService, PublishedRestService and PublishedWebService are three separate
        /// entries.
        /// </summary>
        [CanBeNull]
        public static Image PublishedODataService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PublishedODataService.png" ); }
        }

        [CanBeNull]
        public static Image PublishedRestService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PublishedRestService.png" ); }
        }

        [CanBeNull]
        public static Image PublishedWebService
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.PublishedWebService.png" ); }
        }

        /// <summary>
        /// RadioButton is an ordinary cached lookup; it has no state variants here, unlike
        /// CheckBox.
        /// </summary>
        [CanBeNull]
        public static Image RadioButton
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RadioButton.png" ); }
        }

        [CanBeNull]
        public static Image RedLight
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RedLight.png" ); }
        }

        /// <summary>
        /// Redo and Undo further down are independent entries.
        /// </summary>
        [CanBeNull]
        public static Image Redo
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Redo.png" ); }
        }

        /// <summary>
        /// ReferenceSelector and ReferenceSetSelector differ only by the word Set; as whole-string
        /// keys they are unrelated.
        /// </summary>
        [CanBeNull]
        public static Image ReferenceSelector
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ReferenceSelector.png" ); }
        }

        [CanBeNull]
        public static Image ReferenceSetSelector
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ReferenceSetSelector.png" ); }
        }

        /// <summary>
        /// Refresh, Rerun and Sync are unrelated lookups with separate cache entries.
        /// </summary>
        [CanBeNull]
        public static Image Refresh
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Refresh.png" ); }
        }

        [CanBeNull]
        public static Image RegularExpression
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RegularExpression.png" ); }
        }

        /// <summary>
        /// RemoteAssociation and RemoteAssociationGroup are distinct files, and both are separate
        /// from Association above.
        /// </summary>
        [CanBeNull]
        public static Image RemoteAssociation
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RemoteAssociation.png" ); }
        }

        [CanBeNull]
        public static Image RemoteAssociationGroup
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RemoteAssociationGroup.png" ); }
        }

        /// <summary>
        /// Remove and Rename are ordinary cached lookups; neither touches any state beyond the
        /// shared dictionary.
        /// </summary>
        [CanBeNull]
        public static Image Remove
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Remove.png" ); }
        }

        [CanBeNull]
        public static Image Rename
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Rename.png" ); }
        }

        /// <summary>
        /// ReportChart, ReportDateParameter, ReportGrid and ReportParameter are four independent
        /// entries; GenerateReportButton above is a fifth.
        /// </summary>
        [CanBeNull]
        public static Image ReportChart
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ReportChart.png" ); }
        }

        [CanBeNull]
        public static Image ReportDateParameter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ReportDateParameter.png" ); }
        }

        [CanBeNull]
        public static Image ReportGrid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ReportGrid.png" ); }
        }

        [CanBeNull]
        public static Image ReportParameter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ReportParameter.png" ); }
        }

        [CanBeNull]
        public static Image Rerun
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Rerun.png" ); }
        }

        [CanBeNull]
        public static Image ResolveUsingHead
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ResolveUsingHead.png" ); }
        }

        [CanBeNull]
        public static Image RestResource
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RestResource.png" ); }
        }

        /// <summary>
        /// This starts the Rev group, down to RevUpdate. Each is its own file and key.
        /// </summary>
        [CanBeNull]
        public static Image RevBranch
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevBranch.png" ); }
        }

        [CanBeNull]
        public static Image RevChangesDisk
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevChangesDisk.png" ); }
        }

        [CanBeNull]
        public static Image RevChangesModel
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevChangesModel.png" ); }
        }

        [CanBeNull]
        public static Image RevChangesVersion
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevChangesVersion.png" ); }
        }

        [CanBeNull]
        public static Image RevCommit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevCommit.png" ); }
        }

        [CanBeNull]
        public static Image RevMerge
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevMerge.png" ); }
        }

        /// <summary>
        /// RevNormalSmall follows the Small naming used elsewhere; as with the others, no resizing
        /// happens here.
        /// </summary>
        [CanBeNull]
        public static Image RevNormalSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevNormalSmall.png" ); }
        }

        [CanBeNull]
        public static Image RevTrunk
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevTrunk.png" ); }
        }

        [CanBeNull]
        public static Image RevUpdate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RevUpdate.png" ); }
        }

        [CanBeNull]
        public static Image Right
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Right.png" ); }
        }

        /// <summary>
        /// Rocket and Rule are single-word keys handled like every other icon.
        /// </summary>
        [CanBeNull]
        public static Image Rocket
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Rocket.png" ); }
        }

        [CanBeNull]
        public static Image Rule
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Rule.png" ); }
        }

        /// <summary>
        /// Run, RunInSandbox, Running and RunSolid are four separate entries. StopAndRun and
        /// StopAndRunSolid further down are two more.
        /// </summary>
        [CanBeNull]
        public static Image Run
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Run.png" ); }
        }

        [CanBeNull]
        public static Image RunInSandbox
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RunInSandbox.png" ); }
        }

        [CanBeNull]
        public static Image Running
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Running.png" ); }
        }

        [CanBeNull]
        public static Image RunSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.RunSolid.png" ); }
        }

        /// <summary>
        /// Save and SaveAll are independent; ButtonSaveChanges above is a third, unrelated key.
        /// </summary>
        [CanBeNull]
        public static Image Save
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Save.png" ); }
        }

        [CanBeNull]
        public static Image SaveAll
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SaveAll.png" ); }
        }

        [CanBeNull]
        public static Image ScrollContainer
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ScrollContainer.png" ); }
        }

        /// <summary>
        /// Search and SearchDisabled are separate files; the disabled picture is not derived from
        /// the normal one.
        /// </summary>
        [CanBeNull]
        public static Image Search
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Search.png" ); }
        }

        [CanBeNull]
        public static Image SearchDisabled
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SearchDisabled.png" ); }
        }

        [CanBeNull]
        public static Image Server
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Server.png" ); }
        }

        /// <summary>
        /// ServiceIconZenranix precedes ServiceIconPlaceholder, again out of plain alphabetical
        /// order; order in the class never affects lookup.
        /// </summary>
        [CanBeNull]
        public static Image ServiceIconZenranix
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ServiceIconZenranix.png" ); }
        }

        [CanBeNull]
        public static Image ServiceIconPlaceholder
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ServiceIconPlaceholder.png" ); }
        }

        /// <summary>
        /// Settings and Share are ordinary lookups, each decoded at most once per successful first
        /// read.
        /// </summary>
        [CanBeNull]
        public static Image Settings
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Settings.png" ); }
        }

        [CanBeNull]
        public static Image Share
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Share.png" ); }
        }

        [CanBeNull]
        public static Image ShowFormAction
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ShowFormAction.png" ); }
        }

        [CanBeNull]
        public static Image ShowMessageAction
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ShowMessageAction.png" ); }
        }

        /// <summary>
        /// ShowMore and SidebarToggle are unrelated entries that are each loaded only when read.
        /// </summary>
        [CanBeNull]
        public static Image ShowMore
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ShowMore.png" ); }
        }

        [CanBeNull]
        public static Image SidebarToggle
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SidebarToggle.png" ); }
        }

        /// <summary>
        /// SignIn and SignOut are independent keys; reading one does not preload the other.
        /// </summary>
        [CanBeNull]
        public static Image SignIn
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SignIn.png" ); }
        }

        [CanBeNull]
        public static Image SignOut
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SignOut.png" ); }
        }

        /// <summary>
        /// SkipBreakpoint and SkipConditionalBreakpoint are separate files from Breakpoint and
        /// ConditionalBreakpoint above.
        /// </summary>
        [CanBeNull]
        public static Image SkipBreakpoint
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SkipBreakpoint.png" ); }
        }

        [CanBeNull]
        public static Image SkipConditionalBreakpoint
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SkipConditionalBreakpoint.png" ); }
        }

        /// <summary>
        /// Snippet and NativeSnippet are distinct keys.
        /// </summary>
        [CanBeNull]
        public static Image Snippet
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Snippet.png" ); }
        }

        /// <summary>
        /// Spinner is a .png key, while Throbber_Gif further down is the only .gif key in the
        /// class; both go through the same loader.
        /// </summary>
        [CanBeNull]
        public static Image Spinner
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Spinner.png" ); }
        }

        /// <summary>
        /// SprintrFeature and SprintrTask keep their spelling as written; the lookup requires the
        /// literal to match the embedded name exactly.
        /// </summary>
        [CanBeNull]
        public static Image SprintrFeature
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SprintrFeature.png" ); }
        }

        [CanBeNull]
        public static Image SprintrTask
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SprintrTask.png" ); }
        }

        [CanBeNull]
        public static Image Start
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Start.png" ); }
        }

        /// <summary>
        /// StepInto, StepOut, StepOutUp and StepOver are four independent entries; StepOutUp is not
        /// derived from StepOut.
        /// </summary>
        [CanBeNull]
        public static Image StepInto
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StepInto.png" ); }
        }

        [CanBeNull]
        public static Image StepOut
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StepOut.png" ); }
        }

        [CanBeNull]
        public static Image StepOutUp
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StepOutUp.png" ); }
        }

        [CanBeNull]
        public static Image StepOver
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StepOver.png" ); }
        }

        /// <summary>
        /// Stop, StopAndRun, StopAndRunSolid, StopRunning and StopSolid are five separate keys.
        /// </summary>
        [CanBeNull]
        public static Image Stop
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Stop.png" ); }
        }

        [CanBeNull]
        public static Image StopAndRun
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StopAndRun.png" ); }
        }

        [CanBeNull]
        public static Image StopAndRunSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StopAndRunSolid.png" ); }
        }

        [CanBeNull]
        public static Image StopRunning
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StopRunning.png" ); }
        }

        [CanBeNull]
        public static Image StopSolid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.StopSolid.png" ); }
        }

        /// <summary>
        /// Styling and PageStyling are different keys.
        /// </summary>
        [CanBeNull]
        public static Image Styling
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Styling.png" ); }
        }

        /// <summary>
        /// Switch, Sync and SystemMessage are ordinary cached lookups.
        /// </summary>
        [CanBeNull]
        public static Image Switch
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Switch.png" ); }
        }

        [CanBeNull]
        public static Image Sync
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Sync.png" ); }
        }

        [CanBeNull]
        public static Image SystemMessage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.SystemMessage.png" ); }
        }

        [CanBeNull]
        public static Image TabContainer
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TabContainer.png" ); }
        }

        /// <summary>
        /// Table and TemplateGrid are unrelated entries; ReportGrid and DataGrid above are also
        /// separate.
        /// </summary>
        [CanBeNull]
        public static Image Table
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Table.png" ); }
        }

        /// <summary>
        /// Tablet, TabletOffline and TabletWhite are three files; HybridTablet above is a fourth.
        /// </summary>
        [CanBeNull]
        public static Image Tablet
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Tablet.png" ); }
        }

        [CanBeNull]
        public static Image TabletOffline
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TabletOffline.png" ); }
        }

        [CanBeNull]
        public static Image TabletWhite
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TabletWhite.png" ); }
        }

        [CanBeNull]
        public static Image TaskQueue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TaskQueue.png" ); }
        }

        /// <summary>
        /// Template and TemplateGrid are distinct keys.
        /// </summary>
        [CanBeNull]
        public static Image Template
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Template.png" ); }
        }

        [CanBeNull]
        public static Image TemplateGrid
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TemplateGrid.png" ); }
        }

        /// <summary>
        /// Text, TextArea and TextBox are three independent entries.
        /// </summary>
        [CanBeNull]
        public static Image Text
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Text.png" ); }
        }

        [CanBeNull]
        public static Image TextArea
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TextArea.png" ); }
        }

        [CanBeNull]
        public static Image TextBox
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TextBox.png" ); }
        }

        /// <summary>
        /// ThreeDotsMenu is an ordinary lookup unrelated to DropdownMenu.
        /// </summary>
        [CanBeNull]
        public static Image ThreeDotsMenu
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ThreeDotsMenu.png" ); }
        }

        /// <summary>
        /// This is the only key ending in .gif; the property name carries the suffix _Gif while the
        /// resource name ends in Throbber.gif. The loader treats it like any other resource, and
        /// the cache does not care about the extension.
        /// </summary>
        [CanBeNull]
        public static Image Throbber_Gif
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Throbber.gif" ); }
        }

        [CanBeNull]
        public static Image TypeParameter
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.TypeParameter.png" ); }
        }

        /// <summary>
        /// UncheckAll and CheckAll above are separate keys.
        /// </summary>
        [CanBeNull]
        public static Image UncheckAll
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.UncheckAll.png" ); }
        }

        [CanBeNull]
        public static Image Undo
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Undo.png" ); }
        }

        [CanBeNull]
        public static Image Unlock
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Unlock.png" ); }
        }

        /// <summary>
        /// UnMerge capitalises the M, and the case-sensitive lookup needs the literal to match the
        /// embedded name exactly.
        /// </summary>
        [CanBeNull]
        public static Image UnMerge
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.UnMerge.png" ); }
        }

        [CanBeNull]
        public static Image Up
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Up.png" ); }
        }

        /// <summary>
        /// UpdateAvailableBlue and UpdateSecurity are independent entries.
        /// </summary>
        [CanBeNull]
        public static Image UpdateAvailableBlue
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.UpdateAvailableBlue.png" ); }
        }

        [CanBeNull]
        public static Image UpdateSecurity
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.UpdateSecurity.png" ); }
        }

        [CanBeNull]
        public static Image UsedSmall
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.UsedSmall.png" ); }
        }

        /// <summary>
        /// User and Users are two files; the plural is a different key.
        /// </summary>
        [CanBeNull]
        public static Image User
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.User.png" ); }
        }

        [CanBeNull]
        public static Image Users
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Users.png" ); }
        }

        /// <summary>
        /// ValidationFeedbackAction, ValidationMessageWidget and MFShowValidationFeedback are three
        /// separate keys.
        /// </summary>
        [CanBeNull]
        public static Image ValidationFeedbackAction
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ValidationFeedbackAction.png" ); }
        }

        [CanBeNull]
        public static Image ValidationMessageWidget
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ValidationMessageWidget.png" ); }
        }

        /// <summary>
        /// VariableChange and VariableCreate are distinct from MFChangeVariable and
        /// MFCreateVariable, which order the same words differently.
        /// </summary>
        [CanBeNull]
        public static Image VariableChange
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.VariableChange.png" ); }
        }

        [CanBeNull]
        public static Image VariableCreate
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.VariableCreate.png" ); }
        }

        [CanBeNull]
        public static Image VerticalFlow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.VerticalFlow.png" ); }
        }

        /// <summary>
        /// Warning and WarningSuppression are independent entries; either can be null while the
        /// other loads.
        /// </summary>
        [CanBeNull]
        public static Image Warning
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Warning.png" ); }
        }

        [CanBeNull]
        public static Image WarningSuppression
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WarningSuppression.png" ); }
        }

        /// <summary>
        /// Web, WebModeler, WebReady and WebServices are separate files; WebServiceOneWay and
        /// WebServiceTwoWay are two more.
        /// </summary>
        [CanBeNull]
        public static Image Web
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Web.png" ); }
        }

        [CanBeNull]
        public static Image WebModeler
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebModeler.png" ); }
        }

        [CanBeNull]
        public static Image WebReady
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebReady.png" ); }
        }

        [CanBeNull]
        public static Image WebServiceOneWay
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebServiceOneWay.png" ); }
        }

        [CanBeNull]
        public static Image WebServices
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebServices.png" ); }
        }

        [CanBeNull]
        public static Image WebServiceTwoWay
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebServiceTwoWay.png" ); }
        }

        /// <summary>
        /// WebX and WebXP differ by one letter and are unrelated keys, in the same way as Buzz and
        /// BuzzXP.
        /// </summary>
        [CanBeNull]
        public static Image WebX
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebX.png" ); }
        }

        [CanBeNull]
        public static Image WebXP
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WebXP.png" ); }
        }

        /// <summary>
        /// This starts the Workflow group, down to WorkflowUserTask; ButtonWorkflow above is
        /// separate.
        /// </summary>
        [CanBeNull]
        public static Image Workflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Workflow.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowCallMicroflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowCallMicroflow.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowCallWorkflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowCallWorkflow.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowDecision
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowDecision.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowEventEnd
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowEventEnd.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowJumpTo
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowJumpTo.png" ); }
        }

        /// <summary>
        /// The WorkflowMicroflow keys are long and differ only near the end; a truncated literal
        /// would yield null rather than a near match.
        /// </summary>
        [CanBeNull]
        public static Image WorkflowMicroflowCallWorkflow
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCallWorkflow.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowMicroflowCompleteTask
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCompleteTask.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowMicroflowOpenUserTaskPage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowMicroflowOpenUserTaskPage.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowMicroflowOpenWorkflowPage
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowMicroflowOpenWorkflowPage.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowParallelSplit
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowParallelSplit.png" ); }
        }

        [CanBeNull]
        public static Image WorkflowUserTask
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.WorkflowUserTask.png" ); }
        }

        [CanBeNull]
        public static Image Wrench
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Wrench.png" ); }
        }

        /// <summary>
        /// XML is written in capitals; the exact-match lookup means the embedded file must use the
        /// same casing.
        /// </summary>
        [CanBeNull]
        public static Image XML
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.XML.png" ); }
        }

        /// <summary>
        /// Yellowlight uses a lower-case l, unlike GreenLight and RedLight; the literal must match
        /// the file exactly.
        /// </summary>
        [CanBeNull]
        public static Image Yellowlight
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Yellowlight.png" ); }
        }

        /// <summary>
        /// Zero and One above are plain cached lookups, like any other key.
        /// </summary>
        [CanBeNull]
        public static Image Zero
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.Zero.png" ); }
        }

        /// <summary>
        /// ZoomIn and ZoomOut are independent entries, each decoded on its first read.
        /// </summary>
        [CanBeNull]
        public static Image ZoomIn
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZoomIn.png" ); }
        }

        /// <summary>
        /// ZoomOut is the last getter; like all the others it goes through GetImage and may return
        /// null when its resource is missing.
        /// </summary>
        [CanBeNull]
        public static Image ZoomOut
        {
            get { return GetImage( "Zenranix.Modeler.Theming.Icons.ZoomOut.png" ); }
        }
    }
}
