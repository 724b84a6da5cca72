/*
 * Pairs a space type with a nullable count; only Count raises PropertyChanged.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace SchAlgoLib.Model
{
    public  class NSpaceTypeCount : ISpaceTypeCount,INotifyPropertyChanged
    {
        /// <summary>
        /// SpaceType is an auto-property, so replacing it sends no PropertyChanged. Its Required
        /// attribute is checked only by a validator.
        /// </summary>
        [Required]
        public NSpaceType SpaceType { get; set; }
        private int? _count;
        /// <summary>
        /// A null Count leaves the count unset, which is distinct from 0.
        /// </summary>
        public int? Count
        {
            get { return this._count; }
            set {
                this._count = value;
                OnPropertyChanged("Count");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
