/*
 * Holds one funding source entry and reports every property assignment through PropertyChanged.
 * Each setter stores the value first and then raises the event with the property's name, so a
 * handler that reads the property already sees the new value. The event fires even when the
 * assigned value equals the old one.
 */
using System.ComponentModel;

namespace SVModel
{
    public class BrokerageFundingSource : INotifyPropertyChanged
    {
        private int _FundingSouceId;
        public int FundingSouceId
        {
            get { return _FundingSouceId; }
            set { _FundingSouceId = value; OnPropertyChanged("FundingSouceId"); }
        }
        private string _FundingSouceName;
        public string FundingSouceName
        {
            get { return _FundingSouceName; }
            set { _FundingSouceName = value; OnPropertyChanged("FundingSouceName"); }
        }
        private string _ProviderName;
        public string ProviderName
        {
            get { return _ProviderName; }
            set { _ProviderName = value; OnPropertyChanged("ProviderName"); }
        }
        private bool _Selected;
        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // The local copy stops a handler removed between the check and the call from causing a
            // null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

   }
}
