/*
 * Names an object being moved by its Guid alone; unlike the create and delete items, it defines no
 * equality comparison.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectMoveItem
    {
        #region --- Properties ---

        private readonly Guid id;

        public ObjectMoveItem(Guid id)
        {
            this.id = id;
        }

        public Guid ID
        {
            get { return id; }
        }

        #endregion
    }
}
