/*
 * Part of the partial Icons class: it exposes icons as static Image properties, each of which
 * returns the Value of a matching lazy_ field, so the property itself holds no state and reads
 * that field on every access. Each icon name gets a group of variants (_Raw, unsuffixed,
 * _Unscaled, _Half, _OneAndAHalf, _Double, _DarkModeAware). A WithSize method per name picks one
 * of five of these variants from an IconSize value. Callers that know the size at compile time can
 * read a property directly; callers holding an IconSize go through the WithSize method. The group
 * for the last name in the file has no WithSize method here.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// The _Raw variant is reachable only by reading it directly, because
        /// RevChangesModelWithSize has no IconSize arm that returns it.
        /// </summary>
        public static Image RevChangesModel_Raw => lazy_RevChangesModel_Raw.Value;
        /// <summary>
        /// The unsuffixed property is the one IconSize.Normal selects, so changing which field it
        /// reads also changes what RevChangesModelWithSize returns for Normal.
        /// </summary>
        public static Image RevChangesModel => lazy_RevChangesModel.Value;
        public static Image RevChangesModel_Unscaled => lazy_RevChangesModel_Unscaled.Value;
        public static Image RevChangesModel_Half => lazy_RevChangesModel_Half.Value;
        public static Image RevChangesModel_OneAndAHalf => lazy_RevChangesModel_OneAndAHalf.Value;
        public static Image RevChangesModel_Double => lazy_RevChangesModel_Double.Value;

        /// <summary>
        /// Maps an IconSize to one of five RevChangesModel variants by returning the matching
        /// property, so loading happens only when that property's lazy_ field Value is read. For
        /// example, RevChangesModelWithSize(IconSize.Half) returns RevChangesModel_Half, which
        /// reads lazy_RevChangesModel_Half.Value.
        /// </summary>
        public static Image RevChangesModelWithSize(IconSize iconSize)
        {
            // The arms are constant patterns on distinct enum members, so their order does not
            // change the result. Any value without an arm, including a number cast to IconSize,
            // reaches the discard and throws; (IconSize)99 gives the message
            // "RevChangesModelWithSize does not support size 99".
            return iconSize switch
            {
                IconSize.Half => RevChangesModel_Half,
                IconSize.Normal => RevChangesModel,
                IconSize.Unscaled => RevChangesModel_Unscaled,
                IconSize.OneAndAHalf => RevChangesModel_OneAndAHalf,
                IconSize.Double => RevChangesModel_Double,
                _ => throw new NotSupportedException($"RevChangesModelWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// The _DarkModeAware variant has no IconSize arm, so code that needs it must read this
        /// property directly.
        /// </summary>
        public static Image RevChangesModel_DarkModeAware => lazy_RevChangesModel_DarkModeAware.Value;
        /// <summary>
        /// Begins the RevChangesVersion group, which has the same seven properties and one size
        /// method as the RevChangesModel group above, each reading its own lazy_RevChangesVersion_
        /// field.
        /// </summary>
        public static Image RevChangesVersion_Raw => lazy_RevChangesVersion_Raw.Value;
        public static Image RevChangesVersion => lazy_RevChangesVersion.Value;
        public static Image RevChangesVersion_Unscaled => lazy_RevChangesVersion_Unscaled.Value;
        public static Image RevChangesVersion_Half => lazy_RevChangesVersion_Half.Value;
        public static Image RevChangesVersion_OneAndAHalf => lazy_RevChangesVersion_OneAndAHalf.Value;
        public static Image RevChangesVersion_Double => lazy_RevChangesVersion_Double.Value;

        /// <summary>
        /// Returns the RevChangesVersion variant for a size. Normal returns the unsuffixed
        /// property, not _Unscaled, so the two are distinct choices even though both look like a
        /// default.
        /// </summary>
        public static Image RevChangesVersionWithSize(IconSize iconSize)
        {
            // A new IconSize member needs an arm here and in every other WithSize method in the
            // class; without one, that member reaches the discard and throws NotSupportedException
            // instead of returning an image.
            return iconSize switch
            {
                IconSize.Half => RevChangesVersion_Half,
                IconSize.Normal => RevChangesVersion,
                IconSize.Unscaled => RevChangesVersion_Unscaled,
                IconSize.OneAndAHalf => RevChangesVersion_OneAndAHalf,
                IconSize.Double => RevChangesVersion_Double,
                _ => throw new NotSupportedException($"RevChangesVersionWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Read directly by callers; RevChangesVersionWithSize does not return this variant for any
        /// size.
        /// </summary>
        public static Image RevChangesVersion_DarkModeAware => lazy_RevChangesVersion_DarkModeAware.Value;
        /// <summary>
        /// Starts the RevCommit group; like the groups above, each property reads its own
        /// lazy_RevCommit_ field.
        /// </summary>
        public static Image RevCommit_Raw => lazy_RevCommit_Raw.Value;
        public static Image RevCommit => lazy_RevCommit.Value;
        public static Image RevCommit_Unscaled => lazy_RevCommit_Unscaled.Value;
        public static Image RevCommit_Half => lazy_RevCommit_Half.Value;
        public static Image RevCommit_OneAndAHalf => lazy_RevCommit_OneAndAHalf.Value;
        public static Image RevCommit_Double => lazy_RevCommit_Double.Value;

        /// <summary>
        /// Worked case: RevCommitWithSize(IconSize.Double) matches the Double arm and returns
        /// RevCommit_Double, whose getter returns lazy_RevCommit_Double.Value.
        /// </summary>
        public static Image RevCommitWithSize(IconSize iconSize)
        {
            // The switch expression throws instead of returning null for an unsupported size, so
            // callers get an Image or an exception and need no null check on the result.
            return iconSize switch
            {
                IconSize.Half => RevCommit_Half,
                IconSize.Normal => RevCommit,
                IconSize.Unscaled => RevCommit_Unscaled,
                IconSize.OneAndAHalf => RevCommit_OneAndAHalf,
                IconSize.Double => RevCommit_Double,
                _ => throw new NotSupportedException($"RevCommitWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Dark-mode-aware RevCommit variant, outside the set that RevCommitWithSize can select.
        /// </summary>
        public static Image RevCommit_DarkModeAware => lazy_RevCommit_DarkModeAware.Value;
        /// <summary>
        /// Starts the RevFetch group; each property reads the lazy_RevFetch_ field with the same
        /// suffix.
        /// </summary>
        public static Image RevFetch_Raw => lazy_RevFetch_Raw.Value;
        public static Image RevFetch => lazy_RevFetch.Value;
        public static Image RevFetch_Unscaled => lazy_RevFetch_Unscaled.Value;
        public static Image RevFetch_Half => lazy_RevFetch_Half.Value;
        public static Image RevFetch_OneAndAHalf => lazy_RevFetch_OneAndAHalf.Value;
        public static Image RevFetch_Double => lazy_RevFetch_Double.Value;

        /// <summary>
        /// Selects a RevFetch variant by IconSize. IconSize.Unscaled returns RevFetch_Unscaled,
        /// while Normal returns the unsuffixed RevFetch.
        /// </summary>
        public static Image RevFetchWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RevFetch_Half,
                IconSize.Normal => RevFetch,
                IconSize.Unscaled => RevFetch_Unscaled,
                IconSize.OneAndAHalf => RevFetch_OneAndAHalf,
                IconSize.Double => RevFetch_Double,
                _ => throw new NotSupportedException($"RevFetchWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Only reachable by name; no IconSize value makes RevFetchWithSize return it.
        /// </summary>
        public static Image RevFetch_DarkModeAware => lazy_RevFetch_DarkModeAware.Value;
        public static Image RevMerge_Raw => lazy_RevMerge_Raw.Value;
        public static Image RevMerge => lazy_RevMerge.Value;
        public static Image RevMerge_Unscaled => lazy_RevMerge_Unscaled.Value;
        public static Image RevMerge_Half => lazy_RevMerge_Half.Value;
        public static Image RevMerge_OneAndAHalf => lazy_RevMerge_OneAndAHalf.Value;
        public static Image RevMerge_Double => lazy_RevMerge_Double.Value;

        /// <summary>
        /// Same five-way mapping for RevMerge. The interpolated exception message names this
        /// method, so a failure points to the group whose size was not supported.
        /// </summary>
        public static Image RevMergeWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RevMerge_Half,
                IconSize.Normal => RevMerge,
                IconSize.Unscaled => RevMerge_Unscaled,
                IconSize.OneAndAHalf => RevMerge_OneAndAHalf,
                IconSize.Double => RevMerge_Double,
                _ => throw new NotSupportedException($"RevMergeWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// RevMerge dark-mode-aware variant, separate from the variants RevMergeWithSize selects.
        /// </summary>
        public static Image RevMerge_DarkModeAware => lazy_RevMerge_DarkModeAware.Value;
        /// <summary>
        /// Starts the RevMPRFormatChange group; the name is used as it stands in every property,
        /// field and message of the group.
        /// </summary>
        public static Image RevMPRFormatChange_Raw => lazy_RevMPRFormatChange_Raw.Value;
        public static Image RevMPRFormatChange => lazy_RevMPRFormatChange.Value;
        public static Image RevMPRFormatChange_Unscaled => lazy_RevMPRFormatChange_Unscaled.Value;
        public static Image RevMPRFormatChange_Half => lazy_RevMPRFormatChange_Half.Value;
        public static Image RevMPRFormatChange_OneAndAHalf => lazy_RevMPRFormatChange_OneAndAHalf.Value;
        public static Image RevMPRFormatChange_Double => lazy_RevMPRFormatChange_Double.Value;

        /// <summary>
        /// Returns a RevMPRFormatChange variant. For example, IconSize.OneAndAHalf returns
        /// RevMPRFormatChange_OneAndAHalf, which reads lazy_RevMPRFormatChange_OneAndAHalf.Value.
        /// </summary>
        public static Image RevMPRFormatChangeWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RevMPRFormatChange_Half,
                IconSize.Normal => RevMPRFormatChange,
                IconSize.Unscaled => RevMPRFormatChange_Unscaled,
                IconSize.OneAndAHalf => RevMPRFormatChange_OneAndAHalf,
                IconSize.Double => RevMPRFormatChange_Double,
                _ => throw new NotSupportedException($"RevMPRFormatChangeWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Read directly; RevMPRFormatChangeWithSize has no arm for it.
        /// </summary>
        public static Image RevMPRFormatChange_DarkModeAware => lazy_RevMPRFormatChange_DarkModeAware.Value;
        /// <summary>
        /// Starts the RevNormalSmall group. Its unsuffixed property is the one IconSize.Normal
        /// selects, like every other group.
        /// </summary>
        public static Image RevNormalSmall_Raw => lazy_RevNormalSmall_Raw.Value;
        public static Image RevNormalSmall => lazy_RevNormalSmall.Value;
        public static Image RevNormalSmall_Unscaled => lazy_RevNormalSmall_Unscaled.Value;
        public static Image RevNormalSmall_Half => lazy_RevNormalSmall_Half.Value;
        public static Image RevNormalSmall_OneAndAHalf => lazy_RevNormalSmall_OneAndAHalf.Value;
        public static Image RevNormalSmall_Double => lazy_RevNormalSmall_Double.Value;

        /// <summary>
        /// Maps IconSize to a RevNormalSmall variant; any value without an arm throws
        /// NotSupportedException naming RevNormalSmallWithSize.
        /// </summary>
        public static Image RevNormalSmallWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RevNormalSmall_Half,
                IconSize.Normal => RevNormalSmall,
                IconSize.Unscaled => RevNormalSmall_Unscaled,
                IconSize.OneAndAHalf => RevNormalSmall_OneAndAHalf,
                IconSize.Double => RevNormalSmall_Double,
                _ => throw new NotSupportedException($"RevNormalSmallWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Dark-mode-aware RevNormalSmall variant, read only by name.
        /// </summary>
        public static Image RevNormalSmall_DarkModeAware => lazy_RevNormalSmall_DarkModeAware.Value;
        /// <summary>
        /// Starts the RevTrunk group; each property forwards to the lazy_RevTrunk_ field with the
        /// matching suffix.
        /// </summary>
        public static Image RevTrunk_Raw => lazy_RevTrunk_Raw.Value;
        public static Image RevTrunk => lazy_RevTrunk.Value;
        public static Image RevTrunk_Unscaled => lazy_RevTrunk_Unscaled.Value;
        public static Image RevTrunk_Half => lazy_RevTrunk_Half.Value;
        public static Image RevTrunk_OneAndAHalf => lazy_RevTrunk_OneAndAHalf.Value;
        public static Image RevTrunk_Double => lazy_RevTrunk_Double.Value;

        /// <summary>
        /// Size selection for RevTrunk. Renaming a RevTrunk property means updating the matching
        /// arm here as well, or the method returns a different variant.
        /// </summary>
        public static Image RevTrunkWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RevTrunk_Half,
                IconSize.Normal => RevTrunk,
                IconSize.Unscaled => RevTrunk_Unscaled,
                IconSize.OneAndAHalf => RevTrunk_OneAndAHalf,
                IconSize.Double => RevTrunk_Double,
                _ => throw new NotSupportedException($"RevTrunkWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Not returned by RevTrunkWithSize for any IconSize.
        /// </summary>
        public static Image RevTrunk_DarkModeAware => lazy_RevTrunk_DarkModeAware.Value;
        /// <summary>
        /// Starts the RevUpdate group, following the same seven-property layout.
        /// </summary>
        public static Image RevUpdate_Raw => lazy_RevUpdate_Raw.Value;
        public static Image RevUpdate => lazy_RevUpdate.Value;
        public static Image RevUpdate_Unscaled => lazy_RevUpdate_Unscaled.Value;
        public static Image RevUpdate_Half => lazy_RevUpdate_Half.Value;
        public static Image RevUpdate_OneAndAHalf => lazy_RevUpdate_OneAndAHalf.Value;
        public static Image RevUpdate_Double => lazy_RevUpdate_Double.Value;

        /// <summary>
        /// Worked case: RevUpdateWithSize(IconSize.Normal) returns RevUpdate, whose getter returns
        /// lazy_RevUpdate.Value.
        /// </summary>
        public static Image RevUpdateWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RevUpdate_Half,
                IconSize.Normal => RevUpdate,
                IconSize.Unscaled => RevUpdate_Unscaled,
                IconSize.OneAndAHalf => RevUpdate_OneAndAHalf,
                IconSize.Double => RevUpdate_Double,
                _ => throw new NotSupportedException($"RevUpdateWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// RevUpdate dark-mode-aware variant, outside the WithSize mapping.
        /// </summary>
        public static Image RevUpdate_DarkModeAware => lazy_RevUpdate_DarkModeAware.Value;
        /// <summary>
        /// Starts the Right group; its unsuffixed property forwards to lazy_Right, and the suffixed
        /// ones to the lazy_Right_ fields.
        /// </summary>
        public static Image Right_Raw => lazy_Right_Raw.Value;
        public static Image Right => lazy_Right.Value;
        public static Image Right_Unscaled => lazy_Right_Unscaled.Value;
        public static Image Right_Half => lazy_Right_Half.Value;
        public static Image Right_OneAndAHalf => lazy_Right_OneAndAHalf.Value;
        public static Image Right_Double => lazy_Right_Double.Value;

        /// <summary>
        /// Returns a Right variant for a size. The five arms match the five sized properties above
        /// one to one, leaving _Raw and _DarkModeAware unmapped.
        /// </summary>
        public static Image RightWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Right_Half,
                IconSize.Normal => Right,
                IconSize.Unscaled => Right_Unscaled,
                IconSize.OneAndAHalf => Right_OneAndAHalf,
                IconSize.Double => Right_Double,
                _ => throw new NotSupportedException($"RightWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Read by name only; RightWithSize cannot return it.
        /// </summary>
        public static Image Right_DarkModeAware => lazy_Right_DarkModeAware.Value;
        /// <summary>
        /// Starts the Rocket group; properties forward to lazy_Rocket fields of the same suffix.
        /// </summary>
        public static Image Rocket_Raw => lazy_Rocket_Raw.Value;
        public static Image Rocket => lazy_Rocket.Value;
        public static Image Rocket_Unscaled => lazy_Rocket_Unscaled.Value;
        public static Image Rocket_Half => lazy_Rocket_Half.Value;
        public static Image Rocket_OneAndAHalf => lazy_Rocket_OneAndAHalf.Value;
        public static Image Rocket_Double => lazy_Rocket_Double.Value;

        /// <summary>
        /// Selects a Rocket variant; IconSize.Half returns Rocket_Half, and an unlisted value
        /// throws with "RocketWithSize" in the message.
        /// </summary>
        public static Image RocketWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Rocket_Half,
                IconSize.Normal => Rocket,
                IconSize.Unscaled => Rocket_Unscaled,
                IconSize.OneAndAHalf => Rocket_OneAndAHalf,
                IconSize.Double => Rocket_Double,
                _ => throw new NotSupportedException($"RocketWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Dark-mode-aware Rocket variant, not part of the RocketWithSize mapping.
        /// </summary>
        public static Image Rocket_DarkModeAware => lazy_Rocket_DarkModeAware.Value;
        /// <summary>
        /// Starts the Rule group, laid out like the groups above.
        /// </summary>
        public static Image Rule_Raw => lazy_Rule_Raw.Value;
        public static Image Rule => lazy_Rule.Value;
        public static Image Rule_Unscaled => lazy_Rule_Unscaled.Value;
        public static Image Rule_Half => lazy_Rule_Half.Value;
        public static Image Rule_OneAndAHalf => lazy_Rule_OneAndAHalf.Value;
        public static Image Rule_Double => lazy_Rule_Double.Value;

        /// <summary>
        /// Maps IconSize to a Rule variant; no arm returns null, so the result is an Image or the
        /// method throws.
        /// </summary>
        public static Image RuleWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Rule_Half,
                IconSize.Normal => Rule,
                IconSize.Unscaled => Rule_Unscaled,
                IconSize.OneAndAHalf => Rule_OneAndAHalf,
                IconSize.Double => Rule_Double,
                _ => throw new NotSupportedException($"RuleWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Available only by direct access; RuleWithSize has no arm for it.
        /// </summary>
        public static Image Rule_DarkModeAware => lazy_Rule_DarkModeAware.Value;
        /// <summary>
        /// Starts the Run group. RunInSandbox, Running and RunSolid below are separate groups with
        /// their own fields, not variants of Run.
        /// </summary>
        public static Image Run_Raw => lazy_Run_Raw.Value;
        public static Image Run => lazy_Run.Value;
        public static Image Run_Unscaled => lazy_Run_Unscaled.Value;
        public static Image Run_Half => lazy_Run_Half.Value;
        public static Image Run_OneAndAHalf => lazy_Run_OneAndAHalf.Value;
        public static Image Run_Double => lazy_Run_Double.Value;

        /// <summary>
        /// Returns the Run variant for a size; for example, IconSize.Double returns Run_Double,
        /// backed by lazy_Run_Double.
        /// </summary>
        public static Image RunWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Run_Half,
                IconSize.Normal => Run,
                IconSize.Unscaled => Run_Unscaled,
                IconSize.OneAndAHalf => Run_OneAndAHalf,
                IconSize.Double => Run_Double,
                _ => throw new NotSupportedException($"RunWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Run dark-mode-aware variant, read by name.
        /// </summary>
        public static Image Run_DarkModeAware => lazy_Run_DarkModeAware.Value;
        /// <summary>
        /// Starts the RunInSandbox group; every property reads its own lazy_RunInSandbox_ field.
        /// </summary>
        public static Image RunInSandbox_Raw => lazy_RunInSandbox_Raw.Value;
        public static Image RunInSandbox => lazy_RunInSandbox.Value;
        public static Image RunInSandbox_Unscaled => lazy_RunInSandbox_Unscaled.Value;
        public static Image RunInSandbox_Half => lazy_RunInSandbox_Half.Value;
        public static Image RunInSandbox_OneAndAHalf => lazy_RunInSandbox_OneAndAHalf.Value;
        public static Image RunInSandbox_Double => lazy_RunInSandbox_Double.Value;

        /// <summary>
        /// Size selection for RunInSandbox; unsupported values throw NotSupportedException naming
        /// RunInSandboxWithSize and the value.
        /// </summary>
        public static Image RunInSandboxWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RunInSandbox_Half,
                IconSize.Normal => RunInSandbox,
                IconSize.Unscaled => RunInSandbox_Unscaled,
                IconSize.OneAndAHalf => RunInSandbox_OneAndAHalf,
                IconSize.Double => RunInSandbox_Double,
                _ => throw new NotSupportedException($"RunInSandboxWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Outside the RunInSandboxWithSize mapping.
        /// </summary>
        public static Image RunInSandbox_DarkModeAware => lazy_RunInSandbox_DarkModeAware.Value;
        /// <summary>
        /// Starts the Running group with the same variant suffixes.
        /// </summary>
        public static Image Running_Raw => lazy_Running_Raw.Value;
        public static Image Running => lazy_Running.Value;
        public static Image Running_Unscaled => lazy_Running_Unscaled.Value;
        public static Image Running_Half => lazy_Running_Half.Value;
        public static Image Running_OneAndAHalf => lazy_Running_OneAndAHalf.Value;
        public static Image Running_Double => lazy_Running_Double.Value;

        /// <summary>
        /// Returns a Running variant. The unsuffixed Running is chosen for IconSize.Normal, and
        /// Running_Unscaled for IconSize.Unscaled.
        /// </summary>
        public static Image RunningWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Running_Half,
                IconSize.Normal => Running,
                IconSize.Unscaled => Running_Unscaled,
                IconSize.OneAndAHalf => Running_OneAndAHalf,
                IconSize.Double => Running_Double,
                _ => throw new NotSupportedException($"RunningWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Dark-mode-aware Running variant, reachable only by name.
        /// </summary>
        public static Image Running_DarkModeAware => lazy_Running_DarkModeAware.Value;
        /// <summary>
        /// Starts the RunSolid group; properties forward to the lazy_RunSolid fields with matching
        /// suffixes.
        /// </summary>
        public static Image RunSolid_Raw => lazy_RunSolid_Raw.Value;
        public static Image RunSolid => lazy_RunSolid.Value;
        public static Image RunSolid_Unscaled => lazy_RunSolid_Unscaled.Value;
        public static Image RunSolid_Half => lazy_RunSolid_Half.Value;
        public static Image RunSolid_OneAndAHalf => lazy_RunSolid_OneAndAHalf.Value;
        public static Image RunSolid_Double => lazy_RunSolid_Double.Value;

        /// <summary>
        /// Maps IconSize to a RunSolid variant using the same five arms as every other WithSize
        /// method in this class.
        /// </summary>
        public static Image RunSolidWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => RunSolid_Half,
                IconSize.Normal => RunSolid,
                IconSize.Unscaled => RunSolid_Unscaled,
                IconSize.OneAndAHalf => RunSolid_OneAndAHalf,
                IconSize.Double => RunSolid_Double,
                _ => throw new NotSupportedException($"RunSolidWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Not selectable through RunSolidWithSize.
        /// </summary>
        public static Image RunSolid_DarkModeAware => lazy_RunSolid_DarkModeAware.Value;
        /// <summary>
        /// Starts the Save group; SaveAll below is a separate group with its own fields.
        /// </summary>
        public static Image Save_Raw => lazy_Save_Raw.Value;
        public static Image Save => lazy_Save.Value;
        public static Image Save_Unscaled => lazy_Save_Unscaled.Value;
        public static Image Save_Half => lazy_Save_Half.Value;
        public static Image Save_OneAndAHalf => lazy_Save_OneAndAHalf.Value;
        public static Image Save_Double => lazy_Save_Double.Value;

        /// <summary>
        /// Returns a Save variant; for example, IconSize.OneAndAHalf returns Save_OneAndAHalf,
        /// which reads lazy_Save_OneAndAHalf.Value.
        /// </summary>
        public static Image SaveWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Save_Half,
                IconSize.Normal => Save,
                IconSize.Unscaled => Save_Unscaled,
                IconSize.OneAndAHalf => Save_OneAndAHalf,
                IconSize.Double => Save_Double,
                _ => throw new NotSupportedException($"SaveWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Save dark-mode-aware variant, read directly.
        /// </summary>
        public static Image Save_DarkModeAware => lazy_Save_DarkModeAware.Value;
        /// <summary>
        /// Starts the SaveAll group, each property reading a lazy_SaveAll_ field.
        /// </summary>
        public static Image SaveAll_Raw => lazy_SaveAll_Raw.Value;
        public static Image SaveAll => lazy_SaveAll.Value;
        public static Image SaveAll_Unscaled => lazy_SaveAll_Unscaled.Value;
        public static Image SaveAll_Half => lazy_SaveAll_Half.Value;
        public static Image SaveAll_OneAndAHalf => lazy_SaveAll_OneAndAHalf.Value;
        public static Image SaveAll_Double => lazy_SaveAll_Double.Value;

        /// <summary>
        /// Size selection for SaveAll. An IconSize value with no arm throws instead of falling back
        /// to the Normal image.
        /// </summary>
        public static Image SaveAllWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => SaveAll_Half,
                IconSize.Normal => SaveAll,
                IconSize.Unscaled => SaveAll_Unscaled,
                IconSize.OneAndAHalf => SaveAll_OneAndAHalf,
                IconSize.Double => SaveAll_Double,
                _ => throw new NotSupportedException($"SaveAllWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Outside the SaveAllWithSize mapping.
        /// </summary>
        public static Image SaveAll_DarkModeAware => lazy_SaveAll_DarkModeAware.Value;
        /// <summary>
        /// Starts the ScrollContainer group with the same seven-property layout.
        /// </summary>
        public static Image ScrollContainer_Raw => lazy_ScrollContainer_Raw.Value;
        public static Image ScrollContainer => lazy_ScrollContainer.Value;
        public static Image ScrollContainer_Unscaled => lazy_ScrollContainer_Unscaled.Value;
        public static Image ScrollContainer_Half => lazy_ScrollContainer_Half.Value;
        public static Image ScrollContainer_OneAndAHalf => lazy_ScrollContainer_OneAndAHalf.Value;
        public static Image ScrollContainer_Double => lazy_ScrollContainer_Double.Value;

        /// <summary>
        /// Maps IconSize to a ScrollContainer variant; only the five listed members return an
        /// image.
        /// </summary>
        public static Image ScrollContainerWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => ScrollContainer_Half,
                IconSize.Normal => ScrollContainer,
                IconSize.Unscaled => ScrollContainer_Unscaled,
                IconSize.OneAndAHalf => ScrollContainer_OneAndAHalf,
                IconSize.Double => ScrollContainer_Double,
                _ => throw new NotSupportedException($"ScrollContainerWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Dark-mode-aware ScrollContainer variant, read only by name.
        /// </summary>
        public static Image ScrollContainer_DarkModeAware => lazy_ScrollContainer_DarkModeAware.Value;
        /// <summary>
        /// Starts the Search group; SearchDisabled below has its own separate fields.
        /// </summary>
        public static Image Search_Raw => lazy_Search_Raw.Value;
        public static Image Search => lazy_Search.Value;
        public static Image Search_Unscaled => lazy_Search_Unscaled.Value;
        public static Image Search_Half => lazy_Search_Half.Value;
        public static Image Search_OneAndAHalf => lazy_Search_OneAndAHalf.Value;
        public static Image Search_Double => lazy_Search_Double.Value;

        /// <summary>
        /// Returns a Search variant for a size; IconSize.Unscaled gives Search_Unscaled, which
        /// reads lazy_Search_Unscaled.Value.
        /// </summary>
        public static Image SearchWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Search_Half,
                IconSize.Normal => Search,
                IconSize.Unscaled => Search_Unscaled,
                IconSize.OneAndAHalf => Search_OneAndAHalf,
                IconSize.Double => Search_Double,
                _ => throw new NotSupportedException($"SearchWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Not returned by SearchWithSize for any size.
        /// </summary>
        public static Image Search_DarkModeAware => lazy_Search_DarkModeAware.Value;
        /// <summary>
        /// Starts the SearchDisabled group; each property forwards to a lazy_SearchDisabled_ field.
        /// </summary>
        public static Image SearchDisabled_Raw => lazy_SearchDisabled_Raw.Value;
        public static Image SearchDisabled => lazy_SearchDisabled.Value;
        public static Image SearchDisabled_Unscaled => lazy_SearchDisabled_Unscaled.Value;
        public static Image SearchDisabled_Half => lazy_SearchDisabled_Half.Value;
        public static Image SearchDisabled_OneAndAHalf => lazy_SearchDisabled_OneAndAHalf.Value;
        public static Image SearchDisabled_Double => lazy_SearchDisabled_Double.Value;

        /// <summary>
        /// Selects a SearchDisabled variant; an unlisted size throws with "SearchDisabledWithSize"
        /// in the message.
        /// </summary>
        public static Image SearchDisabledWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => SearchDisabled_Half,
                IconSize.Normal => SearchDisabled,
                IconSize.Unscaled => SearchDisabled_Unscaled,
                IconSize.OneAndAHalf => SearchDisabled_OneAndAHalf,
                IconSize.Double => SearchDisabled_Double,
                _ => throw new NotSupportedException($"SearchDisabledWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Dark-mode-aware SearchDisabled variant, outside the size mapping.
        /// </summary>
        public static Image SearchDisabled_DarkModeAware => lazy_SearchDisabled_DarkModeAware.Value;
        /// <summary>
        /// Starts the Server group, laid out like the others.
        /// </summary>
        public static Image Server_Raw => lazy_Server_Raw.Value;
        public static Image Server => lazy_Server.Value;
        public static Image Server_Unscaled => lazy_Server_Unscaled.Value;
        public static Image Server_Half => lazy_Server_Half.Value;
        public static Image Server_OneAndAHalf => lazy_Server_OneAndAHalf.Value;
        public static Image Server_Double => lazy_Server_Double.Value;

        /// <summary>
        /// Maps IconSize to a Server variant; for example, IconSize.Half returns Server_Half.
        /// </summary>
        public static Image ServerWithSize(IconSize iconSize)
        {
            return iconSize switch
            {
                IconSize.Half => Server_Half,
                IconSize.Normal => Server,
                IconSize.Unscaled => Server_Unscaled,
                IconSize.OneAndAHalf => Server_OneAndAHalf,
                IconSize.Double => Server_Double,
                _ => throw new NotSupportedException($"ServerWithSize does not support size {iconSize}"),
            };
        }

        /// <summary>
        /// Read by name only; ServerWithSize has no arm for it.
        /// </summary>
        public static Image Server_DarkModeAware => lazy_Server_DarkModeAware.Value;
        /// <summary>
        /// Starts the ServiceIconPlaceholder group; these properties forward to
        /// lazy_ServiceIconPlaceholder fields in the same way.
        /// </summary>
        public static Image ServiceIconPlaceholder_Raw => lazy_ServiceIconPlaceholder_Raw.Value;
        public static Image ServiceIconPlaceholder => lazy_ServiceIconPlaceholder.Value;
        /// <summary>
        /// Unscaled ServiceIconPlaceholder variant, returned by reading
        /// lazy_ServiceIconPlaceholder_Unscaled.Value.
        /// </summary>
        public static Image ServiceIconPlaceholder_Unscaled => lazy_ServiceIconPlaceholder_Unscaled.Value;
    }
}
