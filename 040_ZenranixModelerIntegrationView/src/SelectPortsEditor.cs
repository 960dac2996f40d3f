/*
 * Builds a fixed-size "Select Ports" form spec for choosing one port for each WSDL service that
 * defines several ports. CollectControls adds one row per ServicePortInfo, with the service name
 * and a combo box of its ports, and each combo writes its choice straight back into that
 * ServicePortInfo. Cancelling resets every entry to its default, so choices made before Cancel do
 * not survive.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;


namespace Zenranix.Modeler.Integration.View
{
    public class SelectPortsEditor : DefaultFormSpec
    {
        public SelectPortsEditor(IList<ServicePortInfo> portInfos)
        {
            this.portInfos = portInfos;
        }

        public override bool AllowMaximize
        {
            get
            {
                return false;
            }
        }

        public override string Title
        {
            get
            {
                return "Select Ports";
            }
        }

        public override int Width
        {
            get
            {
                return 500;
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("Some services in the WSDL define multiple ports. Please select the ports you want to use." + Environment.NewLine + " ", 0, false);
            // Each iteration adds a two-column table: an auto-expanding name label and a combo box
            // 300 pixels wide.
            foreach (ServicePortInfo item in portInfos)
            {
                ServicePortInfo portInfoClosure = item;
                TableSpec table = grp.AddTable(0);
                table.AddColumn(ColumnWidth.AutoExpand).AddLabel(item.Service.Name, 4, false).WrapText(false);
                // The getter and setter lambdas capture portInfoClosure, so each combo box reads
                // and writes SelectedPortInfo on its own service's entry; the items are shown by
                // their port names.
                table.AddColumn(ColumnWidth.Absolute(300)).AddComboBox(item.Service.Name, item.PortInfos, p => p.Port.Name).Get(() => portInfoClosure.SelectedPortInfo).Set((p) =>
                {
                    portInfoClosure.SelectedPortInfo = p;
                }).ShowLabel(false);
            }

            grp.AddLabel(" ", 0, false);
        }

        public override void OnCancelPressed()
        {
            base.OnCancelPressed();
            // SetDefault runs after the base cancel handling and undoes selections that the combo
            // boxes had already written into the shared list.
            foreach (ServicePortInfo item in portInfos)
            {
                item.SetDefault();
            }
        }

        private readonly IList<ServicePortInfo> portInfos;
    }
}
