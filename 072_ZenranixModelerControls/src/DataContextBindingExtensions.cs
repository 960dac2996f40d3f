using System;
using System.Linq.Expressions;
using Eto.Forms;

namespace Zenranix.Modeler.Controls
{
    /// <summary>
    /// Binds a control property to a data context property of another type through a pair of
    /// converters. A reverse converter may answer null where the control never writes back; the
    /// source then receives its type's default.
    /// </summary>
    public static class DataContextBindingExtensions
    {
        public static DualBinding<TValue> BindDataContext<TWidget, TContext, TSourceValue, TValue>(
            this TWidget control,
            Expression<Func<TWidget, TValue>> controlProperty,
            Expression<Func<TContext, TSourceValue>> sourceProperty,
            Func<TSourceValue, TValue> toValue,
            Func<TValue, object> fromValue,
            DualBindingMode mode = DualBindingMode.TwoWay)
            where TWidget : IBindable
        {
            var dataContextBinding = Binding.Property(sourceProperty)
                .Convert(toValue, value => fromValue(value) is TSourceValue sourceValue ? sourceValue : default);
            return control.BindDataContext(controlProperty, dataContextBinding, mode);
        }
    }
}
