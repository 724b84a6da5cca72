/*
 * Holds one entry with a RowId, Value, ImportMatch text, Category and HexColor, raising
 * PropertyChanged with the property name after each set; nothing is validated or parsed.
 */
using Newtonsoft.Json;
using System;

namespace SVModel
{
  public class TripOther : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// The Category values: which of the trip's Other, Other1 and OtherMulti lists an entry fills.
    /// </summary>
    public static class TripOtherCarryOver
    {
      /// <summary>
      /// These are plain int constants rather than an enum, so Category accepts any int, including
      /// values outside 0 to 2, without complaint.
      /// </summary>
      public const int CarryOver = 0;
      public const int CarryOver1 = 1;
      public const int CarryOverMulti = 2;
    }
    /// <summary>
    /// Guid.Empty until assigned; nothing here generates an id.
    /// </summary>
    private Guid _RowId;

    public Guid RowId
    {
      get { return _RowId; }
      set { _RowId = value;
        OnPropertyChanged("RowId"); }
    }

    private string _Value;

    public string Value
    {
      get { return _Value; }
      set { _Value = value;
        OnPropertyChanged("Value"); }
    }

    private string _ImportMatch;

    public string ImportMatch
    {
      get { return _ImportMatch; }
      set { _ImportMatch = value;
        OnPropertyChanged("ImportMatch"); }
    }

    private int _Category;

    public int Category
    {
      get { return _Category; }
      set { _Category = value;
        OnPropertyChanged("Category"); }
    }

    /// <summary>
    /// Stored as given; the string is not parsed or checked as a color.
    /// </summary>
    private string _HexColor;

    public string HexColor
    {
      get { return _HexColor; }
      set { _HexColor = value;
        OnPropertyChanged("HexColor"); }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // Copied locally so an unsubscribe after the check cannot null the call.
      System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
      }
    }
  }
}
