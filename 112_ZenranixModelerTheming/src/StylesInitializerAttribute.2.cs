using System;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
  /// <summary>
  /// Marks a class that holds styles to be initialized through its 'Init' method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
  public sealed class StylesInitializerAttribute : Attribute
  {
    /// <summary>
    /// Looks up the public static parameter-less function Init on the type.
    ///   After finding it will invoke style function init.
    /// </summary>
    /// <param name="type"> The type. </param>
    /// <exception cref="System.TypeLoadException">
    /// If the type has no public static parameter-less 'Init' method.
    /// </exception>
    public static void Initialize(Type type)
    {
      // Only a public static Init with no parameters matches; overloads taking arguments are
      // ignored.
      MethodInfo method = type.GetMethod("Init", BindingFlags.Public | BindingFlags.Static, null, new Type[0], null);

      if (method == null)
      {
        throw new TypeLoadException("The type '" + type.FullName + "' is not supported by the 'Styling' attribute. Styling classes should contain a public static parameter-less 'Init' method.");
      }

      // Exceptions thrown by Init arrive wrapped in TargetInvocationException; each call runs Init
      // again.
      method.Invoke(null, new object[0]);
    }
  }
}
