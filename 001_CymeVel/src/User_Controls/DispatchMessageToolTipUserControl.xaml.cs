/*
 * Fills a five-row grid with the pending dispatch messages of the SchRun held in DataContext. The
 * grid is redrawn at load and on every property change of that run. The rows are the named
 * TextBlocks tbTime0 to tbTime4 and tbMsg0 to tbMsg4 inside gridText.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CymeVel.User_Controls
{
    public partial class DispatchMessageToolTipUserControl : UserControl
    {
        public DispatchMessageToolTipUserControl()
        {
            // Required to initialize variables
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(DispatchMessageToolTipUserControl_Loaded);
        }

        private void DispatchMessageToolTipUserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ((CymeVel.Model.SchRun)this.DataContext).PropertyChanged += schRun_PropertyChanged;
            this.CreateControl();
        }

        void schRun_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.CreateControl();
        }

        private void CreateControl()
        {
            Model.SchRun schrun = (CymeVel.Model.SchRun)this.DataContext;

            if (schrun.PendingMessages.Count > 0)
            {
                // Example: with three pending messages, rows 0 to 2 get their time and text. For
                // rows 3 and 4 the indexer throws, the empty catch leaves time and msg empty, and
                // those rows are blanked in normal black.
                for (int i = 0; i < 5; i++)
                {
                    string time = string.Empty;
                    string msg = string.Empty;
                    bool isService = false;
                    try
                    {
                        SVModel.MDCDispatchMessage pmsg = schrun.PendingMessages[i];
                        time = pmsg.MessageDateTime.ToShortTimeString();
                        msg = pmsg.MessageText;
                        isService = (pmsg.ServiceId.HasValue) ? true : false;
                    }
                    catch { }
                    TextBlock tb = (TextBlock)gridText.FindName("tbTime" + i.ToString());
                    TextBlock tbMsg = (TextBlock)gridText.FindName("tbMsg" + i.ToString());
                    // Messages that carry a ServiceId are shown blue and italic; all others are
                    // black and upright.
                    tbMsg.FontStyle = tb.FontStyle = (isService) ? FontStyles.Italic : FontStyles.Normal;
                    tb.Foreground = tbMsg.Foreground = ((isService) ? new SolidColorBrush(Colors.Blue) : new SolidColorBrush(Colors.Black));
                    tb.Text = time;
                    tbMsg.Text = msg;
                }
            }
        }
    }
}
