/*
 * Exposes a set of icon images as static System.Drawing images, with six read-only properties per
 * icon: a raw one and five sized ones. Each getter only returns the Value of the lazy_ field with
 * the same suffix. For most icons a WithSize method turns an IconSize into one of the five sized
 * properties (Half, Normal, NormalUnscaled, OneAndAHalf or Double) and throws
 * NotSupportedException for any other value. The raw variant is never chosen by an IconSize and
 * can only be reached through its own property. Nothing here keeps state beyond those lazy_
 * fields, and no call depends on another having run first.
 */
using System;
using SD = System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// No IconSize case maps to the raw variant, so RerunWithSize can never return Rerun_Raw;
        /// code that wants it must read this property directly.
        /// </summary>
        public static SD.Image Rerun_Raw { get { return lazy_Rerun_Raw.Value; } }
        /// <summary>
        /// The getter only reads lazy_Rerun.Value, so any cost of building the image, and any
        /// exception while doing so, comes from that Value read and not from this property.
        /// </summary>
        public static SD.Image Rerun { get { return lazy_Rerun.Value; } }
        /// <summary>
        /// IconSize.NormalUnscaled selects this Unscaled variant, while plain IconSize.Normal
        /// selects Rerun; swapping those two cases below would change which image normal-size
        /// callers get.
        /// </summary>
        public static SD.Image Rerun_Unscaled { get { return lazy_Rerun_Unscaled.Value; } }
        public static SD.Image Rerun_Half { get { return lazy_Rerun_Half.Value; } }
        public static SD.Image Rerun_OneAndAHalf { get { return lazy_Rerun_OneAndAHalf.Value; } }
        public static SD.Image Rerun_Double { get { return lazy_Rerun_Double.Value; } }
        /// <summary>
        /// Picks one of the five sized Rerun properties by value and returns its result unchanged,
        /// with no resizing or wrapping. Trace: RerunWithSize(IconSize.OneAndAHalf) matches the
        /// OneAndAHalf case and returns Rerun_OneAndAHalf, which is lazy_Rerun_OneAndAHalf.Value.
        /// </summary>
        public static SD.Image RerunWithSize(IconSize iconSize)
        {
            // iconSize is an enum value, so there is no null case; a zero-initialised IconSize is
            // handled like any other value, either by the case it equals or by the throw below.
            switch (iconSize)
            {
                case IconSize.Half:
                    return Rerun_Half;
                case IconSize.Normal:
                    return Rerun;
                case IconSize.NormalUnscaled:
                    return Rerun_Unscaled;
                case IconSize.OneAndAHalf:
                    return Rerun_OneAndAHalf;
                case IconSize.Double:
                    return Rerun_Double;
                // Values outside the five cases end here, for example an integer cast to IconSize.
                // (IconSize)99 has no member name, so String.Format writes its number and the
                // message reads "RerunWithSize does not support size 99". No Rerun field is read
                // before the throw.
                default:
                    throw new NotSupportedException(String.Format("RerunWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Every icon repeats this six-property pattern: Name_Raw, Name, Name_Unscaled, Name_Half,
        /// Name_OneAndAHalf and Name_Double, each reading the lazy_ field of the same name. Adding
        /// an icon means adding all six properties and the lazy_ fields they read.
        /// </summary>
        public static SD.Image ResolveUsingHead_Raw { get { return lazy_ResolveUsingHead_Raw.Value; } }
        public static SD.Image ResolveUsingHead { get { return lazy_ResolveUsingHead.Value; } }
        public static SD.Image ResolveUsingHead_Unscaled { get { return lazy_ResolveUsingHead_Unscaled.Value; } }
        public static SD.Image ResolveUsingHead_Half { get { return lazy_ResolveUsingHead_Half.Value; } }
        public static SD.Image ResolveUsingHead_OneAndAHalf { get { return lazy_ResolveUsingHead_OneAndAHalf.Value; } }
        public static SD.Image ResolveUsingHead_Double { get { return lazy_ResolveUsingHead_Double.Value; } }
        /// <summary>
        /// Same dispatch as RerunWithSize, over the ResolveUsingHead properties only. Case order
        /// does not matter, because each label is a distinct constant and so exactly one case, or
        /// the default, can match a given value.
        /// </summary>
        public static SD.Image ResolveUsingHeadWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ResolveUsingHead_Half;
                case IconSize.Normal:
                    return ResolveUsingHead;
                case IconSize.NormalUnscaled:
                    return ResolveUsingHead_Unscaled;
                case IconSize.OneAndAHalf:
                    return ResolveUsingHead_OneAndAHalf;
                case IconSize.Double:
                    return ResolveUsingHead_Double;
                default:
                    // Throwing rather than falling back to the Normal image means an unsupported
                    // size shows up as an error at the call site, not as a substituted picture.
                    throw new NotSupportedException(String.Format("ResolveUsingHeadWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// None of these properties has a setter, so the RestResource images can only change
        /// through the lazy_RestResource_ fields they read.
        /// </summary>
        public static SD.Image RestResource_Raw { get { return lazy_RestResource_Raw.Value; } }
        public static SD.Image RestResource { get { return lazy_RestResource.Value; } }
        public static SD.Image RestResource_Unscaled { get { return lazy_RestResource_Unscaled.Value; } }
        public static SD.Image RestResource_Half { get { return lazy_RestResource_Half.Value; } }
        public static SD.Image RestResource_OneAndAHalf { get { return lazy_RestResource_OneAndAHalf.Value; } }
        public static SD.Image RestResource_Double { get { return lazy_RestResource_Double.Value; } }
        /// <summary>
        /// Adds no null check of its own: if the chosen property's Value is null, the caller
        /// receives null.
        /// </summary>
        public static SD.Image RestResourceWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RestResource_Half;
                case IconSize.Normal:
                    return RestResource;
                case IconSize.NormalUnscaled:
                    return RestResource_Unscaled;
                case IconSize.OneAndAHalf:
                    return RestResource_OneAndAHalf;
                case IconSize.Double:
                    return RestResource_Double;
                default:
                    throw new NotSupportedException(String.Format("RestResourceWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Like every _Raw property, RevBranch_Raw sits outside the IconSize mapping and is only
        /// returned by this getter.
        /// </summary>
        public static SD.Image RevBranch_Raw { get { return lazy_RevBranch_Raw.Value; } }
        public static SD.Image RevBranch { get { return lazy_RevBranch.Value; } }
        public static SD.Image RevBranch_Unscaled { get { return lazy_RevBranch_Unscaled.Value; } }
        public static SD.Image RevBranch_Half { get { return lazy_RevBranch_Half.Value; } }
        public static SD.Image RevBranch_OneAndAHalf { get { return lazy_RevBranch_OneAndAHalf.Value; } }
        public static SD.Image RevBranch_Double { get { return lazy_RevBranch_Double.Value; } }
        /// <summary>
        /// A switch on an enum jumps by value, so listing Half first gives it no priority.
        /// RevBranchWithSize(IconSize.Double) goes straight to its Double case and returns
        /// RevBranch_Double.
        /// </summary>
        public static SD.Image RevBranchWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevBranch_Half;
                case IconSize.Normal:
                    return RevBranch;
                case IconSize.NormalUnscaled:
                    return RevBranch_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevBranch_OneAndAHalf;
                case IconSize.Double:
                    return RevBranch_Double;
                default:
                    // The method name is a literal inside the format string, so renaming this
                    // method leaves the old name in the message unless the string is edited as
                    // well.
                    throw new NotSupportedException(String.Format("RevBranchWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// RevChangesDisk, RevChangesModel and RevChangesVersion are three separate icons. Each
        /// reads only its own lazy_ fields, so changing one leaves the other two untouched.
        /// </summary>
        public static SD.Image RevChangesDisk_Raw { get { return lazy_RevChangesDisk_Raw.Value; } }
        public static SD.Image RevChangesDisk { get { return lazy_RevChangesDisk.Value; } }
        public static SD.Image RevChangesDisk_Unscaled { get { return lazy_RevChangesDisk_Unscaled.Value; } }
        public static SD.Image RevChangesDisk_Half { get { return lazy_RevChangesDisk_Half.Value; } }
        public static SD.Image RevChangesDisk_OneAndAHalf { get { return lazy_RevChangesDisk_OneAndAHalf.Value; } }
        public static SD.Image RevChangesDisk_Double { get { return lazy_RevChangesDisk_Double.Value; } }
        /// <summary>
        /// Each case ends in a return, and C# forbids falling from one case into the next, so a
        /// matched size can never pick up a neighbouring variant.
        /// </summary>
        public static SD.Image RevChangesDiskWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevChangesDisk_Half;
                case IconSize.Normal:
                    return RevChangesDisk;
                case IconSize.NormalUnscaled:
                    return RevChangesDisk_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevChangesDisk_OneAndAHalf;
                case IconSize.Double:
                    return RevChangesDisk_Double;
                default:
                    throw new NotSupportedException(String.Format("RevChangesDiskWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Six getters read six separate lazy_RevChangesModel fields, so reading
        /// RevChangesModel_Double does not touch the Half or Normal field in this code.
        /// </summary>
        public static SD.Image RevChangesModel_Raw { get { return lazy_RevChangesModel_Raw.Value; } }
        public static SD.Image RevChangesModel { get { return lazy_RevChangesModel.Value; } }
        public static SD.Image RevChangesModel_Unscaled { get { return lazy_RevChangesModel_Unscaled.Value; } }
        public static SD.Image RevChangesModel_Half { get { return lazy_RevChangesModel_Half.Value; } }
        public static SD.Image RevChangesModel_OneAndAHalf { get { return lazy_RevChangesModel_OneAndAHalf.Value; } }
        public static SD.Image RevChangesModel_Double { get { return lazy_RevChangesModel_Double.Value; } }
        /// <summary>
        /// Maps IconSize.Normal to RevChangesModel and IconSize.NormalUnscaled to
        /// RevChangesModel_Unscaled; each of the other three sizes maps to the property with the
        /// matching suffix.
        /// </summary>
        public static SD.Image RevChangesModelWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevChangesModel_Half;
                case IconSize.Normal:
                    return RevChangesModel;
                case IconSize.NormalUnscaled:
                    return RevChangesModel_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevChangesModel_OneAndAHalf;
                case IconSize.Double:
                    return RevChangesModel_Double;
                default:
                    // The {0} placeholder is filled by the enum value's ToString, so a named
                    // member appears by its name and an unnamed value by its number.
                    throw new NotSupportedException(String.Format("RevChangesModelWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// A read of RevChangesVersion_Raw goes straight to lazy_RevChangesVersion_Raw.Value; no
        /// size logic runs on this path.
        /// </summary>
        public static SD.Image RevChangesVersion_Raw { get { return lazy_RevChangesVersion_Raw.Value; } }
        public static SD.Image RevChangesVersion { get { return lazy_RevChangesVersion.Value; } }
        public static SD.Image RevChangesVersion_Unscaled { get { return lazy_RevChangesVersion_Unscaled.Value; } }
        public static SD.Image RevChangesVersion_Half { get { return lazy_RevChangesVersion_Half.Value; } }
        public static SD.Image RevChangesVersion_OneAndAHalf { get { return lazy_RevChangesVersion_OneAndAHalf.Value; } }
        public static SD.Image RevChangesVersion_Double { get { return lazy_RevChangesVersion_Double.Value; } }
        /// <summary>
        /// Returns exactly what one call to the matching RevChangesVersion property returns, which
        /// lets the size come from a run-time value instead of a property name written in code.
        /// </summary>
        public static SD.Image RevChangesVersionWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevChangesVersion_Half;
                case IconSize.Normal:
                    return RevChangesVersion;
                case IconSize.NormalUnscaled:
                    return RevChangesVersion_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevChangesVersion_OneAndAHalf;
                case IconSize.Double:
                    return RevChangesVersion_Double;
                default:
                    throw new NotSupportedException(String.Format("RevChangesVersionWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The getter bodies are single return statements with no locking or caching of their own;
        /// whether repeated reads share one image is up to the lazy_RevCommit_ fields.
        /// </summary>
        public static SD.Image RevCommit_Raw { get { return lazy_RevCommit_Raw.Value; } }
        public static SD.Image RevCommit { get { return lazy_RevCommit.Value; } }
        public static SD.Image RevCommit_Unscaled { get { return lazy_RevCommit_Unscaled.Value; } }
        public static SD.Image RevCommit_Half { get { return lazy_RevCommit_Half.Value; } }
        public static SD.Image RevCommit_OneAndAHalf { get { return lazy_RevCommit_OneAndAHalf.Value; } }
        public static SD.Image RevCommit_Double { get { return lazy_RevCommit_Double.Value; } }
        /// <summary>
        /// Trace for IconSize.Half: the first case matches and the method returns RevCommit_Half,
        /// which reads lazy_RevCommit_Half.Value.
        /// </summary>
        public static SD.Image RevCommitWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevCommit_Half;
                case IconSize.Normal:
                    return RevCommit;
                case IconSize.NormalUnscaled:
                    return RevCommit_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevCommit_OneAndAHalf;
                case IconSize.Double:
                    return RevCommit_Double;
                default:
                    throw new NotSupportedException(String.Format("RevCommitWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The unsuffixed RevMerge property is the Normal-size image, not a base the other sizes
        /// are built from here; each size reads its own field.
        /// </summary>
        public static SD.Image RevMerge_Raw { get { return lazy_RevMerge_Raw.Value; } }
        public static SD.Image RevMerge { get { return lazy_RevMerge.Value; } }
        public static SD.Image RevMerge_Unscaled { get { return lazy_RevMerge_Unscaled.Value; } }
        public static SD.Image RevMerge_Half { get { return lazy_RevMerge_Half.Value; } }
        public static SD.Image RevMerge_OneAndAHalf { get { return lazy_RevMerge_OneAndAHalf.Value; } }
        public static SD.Image RevMerge_Double { get { return lazy_RevMerge_Double.Value; } }
        /// <summary>
        /// Covers Half, Normal, NormalUnscaled, OneAndAHalf and Double. A new IconSize member needs
        /// its own case in this and every other WithSize method; otherwise it reaches the throw.
        /// </summary>
        public static SD.Image RevMergeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevMerge_Half;
                case IconSize.Normal:
                    return RevMerge;
                case IconSize.NormalUnscaled:
                    return RevMerge_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevMerge_OneAndAHalf;
                case IconSize.Double:
                    return RevMerge_Double;
                default:
                    throw new NotSupportedException(String.Format("RevMergeWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// RevNormalSmall gets the same six variants as every other icon, including its own Half
        /// and Double.
        /// </summary>
        public static SD.Image RevNormalSmall_Raw { get { return lazy_RevNormalSmall_Raw.Value; } }
        public static SD.Image RevNormalSmall { get { return lazy_RevNormalSmall.Value; } }
        public static SD.Image RevNormalSmall_Unscaled { get { return lazy_RevNormalSmall_Unscaled.Value; } }
        public static SD.Image RevNormalSmall_Half { get { return lazy_RevNormalSmall_Half.Value; } }
        public static SD.Image RevNormalSmall_OneAndAHalf { get { return lazy_RevNormalSmall_OneAndAHalf.Value; } }
        public static SD.Image RevNormalSmall_Double { get { return lazy_RevNormalSmall_Double.Value; } }
        /// <summary>
        /// RevNormalSmallWithSize(IconSize.Normal) yields RevNormalSmall, the property whose name
        /// has no suffix.
        /// </summary>
        public static SD.Image RevNormalSmallWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevNormalSmall_Half;
                case IconSize.Normal:
                    return RevNormalSmall;
                case IconSize.NormalUnscaled:
                    return RevNormalSmall_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevNormalSmall_OneAndAHalf;
                case IconSize.Double:
                    return RevNormalSmall_Double;
                default:
                    throw new NotSupportedException(String.Format("RevNormalSmallWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Raw and Unscaled are different properties reading different fields, lazy_RevTrunk_Raw
        /// and lazy_RevTrunk_Unscaled, and only the Unscaled one is reachable through
        /// RevTrunkWithSize.
        /// </summary>
        public static SD.Image RevTrunk_Raw { get { return lazy_RevTrunk_Raw.Value; } }
        public static SD.Image RevTrunk { get { return lazy_RevTrunk.Value; } }
        public static SD.Image RevTrunk_Unscaled { get { return lazy_RevTrunk_Unscaled.Value; } }
        public static SD.Image RevTrunk_Half { get { return lazy_RevTrunk_Half.Value; } }
        public static SD.Image RevTrunk_OneAndAHalf { get { return lazy_RevTrunk_OneAndAHalf.Value; } }
        public static SD.Image RevTrunk_Double { get { return lazy_RevTrunk_Double.Value; } }
        /// <summary>
        /// The exception in the default case is the only outcome that does not come from reading a
        /// RevTrunk property.
        /// </summary>
        public static SD.Image RevTrunkWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevTrunk_Half;
                case IconSize.Normal:
                    return RevTrunk;
                case IconSize.NormalUnscaled:
                    return RevTrunk_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevTrunk_OneAndAHalf;
                case IconSize.Double:
                    return RevTrunk_Double;
                default:
                    throw new NotSupportedException(String.Format("RevTrunkWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// RevUpdate and RevUpdate_Unscaled are separate reads, so asking for both performs two
        /// Value reads on two different fields.
        /// </summary>
        public static SD.Image RevUpdate_Raw { get { return lazy_RevUpdate_Raw.Value; } }
        public static SD.Image RevUpdate { get { return lazy_RevUpdate.Value; } }
        public static SD.Image RevUpdate_Unscaled { get { return lazy_RevUpdate_Unscaled.Value; } }
        public static SD.Image RevUpdate_Half { get { return lazy_RevUpdate_Half.Value; } }
        public static SD.Image RevUpdate_OneAndAHalf { get { return lazy_RevUpdate_OneAndAHalf.Value; } }
        public static SD.Image RevUpdate_Double { get { return lazy_RevUpdate_Double.Value; } }
        /// <summary>
        /// If the selected lazy_RevUpdate_ field throws from its Value, that exception passes out
        /// of this method unchanged, because nothing here catches it.
        /// </summary>
        public static SD.Image RevUpdateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RevUpdate_Half;
                case IconSize.Normal:
                    return RevUpdate;
                case IconSize.NormalUnscaled:
                    return RevUpdate_Unscaled;
                case IconSize.OneAndAHalf:
                    return RevUpdate_OneAndAHalf;
                case IconSize.Double:
                    return RevUpdate_Double;
                default:
                    throw new NotSupportedException(String.Format("RevUpdateWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The Right properties follow the same pattern and read only lazy_Right_ fields.
        /// </summary>
        public static SD.Image Right_Raw { get { return lazy_Right_Raw.Value; } }
        public static SD.Image Right { get { return lazy_Right.Value; } }
        public static SD.Image Right_Unscaled { get { return lazy_Right_Unscaled.Value; } }
        public static SD.Image Right_Half { get { return lazy_Right_Half.Value; } }
        public static SD.Image Right_OneAndAHalf { get { return lazy_Right_OneAndAHalf.Value; } }
        public static SD.Image Right_Double { get { return lazy_Right_Double.Value; } }
        /// <summary>
        /// RightWithSize(IconSize.NormalUnscaled) returns Right_Unscaled, not Right; only
        /// IconSize.Normal reaches the plain property.
        /// </summary>
        public static SD.Image RightWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Right_Half;
                case IconSize.Normal:
                    return Right;
                case IconSize.NormalUnscaled:
                    return Right_Unscaled;
                case IconSize.OneAndAHalf:
                    return Right_OneAndAHalf;
                case IconSize.Double:
                    return Right_Double;
                default:
                    throw new NotSupportedException(String.Format("RightWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Each Rocket property is static, so all callers read through the same lazy_Rocket_
        /// fields.
        /// </summary>
        public static SD.Image Rocket_Raw { get { return lazy_Rocket_Raw.Value; } }
        public static SD.Image Rocket { get { return lazy_Rocket.Value; } }
        public static SD.Image Rocket_Unscaled { get { return lazy_Rocket_Unscaled.Value; } }
        public static SD.Image Rocket_Half { get { return lazy_Rocket_Half.Value; } }
        public static SD.Image Rocket_OneAndAHalf { get { return lazy_Rocket_OneAndAHalf.Value; } }
        public static SD.Image Rocket_Double { get { return lazy_Rocket_Double.Value; } }
        /// <summary>
        /// The switch is the whole method: there is no scaling here, only a choice among the Rocket
        /// properties already defined above.
        /// </summary>
        public static SD.Image RocketWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Rocket_Half;
                case IconSize.Normal:
                    return Rocket;
                case IconSize.NormalUnscaled:
                    return Rocket_Unscaled;
                case IconSize.OneAndAHalf:
                    return Rocket_OneAndAHalf;
                case IconSize.Double:
                    return Rocket_Double;
                default:
                    throw new NotSupportedException(String.Format("RocketWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Rule_Raw is left out of RuleWithSize; it is the one Rule variant that can only be read
        /// by name.
        /// </summary>
        public static SD.Image Rule_Raw { get { return lazy_Rule_Raw.Value; } }
        public static SD.Image Rule { get { return lazy_Rule.Value; } }
        public static SD.Image Rule_Unscaled { get { return lazy_Rule_Unscaled.Value; } }
        public static SD.Image Rule_Half { get { return lazy_Rule_Half.Value; } }
        public static SD.Image Rule_OneAndAHalf { get { return lazy_Rule_OneAndAHalf.Value; } }
        public static SD.Image Rule_Double { get { return lazy_Rule_Double.Value; } }
        /// <summary>
        /// For IconSize.OneAndAHalf the fourth case matches and the method returns
        /// Rule_OneAndAHalf.
        /// </summary>
        public static SD.Image RuleWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Rule_Half;
                case IconSize.Normal:
                    return Rule;
                case IconSize.NormalUnscaled:
                    return Rule_Unscaled;
                case IconSize.OneAndAHalf:
                    return Rule_OneAndAHalf;
                case IconSize.Double:
                    return Rule_Double;
                default:
                    throw new NotSupportedException(String.Format("RuleWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Run, RunInSandbox, Running and RunSolid are four separate property groups despite the
        /// shared prefix; each reads only its own lazy_ fields.
        /// </summary>
        public static SD.Image Run_Raw { get { return lazy_Run_Raw.Value; } }
        public static SD.Image Run { get { return lazy_Run.Value; } }
        public static SD.Image Run_Unscaled { get { return lazy_Run_Unscaled.Value; } }
        public static SD.Image Run_Half { get { return lazy_Run_Half.Value; } }
        public static SD.Image Run_OneAndAHalf { get { return lazy_Run_OneAndAHalf.Value; } }
        public static SD.Image Run_Double { get { return lazy_Run_Double.Value; } }
        /// <summary>
        /// RunWithSize only returns Run_ properties; it never falls back to a RunSolid, Running or
        /// RunInSandbox variant.
        /// </summary>
        public static SD.Image RunWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Run_Half;
                case IconSize.Normal:
                    return Run;
                case IconSize.NormalUnscaled:
                    return Run_Unscaled;
                case IconSize.OneAndAHalf:
                    return Run_OneAndAHalf;
                case IconSize.Double:
                    return Run_Double;
                default:
                    throw new NotSupportedException(String.Format("RunWithSize does not support size {0}", iconSize));
            }
        }
        public static SD.Image RunInSandbox_Raw { get { return lazy_RunInSandbox_Raw.Value; } }
        public static SD.Image RunInSandbox { get { return lazy_RunInSandbox.Value; } }
        public static SD.Image RunInSandbox_Unscaled { get { return lazy_RunInSandbox_Unscaled.Value; } }
        public static SD.Image RunInSandbox_Half { get { return lazy_RunInSandbox_Half.Value; } }
        public static SD.Image RunInSandbox_OneAndAHalf { get { return lazy_RunInSandbox_OneAndAHalf.Value; } }
        public static SD.Image RunInSandbox_Double { get { return lazy_RunInSandbox_Double.Value; } }
        /// <summary>
        /// Trace with IconSize.Double: the last case matches and the method returns
        /// RunInSandbox_Double, read from lazy_RunInSandbox_Double.Value.
        /// </summary>
        public static SD.Image RunInSandboxWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RunInSandbox_Half;
                case IconSize.Normal:
                    return RunInSandbox;
                case IconSize.NormalUnscaled:
                    return RunInSandbox_Unscaled;
                case IconSize.OneAndAHalf:
                    return RunInSandbox_OneAndAHalf;
                case IconSize.Double:
                    return RunInSandbox_Double;
                default:
                    throw new NotSupportedException(String.Format("RunInSandboxWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Running_Half and Running_Double read different fields, so in this code a failure in one
        /// Value read does not involve the other.
        /// </summary>
        public static SD.Image Running_Raw { get { return lazy_Running_Raw.Value; } }
        public static SD.Image Running { get { return lazy_Running.Value; } }
        public static SD.Image Running_Unscaled { get { return lazy_Running_Unscaled.Value; } }
        public static SD.Image Running_Half { get { return lazy_Running_Half.Value; } }
        public static SD.Image Running_OneAndAHalf { get { return lazy_Running_OneAndAHalf.Value; } }
        public static SD.Image Running_Double { get { return lazy_Running_Double.Value; } }
        /// <summary>
        /// The argument is used only as the switch key; it is not stored or checked anywhere else.
        /// </summary>
        public static SD.Image RunningWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Running_Half;
                case IconSize.Normal:
                    return Running;
                case IconSize.NormalUnscaled:
                    return Running_Unscaled;
                case IconSize.OneAndAHalf:
                    return Running_OneAndAHalf;
                case IconSize.Double:
                    return Running_Double;
                default:
                    throw new NotSupportedException(String.Format("RunningWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// RunSolid_Raw, like the other raw variants, is not selectable by size.
        /// </summary>
        public static SD.Image RunSolid_Raw { get { return lazy_RunSolid_Raw.Value; } }
        public static SD.Image RunSolid { get { return lazy_RunSolid.Value; } }
        public static SD.Image RunSolid_Unscaled { get { return lazy_RunSolid_Unscaled.Value; } }
        public static SD.Image RunSolid_Half { get { return lazy_RunSolid_Half.Value; } }
        public static SD.Image RunSolid_OneAndAHalf { get { return lazy_RunSolid_OneAndAHalf.Value; } }
        public static SD.Image RunSolid_Double { get { return lazy_RunSolid_Double.Value; } }
        /// <summary>
        /// The message names RunSolidWithSize, which separates an unsupported size from an
        /// exception raised inside a RunSolid getter.
        /// </summary>
        public static SD.Image RunSolidWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return RunSolid_Half;
                case IconSize.Normal:
                    return RunSolid;
                case IconSize.NormalUnscaled:
                    return RunSolid_Unscaled;
                case IconSize.OneAndAHalf:
                    return RunSolid_OneAndAHalf;
                case IconSize.Double:
                    return RunSolid_Double;
                default:
                    throw new NotSupportedException(String.Format("RunSolidWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Save and SaveAll are separate icons whose properties and WithSize methods never read
        /// each other's fields.
        /// </summary>
        public static SD.Image Save_Raw { get { return lazy_Save_Raw.Value; } }
        public static SD.Image Save { get { return lazy_Save.Value; } }
        public static SD.Image Save_Unscaled { get { return lazy_Save_Unscaled.Value; } }
        public static SD.Image Save_Half { get { return lazy_Save_Half.Value; } }
        public static SD.Image Save_OneAndAHalf { get { return lazy_Save_OneAndAHalf.Value; } }
        public static SD.Image Save_Double { get { return lazy_Save_Double.Value; } }
        /// <summary>
        /// SaveWithSize(IconSize.Half) returns Save_Half through the first case; any unlisted value
        /// throws before a Save field is read.
        /// </summary>
        public static SD.Image SaveWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Save_Half;
                case IconSize.Normal:
                    return Save;
                case IconSize.NormalUnscaled:
                    return Save_Unscaled;
                case IconSize.OneAndAHalf:
                    return Save_OneAndAHalf;
                case IconSize.Double:
                    return Save_Double;
                default:
                    throw new NotSupportedException(String.Format("SaveWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// SaveAll_Raw reads lazy_SaveAll_Raw only; SaveAllWithSize does not return it.
        /// </summary>
        public static SD.Image SaveAll_Raw { get { return lazy_SaveAll_Raw.Value; } }
        public static SD.Image SaveAll { get { return lazy_SaveAll.Value; } }
        public static SD.Image SaveAll_Unscaled { get { return lazy_SaveAll_Unscaled.Value; } }
        public static SD.Image SaveAll_Half { get { return lazy_SaveAll_Half.Value; } }
        public static SD.Image SaveAll_OneAndAHalf { get { return lazy_SaveAll_OneAndAHalf.Value; } }
        public static SD.Image SaveAll_Double { get { return lazy_SaveAll_Double.Value; } }
        /// <summary>
        /// Works the same way as SaveWithSize but over the SaveAll properties. For example,
        /// IconSize.Double returns SaveAll_Double.
        /// </summary>
        public static SD.Image SaveAllWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return SaveAll_Half;
                case IconSize.Normal:
                    return SaveAll;
                case IconSize.NormalUnscaled:
                    return SaveAll_Unscaled;
                case IconSize.OneAndAHalf:
                    return SaveAll_OneAndAHalf;
                case IconSize.Double:
                    return SaveAll_Double;
                default:
                    throw new NotSupportedException(String.Format("SaveAllWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The ScrollContainer getters do nothing beyond reading the Value of their
        /// lazy_ScrollContainer_ fields.
        /// </summary>
        public static SD.Image ScrollContainer_Raw { get { return lazy_ScrollContainer_Raw.Value; } }
        public static SD.Image ScrollContainer { get { return lazy_ScrollContainer.Value; } }
        public static SD.Image ScrollContainer_Unscaled { get { return lazy_ScrollContainer_Unscaled.Value; } }
        public static SD.Image ScrollContainer_Half { get { return lazy_ScrollContainer_Half.Value; } }
        public static SD.Image ScrollContainer_OneAndAHalf { get { return lazy_ScrollContainer_OneAndAHalf.Value; } }
        public static SD.Image ScrollContainer_Double { get { return lazy_ScrollContainer_Double.Value; } }
        /// <summary>
        /// IconSize.Normal returns ScrollContainer and IconSize.NormalUnscaled returns
        /// ScrollContainer_Unscaled; anything outside the five cases throws.
        /// </summary>
        public static SD.Image ScrollContainerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ScrollContainer_Half;
                case IconSize.Normal:
                    return ScrollContainer;
                case IconSize.NormalUnscaled:
                    return ScrollContainer_Unscaled;
                case IconSize.OneAndAHalf:
                    return ScrollContainer_OneAndAHalf;
                case IconSize.Double:
                    return ScrollContainer_Double;
                default:
                    throw new NotSupportedException(String.Format("ScrollContainerWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Search and SearchDisabled are separate icons with separate fields; reading one never
        /// reads the other.
        /// </summary>
        public static SD.Image Search_Raw { get { return lazy_Search_Raw.Value; } }
        public static SD.Image Search { get { return lazy_Search.Value; } }
        public static SD.Image Search_Unscaled { get { return lazy_Search_Unscaled.Value; } }
        public static SD.Image Search_Half { get { return lazy_Search_Half.Value; } }
        public static SD.Image Search_OneAndAHalf { get { return lazy_Search_OneAndAHalf.Value; } }
        public static SD.Image Search_Double { get { return lazy_Search_Double.Value; } }
        /// <summary>
        /// Trace with IconSize.OneAndAHalf: the fourth case matches and the method returns
        /// Search_OneAndAHalf.
        /// </summary>
        public static SD.Image SearchWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Search_Half;
                case IconSize.Normal:
                    return Search;
                case IconSize.NormalUnscaled:
                    return Search_Unscaled;
                case IconSize.OneAndAHalf:
                    return Search_OneAndAHalf;
                case IconSize.Double:
                    return Search_Double;
                default:
                    throw new NotSupportedException(String.Format("SearchWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// SearchDisabled keeps the same six-property layout, starting with its raw variant read
        /// from lazy_SearchDisabled_Raw.
        /// </summary>
        public static SD.Image SearchDisabled_Raw { get { return lazy_SearchDisabled_Raw.Value; } }
        /// <summary>
        /// This is the Normal-size SearchDisabled image, read from lazy_SearchDisabled.Value.
        /// </summary>
        public static SD.Image SearchDisabled { get { return lazy_SearchDisabled.Value; } }
        public static SD.Image SearchDisabled_Unscaled { get { return lazy_SearchDisabled_Unscaled.Value; } }
        public static SD.Image SearchDisabled_Half { get { return lazy_SearchDisabled_Half.Value; } }
        public static SD.Image SearchDisabled_OneAndAHalf { get { return lazy_SearchDisabled_OneAndAHalf.Value; } }
        public static SD.Image SearchDisabled_Double { get { return lazy_SearchDisabled_Double.Value; } }
    }
}
