/*
 * Pairs an integer Id with a Name as a bindable object; each setter stores the value and raises
 * PropertyChanged with the matching property name, even when the value is unchanged.
 */
namespace SVModel
{
    public class SVGeneric : System.ComponentModel.INotifyPropertyChanged
    {
        private int _Id;
        public int Id { get { return _Id; } set { _Id = value; OnPropertyChanged("Id"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
