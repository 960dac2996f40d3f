/*
 * A find query that lists every persistent "new" button in the grids of forms in user modules.
 * PerformQuery goes through each user module's form documents and takes every grid in each form.
 * It keeps the GridNewButton items on a grid's control bar whose IsPersistent is set. It adds one
 * result per button, labelled with its type and name. The project is required at construction and
 * kept for the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons
{
    internal class FindPersistentNewButtons : FindQueryBase
    {
        public override string SearchText
        {
            get { return "persistent new buttons"; }
        }

        public FindPersistentNewButtons([NotNull] IProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            this.project = project;
        }

        public override FindResultSet PerformQuery()
        {
            FindResultSet set = new FindResultSet("Element");

            // Only modules in the User category are searched.
            IEnumerable<FormBase> forms = project.GetModules(ModuleCategory.User).SelectMany(module => FolderUtil.GetDocuments<FormBase>(module, false));

            foreach (FormBase form in forms)
            {
                // Each result keeps both the form and the button.
                foreach (GridNewButton button in form.GetAllStorageObjects<Grid>().SelectMany(grid => grid.ControlBar.Items.OfType<GridNewButton>()).Where(button => button.IsPersistent))
                {
                    set.Add(new FindResult(form, button, Description.TypeAndName(button)));
                }
            }

            return set;
        }

        private readonly IProject project;
    }
}
