/*
 * Gives derived entities one shared PropertyChanged event and a helper that raises it with a
 * caller-chosen sender, which need not be this instance.
 */
namespace SVModel
{
    public abstract class EntityBase : System.ComponentModel.INotifyPropertyChanged
    {
        protected void PropertyChangedHandler(EntityBase sender, string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
