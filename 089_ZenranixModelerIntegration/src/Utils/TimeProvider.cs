/*
 * Global clock access: creates a DefaultTimeProvider on first read, and setting null restores that
 * default on the next read.
 */
namespace Zenranix.Modeler.Integration.Utils
{
    public static class TimeProvider
    {
        private static ITimeProvider instance;

        public static ITimeProvider Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new DefaultTimeProvider();
                }
                return instance;
            }
            set{ instance = value;}
        }
    }
}
