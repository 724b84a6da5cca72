/*
 * Holds one billing history entry for a trip, keyed by TripGUID, with its kind, timestamp, note,
 * optional amount and creator. Each setter stores the value and then raises PropertyChanged with
 * the property name, with no check for an unchanged value, so bindings refresh on every
 * assignment.
 */
using System;

namespace SVModel
{
  public class TripBillingHistory : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Members take implicit integer values in declaration order, Created = 0 through
    /// ScheduledAdjustment = 16; inserting a member mid-list renumbers all later ones and changes
    /// what any stored integer means.
    /// </summary>
    public enum BillingHistoryType
    {
      Created,
      Billed,
      ReBilled,
      PartialPayment,
      FullPayment,
      Modified,
      Reconciled,
      Note,
      Denial,
      WriteOff,
      Discount,
      RideReceiptSent,
      RideReceiptFailed,
      AmtBilled,
      AdjustAmtBilled,
      Adjustment,
      ScheduledAdjustment
    }

    private int _TripBillingHistoryId;

    public int TripBillingHistoryId
    {
      get { return _TripBillingHistoryId; }
      set
      {
        _TripBillingHistoryId = value;
        OnPropertyChanged("TripBillingHistoryId");
      }
    }

    private Guid _TripGUID;

    public Guid TripGUID
    {
      get { return _TripGUID; }
      set
      {
        _TripGUID = value;
        OnPropertyChanged("TripGUID");
      }
    }

    private BillingHistoryType _Type;

    public BillingHistoryType Type
    {
      get { return _Type; }
      set
      {
        _Type = value;
        OnPropertyChanged("Type");
      }
    }

    private DateTime _CreDateTime;

    public DateTime CreDateTime
    {
      get { return _CreDateTime; }
      set
      {
        _CreDateTime = value;
        OnPropertyChanged("CreDateTime");
      }
    }

    private string _Note;

    public string Note
    {
      get { return _Note; }
      set
      {
        _Note = value;
        OnPropertyChanged("Note");
      }
    }


    /// <summary>
    /// Nullable, so an entry can carry no amount at all, which is distinct from an amount of 0.
    /// </summary>
    private decimal? _Amount;

    public decimal? Amount
    {
      get { return _Amount; }
      set
      {
        _Amount = value;
        OnPropertyChanged("Amount");
      }
    }

    private string _CreBy;

    public string CreBy
    {
      get { return _CreBy; }
      set
      {
        _CreBy = value;
        OnPropertyChanged("CreBy");
      }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // The null-conditional call reads the event once, so it has the same effect as copying it to
      // a local first.
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }
  }
}
