/*
 * Puts a ScheduleControl in its Scheduling context on this page and drives it through events: a
 * refresh click refetches the schedule, and each finished schedule load rebuilds the control's
 * grids. The control gets its own LocalServiceBusTool, which wraps the App's shared service bus
 * tool, and it starts loading only after its handlers are attached and it sits in LayoutRoot.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;

namespace CymeVel.Views
{
    /// <summary>
    /// The Schedules tab: the schedule control in its scheduling context, planning a chosen day.
    /// </summary>
    public partial class Schedule11 : Page
    {
        ScheduleControl _schControl;
        LocalServiceBusTool _localServiceBusTool;

        public Schedule11()
        {
            InitializeComponent();

            App app = (App)Application.Current;
            // ToList gives the holder its own lists, so later adds or removals in the App's space
            // type, funding source and trip-other collections do not reach it.
            TripFilterHolder tfHolder = new TripFilterHolder(app.SpaceTypes.ToList(), app.ActiveFundingSourceList.ToList(), app.TripOtherList.ToList());
            _schControl = new ScheduleControl(ScheduleControl.Context.Scheduling, tfHolder);
            // Planning has no run status filter, so every run is shown.
            _schControl.RunConformsToFilters = run => true;
            _schControl.LocalServiceBusTool = _localServiceBusTool = new LocalServiceBusTool(app.ServiceBusTool);
            // SetLocalServiceBus comes after the assignment on the line above, so the control
            // already holds the local tool when it sets up its bus.
            _schControl.SetLocalServiceBus();
            _schControl.OnRefreshClick += _schControl_OnRefreshClick;
            _schControl.OnLoadScheduleComplete += _schControl_OnLoadScheduleComplete;
            LayoutRoot.Children.Add(_schControl);
            // InitLoad runs last, after both handlers are attached and the control is in the
            // visual tree.
            _schControl.InitLoad();
        }

        private void _schControl_OnRefreshClick(object sender)
        {
            _schControl.GetSchedule();
        }

        private void _schControl_OnLoadScheduleComplete(object sender)
        {
            _schControl.InitDataGrids();
        }
    }
}
