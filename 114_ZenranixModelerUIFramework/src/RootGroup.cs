/*
 * Top-level group of a form's element tree. It can validate the elements against a target, prune
 * empty subgroups and empty tab pages, and list the editable controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    internal class RootGroup: GroupBase
    {
        /// <summary>
        /// Every element's Check adds its messages to one list. If any message is collected, all of
        /// them are thrown together, joined by newlines.
        /// </summary>
        internal void Validate(Target target)
        {
            var errors = new List<LocalizableString>();
            CheckGetterPresence(target, errors);
            if (errors.Count > 0)
            {
                throw new InvalidOperationException(
                        errors.Separated(Environment.NewLine));
            }
        }

        public void RemoveEmptyElements()
        {
            RemoveEmptyElements(this);
        }

        /// <summary>
        /// Works depth-first. Nested groups are pruned before their parent is checked, so a group
        /// that held only empty groups is removed as well. Looping over a copy allows removal
        /// during the loop.
        /// </summary>
        private static void RemoveEmptyElements(IGroup grp)
        {
            foreach (var element in grp.Elements.ToList())
            {
                foreach (var comp in element.Groups)
                {
                    RemoveEmptyElements(comp);
                }

                if (element is IGroup && !element.GetChildElements().Any())
                {
                    grp.Elements.Remove(element);
                }

                // Empty pages are dropped first. A tab control whose pages were all empty is then
                // removed itself.
                if (element is TabControlSpec tabControl)
                {
                    foreach (var page in tabControl.Pages.ToList())
                    {
                        if (page.Elements.Count == 0)
                        {
                            tabControl.Pages.Remove(page);
                        }
                    }

                    if (tabControl.Pages.Count == 0)
                    {
                        grp.Elements.Remove(tabControl);
                    }
                }
            }
        }

        private void CheckGetterPresence(Target target, List<LocalizableString> errors)
        {
            this.ForEach<FormElement>(target, p => p.Check(errors));
        }

        /// <summary>
        /// Collects, in traversal order, every element under this group that is an editable control
        /// for the target.
        /// </summary>
        internal virtual List<IEditableControl> GetAllControlSpecs(Target target)
        {
            var ctrls = new List<IEditableControl>();
            this.ForEach<IEditableControl>(target, ctrls.Add);
            return ctrls;
        }
    }
}
