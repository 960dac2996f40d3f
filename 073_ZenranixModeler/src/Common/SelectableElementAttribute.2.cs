/*
 * Data-less marker for classes, inherited by subclasses and allowed once per class.
 */
using System;

namespace Zenranix.Modeler.Common
{
  [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
  public class SelectableElementAttribute : Attribute
  {
    public SelectableElementAttribute()
    {
    }
  }
}
