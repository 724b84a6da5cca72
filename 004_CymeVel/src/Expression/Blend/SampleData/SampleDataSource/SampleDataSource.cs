using System.ComponentModel;

namespace Expression.Blend.SampleData.SampleDataSource
{
    // To significantly reduce the sample data footprint in your production application, you can set
    // the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
    #if DISABLE_SAMPLE_DATA
    #else
    public class SampleDataSource : INotifyPropertyChanged
    {
        private string _DriverNameSummary = string.Empty;
        public string DriverNameSummary
        {
            get
            {
                return this._DriverNameSummary;
            }
            set 
            { 
                if (this._DriverNameSummary != value)
                {
                    this._DriverNameSummary = value;
                    OnPropertyChanged("DriverNameSummary");
                }
            }
        }

        public SampleDataSource()
        {
            try
            {
                System.Uri resourceUri = new System.Uri("/CymeVel;component/SampleData/SampleDataSource/SampleDataSource.xaml", System.UriKind.RelativeOrAbsolute);
                System.Windows.Application.LoadComponent(this, resourceUri);
            } 
            catch
            {
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    #endif
}
