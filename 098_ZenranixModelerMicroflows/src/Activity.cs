/*
 * Defines the abstract base for resizable microflow activity shapes, with an 80 by 60 default
 * size. It supplies default Bezier vectors for connection indexes 0 to 3, and subclasses construct
 * through the protected constructor, which forwards the container and middle point to the base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "Activity", SdkName = "Microflows$Activity")]
    public abstract class Activity : MicroflowObject
    {
        private const int DEFAULT_WIDTH = 80;
        private const int DEFAULT_HEIGHT = 60;
        private static readonly Dimensions DEFAULT_SIZE = new Dimensions(DEFAULT_WIDTH, DEFAULT_HEIGHT);

        [Browsable(false)]
        public override bool IsResizable => true;

        /// <summary>
        /// Every vector is half the height (30), including the sideways ones: index 0 gives
        /// (0,-30), 1 gives (30,0), 2 gives (0,30) and 3 gives (-30,0). Any other index yields
        /// Dimensions.Empty.
        /// </summary>
        public override Dimensions DefaultBezierVector(int connIndex)
        {
            switch (connIndex)
            {
                case 0:
                    return new Dimensions(0, -DEFAULT_HEIGHT / 2);
                case 1:
                    return new Dimensions(DEFAULT_HEIGHT / 2, 0);
                case 2:
                    return new Dimensions(0, DEFAULT_HEIGHT / 2);
                case 3:
                    return new Dimensions(-DEFAULT_HEIGHT / 2, 0);
                default:
                    return Dimensions.Empty;
            }
        }

        #region Construction

        protected Activity(IMicroflowObjectCollection container, Location relativeMiddlePoint) : base(container, relativeMiddlePoint) {}

        #endregion //Construction
    }
}
