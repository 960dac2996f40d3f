/*
 * Guard helpers that throw ArgumentNullException for a null object, or ArgumentException for a
 * null or empty string, using the given name; whitespace-only strings pass.
 */
using System;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public static class Assert
    {
        public static void IsNotNull(object? obj, string objName)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(objName);
            }
        }

        public static void IsNotNullOrEmpty(string? str, string objName)
        {
            if(string.IsNullOrEmpty(str))
            {
                throw new ArgumentException($"{objName} is empty or null");
            }
        }
    }
}
