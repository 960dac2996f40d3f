/*
 * Declares an enumeration whose only member is Get.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
    public enum Method
    {
        /// <summary>
        /// As the first member, Get is zero and the default value.
        /// </summary>
        Get
    }
}
