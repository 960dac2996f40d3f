/*
 * Generic bases for parameter types that wrap a single MxType. The definition matches a
 * BasicParameterType whose type has exactly the runtime class T, and builds new ones around a
 * fresh T from CreateType. The view takes its caption from T and exposes the wrapped type cast to
 * T.
 */
using System;
using Zenranix.Modeler.UIFramework;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    public abstract class BasicParameterTypeDefinition<T> : DefaultParameterTypeDefinition<BasicParameterType, BasicCodeActionParameterValue>
        where T : MxType
    {
        /// <summary>
        /// Sealed, so subclasses narrow matching through the MxType overload instead.
        /// </summary>
        protected sealed override bool IsForInternal(BasicParameterType parameterType)
        {
            return IsForInternal(parameterType.Type);
        }

        protected virtual bool IsForInternal(MxType otherType)
        {
            // An exact type comparison, so an instance of a subclass of T does not match.
            return typeof(T) == otherType.GetType();
        }

        protected sealed override BasicParameterType CreateParameterTypeInternal(ICodeActionParameter container)
        {
            return new BasicParameterType(container, CreateType());
        }

        protected abstract T CreateType();
    }

    internal abstract class BasicParameterTypeView<T> : DefaultParameterTypeView<BasicParameterType> where T : MxType
    {
        protected BasicParameterTypeView(BasicParameterType parameterType) : base(parameterType)
        {
        }

        public override string Caption => MxTypeUtil.GetCaption(typeof(T));

        /// <summary>
        /// The cast throws InvalidCastException if the wrapped type is not a T.
        /// </summary>
        protected T Type => (T)ParameterType.Type;
    }
}
