/*
 * Serves a fixed set of icon images as static read-only properties. Each property only returns the
 * Value of its matching lazy_ field, so it holds no state and does no image work itself. Most icon
 * names form a group: a _Raw variant, a plain variant, _Unscaled, _Half, _OneAndAHalf and _Double
 * variants, and a _DarkModeAware variant. For each full group, a WithSize method switches on an
 * IconSize value to pick one of the five sized variants, and throws NotSupportedException for any
 * other value. The properties only read fields, so no call order is needed.
 */
using Zenranix.Modeler.Utility;
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Picks one of the five sized EntityCast properties by IconSize. For example,
        /// IconSize.OneAndAHalf returns EntityCast_OneAndAHalf, and IconSize.Default returns the
        /// plain EntityCast. The _Raw and _DarkModeAware variants are never returned from here, so
        /// a caller who wants those must read them directly.
        /// </summary>
        public static Image EntityCastWithSize(IconSize iconSize)
        {
            // The switch has no default branch. Each matched case returns at once, and any
            // IconSize value that is not listed drops out of the switch to the throw below rather
            // than giving back null.
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityCast_Half;
                case IconSize.Default:
                    return Icons.EntityCast;
                // Unscaled has its own case and reads EntityCast_Unscaled, a different property
                // from the plain EntityCast that Default reads, so the two sizes are not
                // interchangeable here.
                case IconSize.Unscaled:
                    return Icons.EntityCast_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityCast_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityCast_Double;
            }
            // Reached only when iconSize matches none of the five cases, for instance a value cast
            // from an int. If 99 is not a defined IconSize member, (IconSize)99 gives the message
            // "EntityCastWithSize does not support size 99", because an undefined enum value
            // formats as its number.
            throw new NotSupportedException($"EntityCastWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// Declared as System.Drawing.Image in full, which is the same type as the Image its
        /// neighbours use through the System.Drawing import. It is read straight from its field,
        /// and no WithSize method selects it.
        /// </summary>
        public static System.Drawing.Image EntityCast_DarkModeAware => lazy_EntityCast_DarkModeAware.Value;

        /// <summary>
        /// Like every property in these groups, this getter keeps no state of its own. Whether two
        /// reads give the same Image object depends on the field's Value, not on the getter.
        /// </summary>
        public static Image EntityCommit_Raw => lazy_EntityCommit_Raw.Value;

        /// <summary>
        /// This unsuffixed name is the variant that EntityCommitWithSize returns for
        /// IconSize.Default.
        /// </summary>
        public static Image EntityCommit => lazy_EntityCommit.Value;

        public static Image EntityCommit_Unscaled => lazy_EntityCommit_Unscaled.Value;

        public static Image EntityCommit_Half => lazy_EntityCommit_Half.Value;

        public static Image EntityCommit_OneAndAHalf => lazy_EntityCommit_OneAndAHalf.Value;

        public static Image EntityCommit_Double => lazy_EntityCommit_Double.Value;

        /// <summary>
        /// Uses the same mapping as the other WithSize methods: Half, Default, Unscaled,
        /// OneAndAHalf and Double each return the EntityCommit property of that name, with Default
        /// going to the unsuffixed EntityCommit. The order of the case labels has no effect, since
        /// each label matches one exact value.
        /// </summary>
        public static Image EntityCommitWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityCommit_Half;
                case IconSize.Default:
                    return Icons.EntityCommit;
                case IconSize.Unscaled:
                    return Icons.EntityCommit_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityCommit_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityCommit_Double;
            }
            // A caller that passes an IconSize outside the five cases gets this exception instead
            // of a fallback image. Such a caller must either catch it or keep the value within the
            // five cases.
            throw new NotSupportedException($"EntityCommitWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// The dark-mode variant of EntityCommit. The getter makes no theme check of its own; it
        /// only reads its field.
        /// </summary>
        public static System.Drawing.Image EntityCommit_DarkModeAware => lazy_EntityCommit_DarkModeAware.Value;

        public static Image EntityCreateChange_Raw => lazy_EntityCreateChange_Raw.Value;

        /// <summary>
        /// This unsuffixed property is what EntityCreateChangeWithSize returns for
        /// IconSize.Default.
        /// </summary>
        public static Image EntityCreateChange => lazy_EntityCreateChange.Value;

        public static Image EntityCreateChange_Unscaled => lazy_EntityCreateChange_Unscaled.Value;

        public static Image EntityCreateChange_Half => lazy_EntityCreateChange_Half.Value;

        public static Image EntityCreateChange_OneAndAHalf => lazy_EntityCreateChange_OneAndAHalf.Value;

        public static Image EntityCreateChange_Double => lazy_EntityCreateChange_Double.Value;

        /// <summary>
        /// For IconSize.Double this returns EntityCreateChange_Double, and for IconSize.Half it
        /// returns EntityCreateChange_Half. A new IconSize member needs a new case here and in
        /// every other WithSize method; otherwise that member reaches the throw.
        /// </summary>
        public static Image EntityCreateChangeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityCreateChange_Half;
                case IconSize.Default:
                    return Icons.EntityCreateChange;
                case IconSize.Unscaled:
                    return Icons.EntityCreateChange_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityCreateChange_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityCreateChange_Double;
            }
            // The message names the method, so a logged failure shows which icon group got the
            // unsupported size.
            throw new NotSupportedException($"EntityCreateChangeWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityCreateChange_DarkModeAware => lazy_EntityCreateChange_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityDebuggerObject. It is reachable only by name, because
        /// EntityDebuggerObjectWithSize never returns it.
        /// </summary>
        public static Image EntityDebuggerObject_Raw => lazy_EntityDebuggerObject_Raw.Value;

        public static Image EntityDebuggerObject => lazy_EntityDebuggerObject.Value;

        public static Image EntityDebuggerObject_Unscaled => lazy_EntityDebuggerObject_Unscaled.Value;

        public static Image EntityDebuggerObject_Half => lazy_EntityDebuggerObject_Half.Value;

        public static Image EntityDebuggerObject_OneAndAHalf => lazy_EntityDebuggerObject_OneAndAHalf.Value;

        public static Image EntityDebuggerObject_Double => lazy_EntityDebuggerObject_Double.Value;

        /// <summary>
        /// Each case reads the property rather than the lazy_ field. A call here therefore goes
        /// through the same getter as a direct read and gives the same result for the same size.
        /// </summary>
        public static Image EntityDebuggerObjectWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityDebuggerObject_Half;
                case IconSize.Default:
                    return Icons.EntityDebuggerObject;
                case IconSize.Unscaled:
                    return Icons.EntityDebuggerObject_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityDebuggerObject_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityDebuggerObject_Double;
            }
            // Thrown for any IconSize outside Half, Default, Unscaled, OneAndAHalf and Double,
            // with the value placed in the message.
            throw new NotSupportedException($"EntityDebuggerObjectWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// Read directly by name; none of the switch cases in EntityDebuggerObjectWithSize leads
        /// here.
        /// </summary>
        public static System.Drawing.Image EntityDebuggerObject_DarkModeAware => lazy_EntityDebuggerObject_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityDelete, served by the same single field read as the sized
        /// variants below it.
        /// </summary>
        public static Image EntityDelete_Raw => lazy_EntityDelete_Raw.Value;

        public static Image EntityDelete => lazy_EntityDelete.Value;

        public static Image EntityDelete_Unscaled => lazy_EntityDelete_Unscaled.Value;

        public static Image EntityDelete_Half => lazy_EntityDelete_Half.Value;

        public static Image EntityDelete_OneAndAHalf => lazy_EntityDelete_OneAndAHalf.Value;

        public static Image EntityDelete_Double => lazy_EntityDelete_Double.Value;

        /// <summary>
        /// Tracing IconSize.Unscaled: the Half and Default cases do not match, the Unscaled case
        /// does, and EntityDelete_Unscaled is returned without reaching the throw.
        /// </summary>
        public static Image EntityDeleteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityDelete_Half;
                case IconSize.Default:
                    return Icons.EntityDelete;
                case IconSize.Unscaled:
                    return Icons.EntityDelete_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityDelete_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityDelete_Double;
            }
            // Only values that miss all five case labels get this far; a defined size never throws
            // here.
            throw new NotSupportedException($"EntityDeleteWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// This dark-mode EntityDelete image is separate from the sized set, so asking
        /// EntityDeleteWithSize for any size never gives this image.
        /// </summary>
        public static System.Drawing.Image EntityDelete_DarkModeAware => lazy_EntityDelete_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of the EntityDerivedDebugger group. Like the others, it forwards its
        /// field's Value unchanged.
        /// </summary>
        public static Image EntityDerivedDebugger_Raw => lazy_EntityDerivedDebugger_Raw.Value;

        public static Image EntityDerivedDebugger => lazy_EntityDerivedDebugger.Value;

        public static Image EntityDerivedDebugger_Unscaled => lazy_EntityDerivedDebugger_Unscaled.Value;

        public static Image EntityDerivedDebugger_Half => lazy_EntityDerivedDebugger_Half.Value;

        public static Image EntityDerivedDebugger_OneAndAHalf => lazy_EntityDerivedDebugger_OneAndAHalf.Value;

        public static Image EntityDerivedDebugger_Double => lazy_EntityDerivedDebugger_Double.Value;

        /// <summary>
        /// The method is static and reads only static properties, so it can be called without an
        /// Icons instance. IconSize.Default gives the unsuffixed EntityDerivedDebugger.
        /// </summary>
        public static Image EntityDerivedDebuggerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityDerivedDebugger_Half;
                case IconSize.Default:
                    return Icons.EntityDerivedDebugger;
                case IconSize.Unscaled:
                    return Icons.EntityDerivedDebugger_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityDerivedDebugger_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityDerivedDebugger_Double;
            }
            // The exception carries the method name EntityDerivedDebuggerWithSize and the
            // unmatched size.
            throw new NotSupportedException($"EntityDerivedDebuggerWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityDerivedDebugger_DarkModeAware => lazy_EntityDerivedDebugger_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityEdit, read directly by name.
        /// </summary>
        public static Image EntityEdit_Raw => lazy_EntityEdit_Raw.Value;

        public static Image EntityEdit => lazy_EntityEdit.Value;

        public static Image EntityEdit_Unscaled => lazy_EntityEdit_Unscaled.Value;

        public static Image EntityEdit_Half => lazy_EntityEdit_Half.Value;

        public static Image EntityEdit_OneAndAHalf => lazy_EntityEdit_OneAndAHalf.Value;

        public static Image EntityEdit_Double => lazy_EntityEdit_Double.Value;

        /// <summary>
        /// For example, IconSize.Half returns EntityEdit_Half and IconSize.Double returns
        /// EntityEdit_Double. Every other IconSize value drops through to the throw.
        /// </summary>
        public static Image EntityEditWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityEdit_Half;
                case IconSize.Default:
                    return Icons.EntityEdit;
                case IconSize.Unscaled:
                    return Icons.EntityEdit_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityEdit_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityEdit_Double;
            }
            throw new NotSupportedException($"EntityEditWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// The dark-mode EntityEdit image, kept out of the size switch above.
        /// </summary>
        public static System.Drawing.Image EntityEdit_DarkModeAware => lazy_EntityEdit_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityNonPersistable, returning its field's Value with no extra
        /// steps.
        /// </summary>
        public static Image EntityNonPersistable_Raw => lazy_EntityNonPersistable_Raw.Value;

        public static Image EntityNonPersistable => lazy_EntityNonPersistable.Value;

        public static Image EntityNonPersistable_Unscaled => lazy_EntityNonPersistable_Unscaled.Value;

        public static Image EntityNonPersistable_Half => lazy_EntityNonPersistable_Half.Value;

        public static Image EntityNonPersistable_OneAndAHalf => lazy_EntityNonPersistable_OneAndAHalf.Value;

        public static Image EntityNonPersistable_Double => lazy_EntityNonPersistable_Double.Value;

        /// <summary>
        /// Maps the five IconSize cases to the matching EntityNonPersistable properties. Passing
        /// IconSize.Default returns the plain EntityNonPersistable, not the _Raw or _Unscaled one.
        /// </summary>
        public static Image EntityNonPersistableWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityNonPersistable_Half;
                case IconSize.Default:
                    return Icons.EntityNonPersistable;
                case IconSize.Unscaled:
                    return Icons.EntityNonPersistable_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityNonPersistable_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityNonPersistable_Double;
            }
            // The message names EntityNonPersistableWithSize, which tells this failure apart from
            // the same error raised by other groups.
            throw new NotSupportedException($"EntityNonPersistableWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityNonPersistable_DarkModeAware => lazy_EntityNonPersistable_DarkModeAware.Value;

        /// <summary>
        /// EntityRemote is its own group; the EntityRemoteAdd and EntityRemoteNoData groups that
        /// follow share its prefix but have separate properties.
        /// </summary>
        public static Image EntityRemote_Raw => lazy_EntityRemote_Raw.Value;

        public static Image EntityRemote => lazy_EntityRemote.Value;

        public static Image EntityRemote_Unscaled => lazy_EntityRemote_Unscaled.Value;

        public static Image EntityRemote_Half => lazy_EntityRemote_Half.Value;

        public static Image EntityRemote_OneAndAHalf => lazy_EntityRemote_OneAndAHalf.Value;

        public static Image EntityRemote_Double => lazy_EntityRemote_Double.Value;

        /// <summary>
        /// Returns only EntityRemote properties. For IconSize.OneAndAHalf, for instance, it gives
        /// EntityRemote_OneAndAHalf and never an EntityRemoteAdd or EntityRemoteNoData image.
        /// </summary>
        public static Image EntityRemoteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityRemote_Half;
                case IconSize.Default:
                    return Icons.EntityRemote;
                case IconSize.Unscaled:
                    return Icons.EntityRemote_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityRemote_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityRemote_Double;
            }
            throw new NotSupportedException($"EntityRemoteWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// The dark-mode EntityRemote image, reached only by reading this property.
        /// </summary>
        public static System.Drawing.Image EntityRemote_DarkModeAware => lazy_EntityRemote_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of the EntityRemoteAdd group, which is separate from EntityRemote
        /// despite the shared prefix.
        /// </summary>
        public static Image EntityRemoteAdd_Raw => lazy_EntityRemoteAdd_Raw.Value;

        public static Image EntityRemoteAdd => lazy_EntityRemoteAdd.Value;

        public static Image EntityRemoteAdd_Unscaled => lazy_EntityRemoteAdd_Unscaled.Value;

        public static Image EntityRemoteAdd_Half => lazy_EntityRemoteAdd_Half.Value;

        public static Image EntityRemoteAdd_OneAndAHalf => lazy_EntityRemoteAdd_OneAndAHalf.Value;

        public static Image EntityRemoteAdd_Double => lazy_EntityRemoteAdd_Double.Value;

        /// <summary>
        /// Switches over the same five sizes as EntityRemoteWithSize but reads only EntityRemoteAdd
        /// properties. IconSize.Default gives EntityRemoteAdd.
        /// </summary>
        public static Image EntityRemoteAddWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityRemoteAdd_Half;
                case IconSize.Default:
                    return Icons.EntityRemoteAdd;
                case IconSize.Unscaled:
                    return Icons.EntityRemoteAdd_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityRemoteAdd_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityRemoteAdd_Double;
            }
            // Thrown for an IconSize outside the five cases, with EntityRemoteAddWithSize named in
            // the message.
            throw new NotSupportedException($"EntityRemoteAddWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityRemoteAdd_DarkModeAware => lazy_EntityRemoteAdd_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityRemoteNoData, a group of its own.
        /// </summary>
        public static Image EntityRemoteNoData_Raw => lazy_EntityRemoteNoData_Raw.Value;

        public static Image EntityRemoteNoData => lazy_EntityRemoteNoData.Value;

        public static Image EntityRemoteNoData_Unscaled => lazy_EntityRemoteNoData_Unscaled.Value;

        public static Image EntityRemoteNoData_Half => lazy_EntityRemoteNoData_Half.Value;

        public static Image EntityRemoteNoData_OneAndAHalf => lazy_EntityRemoteNoData_OneAndAHalf.Value;

        public static Image EntityRemoteNoData_Double => lazy_EntityRemoteNoData_Double.Value;

        /// <summary>
        /// IconSize.Unscaled gives EntityRemoteNoData_Unscaled, and IconSize.Double gives
        /// EntityRemoteNoData_Double. The method uses no state apart from those static properties.
        /// </summary>
        public static Image EntityRemoteNoDataWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityRemoteNoData_Half;
                case IconSize.Default:
                    return Icons.EntityRemoteNoData;
                case IconSize.Unscaled:
                    return Icons.EntityRemoteNoData_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityRemoteNoData_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityRemoteNoData_Double;
            }
            throw new NotSupportedException($"EntityRemoteNoDataWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityRemoteNoData_DarkModeAware => lazy_EntityRemoteNoData_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityRetrieveObject, forwarded from its field.
        /// </summary>
        public static Image EntityRetrieveObject_Raw => lazy_EntityRetrieveObject_Raw.Value;

        public static Image EntityRetrieveObject => lazy_EntityRetrieveObject.Value;

        public static Image EntityRetrieveObject_Unscaled => lazy_EntityRetrieveObject_Unscaled.Value;

        public static Image EntityRetrieveObject_Half => lazy_EntityRetrieveObject_Half.Value;

        public static Image EntityRetrieveObject_OneAndAHalf => lazy_EntityRetrieveObject_OneAndAHalf.Value;

        public static Image EntityRetrieveObject_Double => lazy_EntityRetrieveObject_Double.Value;

        /// <summary>
        /// Picks among the five sized EntityRetrieveObject properties. An unmatched value reaches
        /// the throw rather than returning the plain image as a fallback.
        /// </summary>
        public static Image EntityRetrieveObjectWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityRetrieveObject_Half;
                case IconSize.Default:
                    return Icons.EntityRetrieveObject;
                case IconSize.Unscaled:
                    return Icons.EntityRetrieveObject_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityRetrieveObject_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityRetrieveObject_Double;
            }
            throw new NotSupportedException($"EntityRetrieveObjectWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityRetrieveObject_DarkModeAware => lazy_EntityRetrieveObject_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityRollback, returned as its field's Value.
        /// </summary>
        public static Image EntityRollback_Raw => lazy_EntityRollback_Raw.Value;

        public static Image EntityRollback => lazy_EntityRollback.Value;

        public static Image EntityRollback_Unscaled => lazy_EntityRollback_Unscaled.Value;

        public static Image EntityRollback_Half => lazy_EntityRollback_Half.Value;

        public static Image EntityRollback_OneAndAHalf => lazy_EntityRollback_OneAndAHalf.Value;

        public static Image EntityRollback_Double => lazy_EntityRollback_Double.Value;

        /// <summary>
        /// IconSize.Half returns EntityRollback_Half. The case labels are tested by exact value, so
        /// listing Half first gives it no priority.
        /// </summary>
        public static Image EntityRollbackWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityRollback_Half;
                case IconSize.Default:
                    return Icons.EntityRollback;
                case IconSize.Unscaled:
                    return Icons.EntityRollback_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityRollback_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityRollback_Double;
            }
            throw new NotSupportedException($"EntityRollbackWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// The dark-mode EntityRollback image, read directly; the size switch above never returns
        /// it.
        /// </summary>
        public static System.Drawing.Image EntityRollback_DarkModeAware => lazy_EntityRollback_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityTransparent, forwarded unchanged from its field.
        /// </summary>
        public static Image EntityTransparent_Raw => lazy_EntityTransparent_Raw.Value;

        public static Image EntityTransparent => lazy_EntityTransparent.Value;

        public static Image EntityTransparent_Unscaled => lazy_EntityTransparent_Unscaled.Value;

        public static Image EntityTransparent_Half => lazy_EntityTransparent_Half.Value;

        public static Image EntityTransparent_OneAndAHalf => lazy_EntityTransparent_OneAndAHalf.Value;

        public static Image EntityTransparent_Double => lazy_EntityTransparent_Double.Value;

        /// <summary>
        /// Maps each of the five sizes to its EntityTransparent property. With IconSize.Default,
        /// the unsuffixed EntityTransparent is returned.
        /// </summary>
        public static Image EntityTransparentWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityTransparent_Half;
                case IconSize.Default:
                    return Icons.EntityTransparent;
                case IconSize.Unscaled:
                    return Icons.EntityTransparent_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityTransparent_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityTransparent_Double;
            }
            throw new NotSupportedException($"EntityTransparentWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityTransparent_DarkModeAware => lazy_EntityTransparent_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of EntityView, served by a single field read.
        /// </summary>
        public static Image EntityView_Raw => lazy_EntityView_Raw.Value;

        public static Image EntityView => lazy_EntityView.Value;

        public static Image EntityView_Unscaled => lazy_EntityView_Unscaled.Value;

        public static Image EntityView_Half => lazy_EntityView_Half.Value;

        public static Image EntityView_OneAndAHalf => lazy_EntityView_OneAndAHalf.Value;

        public static Image EntityView_Double => lazy_EntityView_Double.Value;

        /// <summary>
        /// For IconSize.Double this returns EntityView_Double. For any IconSize beyond the five
        /// cases, it throws NotSupportedException naming EntityViewWithSize.
        /// </summary>
        public static Image EntityViewWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.EntityView_Half;
                case IconSize.Default:
                    return Icons.EntityView;
                case IconSize.Unscaled:
                    return Icons.EntityView_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.EntityView_OneAndAHalf;
                case IconSize.Double:
                    return Icons.EntityView_Double;
            }
            throw new NotSupportedException($"EntityViewWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image EntityView_DarkModeAware => lazy_EntityView_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of Enumeration, read by name only.
        /// </summary>
        public static Image Enumeration_Raw => lazy_Enumeration_Raw.Value;

        public static Image Enumeration => lazy_Enumeration.Value;

        public static Image Enumeration_Unscaled => lazy_Enumeration_Unscaled.Value;

        public static Image Enumeration_Half => lazy_Enumeration_Half.Value;

        public static Image Enumeration_OneAndAHalf => lazy_Enumeration_OneAndAHalf.Value;

        public static Image Enumeration_Double => lazy_Enumeration_Double.Value;

        /// <summary>
        /// Selects among the five sized Enumeration properties. IconSize.OneAndAHalf gives
        /// Enumeration_OneAndAHalf.
        /// </summary>
        public static Image EnumerationWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.Enumeration_Half;
                case IconSize.Default:
                    return Icons.Enumeration;
                case IconSize.Unscaled:
                    return Icons.Enumeration_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.Enumeration_OneAndAHalf;
                case IconSize.Double:
                    return Icons.Enumeration_Double;
            }
            throw new NotSupportedException($"EnumerationWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image Enumeration_DarkModeAware => lazy_Enumeration_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of the Environment group.
        /// </summary>
        public static Image Environment_Raw => lazy_Environment_Raw.Value;

        /// <summary>
        /// Inside Icons, the simple name Environment refers to this property rather than
        /// System.Environment, even with the System import. Code in this class that needs
        /// System.Environment must write it in full.
        /// </summary>
        public static Image Environment => lazy_Environment.Value;

        public static Image Environment_Unscaled => lazy_Environment_Unscaled.Value;

        public static Image Environment_Half => lazy_Environment_Half.Value;

        public static Image Environment_OneAndAHalf => lazy_Environment_OneAndAHalf.Value;

        public static Image Environment_Double => lazy_Environment_Double.Value;

        /// <summary>
        /// Returns the Environment property for each of the five sizes, such as Environment_Half
        /// for IconSize.Half. Here Icons.Environment is the property from this group.
        /// </summary>
        public static Image EnvironmentWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.Environment_Half;
                case IconSize.Default:
                    return Icons.Environment;
                case IconSize.Unscaled:
                    return Icons.Environment_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.Environment_OneAndAHalf;
                case IconSize.Double:
                    return Icons.Environment_Double;
            }
            throw new NotSupportedException($"EnvironmentWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image Environment_DarkModeAware => lazy_Environment_DarkModeAware.Value;

        /// <summary>
        /// Error_32 is a group of its own, separate from Error. The _32 is part of the group name,
        /// so its variants are Error_32_Raw, Error_32_Half and so on.
        /// </summary>
        public static Image Error_32_Raw => lazy_Error_32_Raw.Value;

        public static Image Error_32 => lazy_Error_32.Value;

        public static Image Error_32_Unscaled => lazy_Error_32_Unscaled.Value;

        public static Image Error_32_Half => lazy_Error_32_Half.Value;

        public static Image Error_32_OneAndAHalf => lazy_Error_32_OneAndAHalf.Value;

        public static Image Error_32_Double => lazy_Error_32_Double.Value;

        /// <summary>
        /// Named Error_32WithSize because it follows the group name. IconSize.Default returns
        /// Error_32, and IconSize.Double returns Error_32_Double.
        /// </summary>
        public static Image Error_32WithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.Error_32_Half;
                case IconSize.Default:
                    return Icons.Error_32;
                case IconSize.Unscaled:
                    return Icons.Error_32_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.Error_32_OneAndAHalf;
                case IconSize.Double:
                    return Icons.Error_32_Double;
            }
            // The message names Error_32WithSize, which tells this failure apart from one raised
            // by ErrorWithSize.
            throw new NotSupportedException($"Error_32WithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image Error_32_DarkModeAware => lazy_Error_32_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of the plain Error group, apart from the Error_32 group above.
        /// </summary>
        public static Image Error_Raw => lazy_Error_Raw.Value;

        public static Image Error => lazy_Error.Value;

        public static Image Error_Unscaled => lazy_Error_Unscaled.Value;

        public static Image Error_Half => lazy_Error_Half.Value;

        public static Image Error_OneAndAHalf => lazy_Error_OneAndAHalf.Value;

        public static Image Error_Double => lazy_Error_Double.Value;

        /// <summary>
        /// Reads only the plain Error properties. IconSize.Half gives Error_Half and never
        /// Error_32_Half.
        /// </summary>
        public static Image ErrorWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.Error_Half;
                case IconSize.Default:
                    return Icons.Error;
                case IconSize.Unscaled:
                    return Icons.Error_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.Error_OneAndAHalf;
                case IconSize.Double:
                    return Icons.Error_Double;
            }
            throw new NotSupportedException($"ErrorWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image Error_DarkModeAware => lazy_Error_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of ErrorCheck, forwarded from its field.
        /// </summary>
        public static Image ErrorCheck_Raw => lazy_ErrorCheck_Raw.Value;

        public static Image ErrorCheck => lazy_ErrorCheck.Value;

        public static Image ErrorCheck_Unscaled => lazy_ErrorCheck_Unscaled.Value;

        public static Image ErrorCheck_Half => lazy_ErrorCheck_Half.Value;

        public static Image ErrorCheck_OneAndAHalf => lazy_ErrorCheck_OneAndAHalf.Value;

        public static Image ErrorCheck_Double => lazy_ErrorCheck_Double.Value;

        /// <summary>
        /// Maps the five sizes to the ErrorCheck properties; IconSize.Unscaled gives
        /// ErrorCheck_Unscaled.
        /// </summary>
        public static Image ErrorCheckWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.ErrorCheck_Half;
                case IconSize.Default:
                    return Icons.ErrorCheck;
                case IconSize.Unscaled:
                    return Icons.ErrorCheck_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ErrorCheck_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ErrorCheck_Double;
            }
            throw new NotSupportedException($"ErrorCheckWithSize does not support size {iconSize}");
        }

        public static System.Drawing.Image ErrorCheck_DarkModeAware => lazy_ErrorCheck_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of ErrorContinue.
        /// </summary>
        public static Image ErrorContinue_Raw => lazy_ErrorContinue_Raw.Value;

        public static Image ErrorContinue => lazy_ErrorContinue.Value;

        public static Image ErrorContinue_Unscaled => lazy_ErrorContinue_Unscaled.Value;

        public static Image ErrorContinue_Half => lazy_ErrorContinue_Half.Value;

        public static Image ErrorContinue_OneAndAHalf => lazy_ErrorContinue_OneAndAHalf.Value;

        public static Image ErrorContinue_Double => lazy_ErrorContinue_Double.Value;

        /// <summary>
        /// IconSize.Default gives the plain ErrorContinue, and every value outside the five cases
        /// reaches the throw below.
        /// </summary>
        public static Image ErrorContinueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Icons.ErrorContinue_Half;
                case IconSize.Default:
                    return Icons.ErrorContinue;
                case IconSize.Unscaled:
                    return Icons.ErrorContinue_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ErrorContinue_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ErrorContinue_Double;
            }
            throw new NotSupportedException($"ErrorContinueWithSize does not support size {iconSize}");
        }

        /// <summary>
        /// The dark-mode ErrorContinue image, read directly rather than through the size switch.
        /// </summary>
        public static System.Drawing.Image ErrorContinue_DarkModeAware => lazy_ErrorContinue_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant of ErrorImage, which, like the others, only forwards its field's Value.
        /// </summary>
        public static Image ErrorImage_Raw => lazy_ErrorImage_Raw.Value;

        /// <summary>
        /// ErrorImage and its sized variants below are read by name; the getters add no size check
        /// of their own.
        /// </summary>
        public static Image ErrorImage => lazy_ErrorImage.Value;

        public static Image ErrorImage_Unscaled => lazy_ErrorImage_Unscaled.Value;

        public static Image ErrorImage_Half => lazy_ErrorImage_Half.Value;

        /// <summary>
        /// The OneAndAHalf variant of ErrorImage, returned as its field's Value like every other
        /// property here.
        /// </summary>
        public static Image ErrorImage_OneAndAHalf => lazy_ErrorImage_OneAndAHalf.Value;
    }
}
