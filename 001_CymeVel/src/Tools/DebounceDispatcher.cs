using System;
using System.Windows.Threading;

namespace CymeVel.Tools
{
    public class DebounceDispatcher
    {
        private DispatcherTimer timer;
        /// <summary>
        /// Starts a year in the past, so the first Throttle call runs after the full interval.
        /// </summary>
        private DateTime timerStarted { get; set; } = DateTime.UtcNow.AddYears(-1);

        public void Debounce(int interval, Action<object> action,
            object param = null,
            DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
            Dispatcher disp = null)            
        {
            // kill pending timer and pending ticks
            timer?.Stop();
            timer = null;
                        
            if (disp == null)
                disp = Dispatcher.CurrentDispatcher;
            
            // timer is recreated for each event and effectively
            // resets the timeout. Action only fires after timeout has fully
            // elapsed without other events firing in between
            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, 
                (s, e) =>  
                {
                    // A null timer means a newer call has replaced this one, so a tick that was
                    // already queued does nothing.
                    if (timer == null)
                        return;
                    
                    timer?.Stop();
                    timer = null;
                    action.Invoke(param);
                }, disp);

            timer.Start();
        }

        public void Throttle(int interval, Action<object> action, 
            object param = null,
            DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
            Dispatcher disp = null)
        {
            // kill pending timer and pending ticks 
            timer?.Stop();
            timer = null;

            if (disp == null)
                disp = Dispatcher.CurrentDispatcher;

            var curTime = DateTime.UtcNow;

            // if timeout is not up yet - adjust timeout to fire 
            // with potentially new Action parameters           
            if (curTime.Subtract(timerStarted).TotalMilliseconds < interval)
                interval -= (int) curTime.Subtract(timerStarted).TotalMilliseconds;
            else
                // The start time is only reset when a new window begins, so steady calls
                // do not push the deadline forward.
                timerStarted = curTime;
                          
            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, (s, e) =>
            {
                if (timer == null)
                    return;

                timer?.Stop();
                timer = null;
                action.Invoke(param);
            }, disp);

            timer.Start();
        }
    }
}
