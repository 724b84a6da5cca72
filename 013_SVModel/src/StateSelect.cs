/*
 * Holds one selectable item, a State string with a Selected flag, and raises PropertyChanged with
 * the property's name after every set, even when the new value equals the old one.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
  public class StateSelect : System.ComponentModel.INotifyPropertyChanged
  {

    private bool _Selected;
    private string _State;

    public bool Selected
    {
      get
      {
        return _Selected;
      }
      set
      {
        _Selected = value;
        OnPropertyChanged("Selected");
      }
    }


    public string State
    {
      get
      {
        return _State;
      }
      set
      {
        _State = value;
        OnPropertyChanged("State");
      }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // Copying the event into a local means a subscriber removed between the null check and the
      // call cannot cause a null reference.
      System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
      }
    }
  }
}
