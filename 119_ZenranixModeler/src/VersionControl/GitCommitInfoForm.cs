/*
 * Dialog spec that asks for a Git author name and email. Each text box reads and writes Username
 * or Email through its Get/Set callbacks, and its validator returns a blocking error when the
 * value is null, empty or only whitespace, and null otherwise.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.VersionControl
{
    internal class GitCommitInfoForm : DefaultFormSpec
    {
        /// <summary>
        /// Both properties stay null until the user types into the bound text box.
        /// </summary>
        public string? Username { get; private set; }
        public string? Email { get; private set; }

        public override string Title
        {
            get { return "Commit Info"; }
        }

        public override int Width
        {
            get { return 500; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("Please enter author and email. We will save them into the Git global configuration." + Environment.NewLine + "You can access them from: Edit > Preferences > Version Control > Git", 0, false);

            var grpPersonalInfo = grp.AddGroupBox("Personal Information");

            grpPersonalInfo.AddTextBox("Author", null, true)
               .Get(() => Username)
               .Set(v => Username = v)
               .Validate(() =>
               {
                   // Trimming first means a name made only of spaces is rejected the same way as
                   // an empty one.
                   if (string.IsNullOrEmpty(Username?.Trim()))
                   {
                       return Validation.BlockingError("Please enter a name for the author");
                   }

                   return null;
               });

            grpPersonalInfo.AddTextBox("Email", null, true)
                .Get(() => Email)
                .Set(v => Email = v)
                .Validate(() =>
                {
                    if (string.IsNullOrEmpty(Email?.Trim()))
                    {
                        return Validation.BlockingError("Please enter an email");
                    }

                    return null;
                });
        }
    }
}
