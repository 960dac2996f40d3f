/*
 * Holds a choice property's allowed values, a caption function and whether free typing is allowed,
 * and turns each value into display text on request.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    public class ChoicePropertySpec<T> : EditControllerPropertySpec<T>
    {
        private readonly Func<T, LocalizableString> getCaption;

        internal ChoicePropertySpec(LocalizableString name, EditController<T> editController, IEnumerable<T> allowedValues, Func<T, LocalizableString> getCaption, bool allowTyping) : base(name, editController)
        {
            AllowedValues = allowedValues;
            this.getCaption = getCaption;
            AllowTyping = allowTyping;
        }

        public IEnumerable<T> AllowedValues { get; }

        public bool AllowTyping { get; }

        public string GetCaption(T value)
        {
            return (string) getCaption(value);
        }

        /// <summary>
        /// Equivalence also needs the same AllowTyping, because that flag decides which Eto control
        /// the combo controller builds; the allowed values and caption function are not compared.
        /// </summary>
        internal override bool IsEquivalentTo(FormElement element)
        {
            if (!base.IsEquivalentTo(element))
            {
                return false;
            }

            var choicePropertySpec = (ChoicePropertySpec<T>) element;
            return choicePropertySpec.AllowTyping == AllowTyping;
        }
    }
}
