/*
 * Stores a page element's screen-reader title and description as client templates and validates
 * them. Each template sits in an UndoAware wrapper that is built with this object as its owner.
 * Check adds an error when the element is inside a web document. It then runs each template's own
 * check with false. Both setters reject null and make the new template's Container point back to
 * this object.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Pages
{
    [ModelClass("Forms", "AccessibilitySettings", SdkName = "Pages$AccessibilitySettings")]
    public sealed class AccessibilitySettings : DocumentObject<IDocumentObject>
    {
        private readonly UndoAware<ClientTemplate> _screenReaderDescription;
        
        private readonly UndoAware<ClientTemplate> _screenReaderTitle;
        
        [ModelProperty("Accessible", RetentionType.Ignore)]
        public bool OldAccessible { get; set; }
        
        public void Check(IProblems problems)
        { 
            if (this.InsideWebDocument())
            {
                // The error does not return early, so both templates are still checked and can add
                // further problems.
                problems.AddError(ProblemDescriptions.CE6022__NATIVE_ACCESSIBILITY_CANNOT_BE_USED_INSIDE_WEB_PAGES).At(this);
            }
            
            this.ScreenReaderDescription.Check(problems, false);
            this.ScreenReaderTitle.Check(problems, false);
        }
        
        public AccessibilitySettings(IDocumentObject container) : base(container)
        {
            // Each template starts as a fresh ClientTemplate owned by this object, so the getters
            // never return null.
            _screenReaderDescription = new UndoAware<ClientTemplate>(this, new ClientTemplate(this), false);
            _screenReaderTitle = new UndoAware<ClientTemplate>(this, new ClientTemplate(this), false);
        }
        
        [ModelProperty("ScreenReaderDescription", RetentionType.Model, SdkName = "screenReaderDescription")]
        public ClientTemplate ScreenReaderDescription
        {
            get => _screenReaderDescription.Value;
            set
            {
                if (value == null) {
                    throw new ArgumentNullException(nameof(value));
                }
                _screenReaderDescription.Value = value;
                // Container is reassigned after the value is stored, so a template that was built
                // for another owner ends up owned by this object.
                value.Container = this;
            }
        }
        
        [ModelProperty("ScreenReaderTitle", RetentionType.Model, SdkName = "screenReaderTitle")]
        public ClientTemplate ScreenReaderTitle
        {
            get => _screenReaderTitle.Value;
            set
            {
                if (value == null) {
                    throw new ArgumentNullException(nameof(value));
                }
                _screenReaderTitle.Value = value;
                value.Container = this;
            }
        }
    }
}
