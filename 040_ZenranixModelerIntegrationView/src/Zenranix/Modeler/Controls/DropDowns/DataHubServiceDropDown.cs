/*
 * Drop-down that is typed for `DataHubServiceDropDownModel` items. The `Eto.Handler` attribute
 * ties it to a platform handler, which the constructor asks to set up its bindings. `DataStore`
 * and `SelectedValue` hide the untyped base members with casting wrappers.
 */
using Eto.Forms;
using Zenranix.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.DropDowns
{
    [Eto.Handler(typeof(DataHubServiceDropDownHandler))]
    public class DataHubServiceDropDown : DropDown
    {
        public new IEnumerable<DataHubServiceDropDownModel> DataStore
        {
            // The getter casts the base store. If the store was assigned items of another type
            // through the base class, this cast throws.
            get => (IEnumerable<DataHubServiceDropDownModel>)base.DataStore;
            set => base.DataStore = value;
        }
        public new DataHubServiceDropDownModel SelectedValue
        {
            get => (DataHubServiceDropDownModel)base.SelectedValue;
            set => base.SelectedValue = value;
        }
        DataHubServiceDropDownHandler Handler => (DataHubServiceDropDownHandler)base.Handler;

        public DataHubServiceDropDown()
        {
            // Runs after the base constructor has created the handler, so bindings are set up
            // before any data is assigned.
            Handler.InitBindings();
        }
        public interface DataHubServiceDropDownHandler : IHandler
        {
            void InitBindings();
        }
    }
}
