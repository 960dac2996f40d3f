/*
 * Holds one candidate argument offered for a microflow call: its data type, a parent level and a
 * checked flag that the user can toggle, plus a caption built from the type and level.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.ExportMappings
{
    public class ArgumentItem
    {
        private readonly int levelOfParent;
        private readonly DataType type;
        private bool isChecked;

        public ArgumentItem(int levelOfParent, DataType type)
        {
            this.levelOfParent = levelOfParent;
            this.type = type;
            isChecked = false;
        }

        [UsedImplicitly]
        public int LevelOfParent
        {
            get { return levelOfParent; }
        }

        [UsedImplicitly]
        public DataType Type
        {
            get { return type; }
        }

        [UsedImplicitly]
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        [UsedImplicitly]
        public string Caption
        {
            // The caption is "-" for level 0; otherwise the type is concatenated through its
            // ToString. For example, level 1 gives "T (1 level up)" and level 3 gives "T (3 levels
            // up)", because the "s" is added only above 1.
            get { return levelOfParent != 0 ? "" + type + " (" + levelOfParent + " level" + (levelOfParent > 1 ? "s" : "") + " up)" : "-"; }
        }
    }
}
