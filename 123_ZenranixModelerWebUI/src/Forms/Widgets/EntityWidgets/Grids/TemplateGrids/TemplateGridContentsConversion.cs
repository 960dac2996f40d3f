/*
 * One-time conversion that sets the ID of each template grid's Contents to a value GuidUtil.Create
 * computes from the grid's own ID and the text "Contents".
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids
{
    internal class TemplateGridContentsConversion: OneTimeConversionBase
    {
        public override string Name
        {
            get { return "TemplateGridContentsConversion"; }
        }

        public override void Convert(IProject project)
        {
            foreach (var templateGrid in project.GetAllStorageObjects<TemplateGrid>())
            {
                templateGrid.Contents.ID = GuidUtil.Create(templateGrid.ID, "Contents");
            }
        }
    }
}
