/*
 * Builds a fixed three-tier navigation tree: Admin, Data and Reports at the top, their children,
 * and grandchildren under Billing, Customers, Scheduling, Other, Runs and Vehicles. Each child
 * gets its parent through the SVTabItem constructor, and then the parent's ChildLinks is set to
 * the list holding those children, so the links run both ways. Parents are found by list index, so
 * a list must exist before its children are created. Inserting or reordering entries changes which
 * item the later lines attach to. Every instance builds its own fresh tree.
 */
using CymeVel.PopupWindows;
using System.Collections.Generic;


namespace CymeVel.Model
{

    public class AllTabItems
    {
        /// <summary>
        /// Root list. Index 0 is Admin, 1 is Data and 2 is Reports, and the parent lookups below
        /// rely on these positions.
        /// </summary>
        public List<SVTabItem> sVTabItems;
        /// <summary>
        /// Children of Admin. Index 1 (Billing) is the parent of adminBillingChildLinks.
        /// </summary>
        public List<SVTabItem> adminChildLinks;
        public List<SVTabItem> adminBillingChildLinks;
        /// <summary>
        /// Children of Data. Index 0 (Customers), 1 (Scheduling) and 3 (Other) each get their own
        /// child list, while index 2 (Locations) gets none.
        /// </summary>
        public List<SVTabItem> dataChildLinks;
        public List<SVTabItem> dataCustomersChildLinks;
        /// <summary>
        /// Children of Scheduling. Index 0 (Runs) is the parent of the Runs list and index 1
        /// (Vehicles) of the Vehicles list.
        /// </summary>
        public List<SVTabItem> dataSchedulingChildLinks;
        public List<SVTabItem> dataSchedulingRunsChildLinks;
        public List<SVTabItem> dataSChedulingVehiclesChildLinks;
        public List<SVTabItem> dataSchedulingViolationSetsChildLinks;
        public List<SVTabItem> dataOtherChildLinks;
        public List<SVTabItem> reportChildLinks;
        public AllTabItems()
        {
            //Tier 1 side taskbar
            sVTabItems = new List<SVTabItem>() {
            new SVTabItem(null, "Admin", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(null, "Data", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(null, "Reports", true, null, SVTabItem.VisibilityState.Full)
            };


            //Admin Items
            adminChildLinks = new List<SVTabItem>() {
            new SVTabItem(sVTabItems[0], "Employees", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[0], "Billing", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[0], "IP Address Access", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[0], "Profile", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[0], "trip notification setup", true, null, SVTabItem.VisibilityState.Full)
            };
            // Without this assignment Admin would list no children, even though each child already
            // points back to it.
            sVTabItems[0].ChildLinks = adminChildLinks;

            //Admin Child Items
            adminBillingChildLinks = new List<SVTabItem>() {
            new SVTabItem(adminChildLinks[1], "Billing Items", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(adminChildLinks[1], "Funding Sources", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(adminChildLinks[1], "1500 HICF/EDI Setup", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(adminChildLinks[1], "EDI Submission", true, null, SVTabItem.VisibilityState.Full)
            };
            adminChildLinks[1].ChildLinks = adminBillingChildLinks;

            //Data Items
            dataChildLinks = new List<SVTabItem>() {
            new SVTabItem(sVTabItems[1], "Customers", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[1], "Scheduling", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[1], "Locations", true, null, SVTabItem.VisibilityState.Full),
            new SVTabItem(sVTabItems[1], "Other", true, true, SVTabItem.VisibilityState.Full)
            };
            sVTabItems[1].ChildLinks = dataChildLinks;

            //Customer Items
            dataCustomersChildLinks = new List<SVTabItem>() {
            new SVTabItem(dataChildLinks[0], "List", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataChildLinks[0], "Trips", true, true, SVTabItem.VisibilityState.Full),
            };
            dataChildLinks[0].ChildLinks = dataCustomersChildLinks;

            //Scheduling Items
            dataSchedulingChildLinks = new List<SVTabItem>() {
            new SVTabItem(dataChildLinks[1], "Runs", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataChildLinks[1], "Vehicles", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataChildLinks[1], "Violation Sets", true, true, SVTabItem.VisibilityState.Full),
            };
            dataChildLinks[1].ChildLinks = dataSchedulingChildLinks;

            //Scheduling Runs Items
            dataSchedulingRunsChildLinks = new List<SVTabItem>() {
            new SVTabItem(dataSchedulingChildLinks[0], "Template", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataSchedulingChildLinks[0], "Daily", true, true, SVTabItem.VisibilityState.Full)
            };
            dataSchedulingChildLinks[0].ChildLinks = dataSchedulingRunsChildLinks;

            //Scheduling Vehicles
            dataSChedulingVehiclesChildLinks = new List<SVTabItem>() {
            new SVTabItem(dataSchedulingChildLinks[1], "Vehicles(1)", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataSchedulingChildLinks[1], "Space Types", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataSchedulingChildLinks[1], "Capacities", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataSchedulingChildLinks[1], "Speeds", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataSchedulingChildLinks[1], "Groups", true, true, SVTabItem.VisibilityState.Full),
            new SVTabItem(dataSchedulingChildLinks[1], "API", true, true, SVTabItem.VisibilityState.Full)
            };
            dataSchedulingChildLinks[1].ChildLinks = dataSChedulingVehiclesChildLinks;

            // Single-entry list for the Other item at dataChildLinks[3]. Adding an entry before
            // Other in dataChildLinks would move Other off index 3 and attach this list to the
            // wrong item.
            dataOtherChildLinks = new List<SVTabItem>() {
            new SVTabItem(dataChildLinks[3], "Settings", true, true, SVTabItem.VisibilityState.Full)
            };
            dataChildLinks[3].ChildLinks = dataOtherChildLinks;

            //Report
            reportChildLinks = new List<SVTabItem>() {
            new SVTabItem(sVTabItems[2], "Revenue", true, null, SVTabItem.VisibilityState.Full)
            };
            // Reports gets one child, Revenue, and no list is assigned below Revenue, which
            // completes the tree.
            sVTabItems[2].ChildLinks = reportChildLinks;
        }
    }
}
