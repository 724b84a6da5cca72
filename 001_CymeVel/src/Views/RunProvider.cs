/*
 * Supplies the current schedule control's runs in a new observable collection, leaving out
 * canceled runs and sorting by run name.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Controls;
using CymeVel.Model;

namespace CymeVel.Views
{
    public class RunProvider
    {
        /// <summary>
        /// Each read builds a new collection, so later changes to the source run list show only
        /// after the property is read again.
        /// </summary>
        public ObservableCollection<SchRun> RunList
        {
            get
            {
                var runs = new ObservableCollection<SchRun>();
                IList<SchRun> activeRuns = ((App)System.Windows.Application.Current).CurSchControl.RunList.Where(x => !x.IsCanceled).OrderBy(x => x.RunName).ToList();
                foreach (SchRun sr in activeRuns)
                {
                    runs.Add(sr);
                }
                return runs;
            }
        }
    }
}
