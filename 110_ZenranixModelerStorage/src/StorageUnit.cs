/*
 * Base for storage objects that sit inside a container unit and carry conflict state. The
 * constructor stores the container, starts with no tree conflict and an empty contents-conflict
 * list. The debugger display prefixes the container chain to the base text, joined by " > ".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.Storage
{
    public abstract class StorageUnit : StorageObject, IStorageUnit
    {
        protected StorageUnit(IStorageUnit container) {
            StorageContainer = container;
            TreeConflict = TreeConflictType.None;
            ContentsConflicts = new List<ContentsConflictItem>();
        }

        [Browsable(false)]
        public virtual IStorageUnit StorageContainer { get; set; }

        [Browsable(false)]
        public TreeConflictType TreeConflict { get; set; }

        [Browsable(false)]
        public List<ContentsConflictItem> ContentsConflicts { get; private set; }

        public override string DebuggerDisplay {
            get {
                string containerDisplay;
                
                try {
                    IStorageUnit container = StorageContainer;
                    // A container equal to this object is skipped so the display does not recurse
                    // forever. An exception from the container getter is shown as text instead of
                    // breaking the display.
                    containerDisplay = container != null && container != this ? container.DebuggerDisplay : "";
                } catch (Exception ex) {
                    containerDisplay = "(Container threw: '" + ex.Message + "')";
                }
                
                if (!String.IsNullOrEmpty(containerDisplay)) {
                    return containerDisplay + " > " + base.DebuggerDisplay;
                }
                
                return base.DebuggerDisplay;
            }
        }
    }
}
