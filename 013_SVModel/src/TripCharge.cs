/*
 * Holds one charge line on a trip: the trip, funding source and billing item it belongs to, rate,
 * quantity and extended amount, codes, modifiers and authorization number. Every setter stores the
 * value then raises PropertyChanged with its property name, and no setter validates or derives
 * anything. The DataAnnotations attributes take effect only when a validator or a framework that
 * reads them inspects the object, not on assignment.
 */
using Newtonsoft.Json;
using SchAlgoLib.Model;
using System;
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
  public class TripCharge : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// The only 64-bit key here; the linked ids are int.
    /// </summary>
    private long _TripChargeId;
    public long TripChargeId
    {
      get
      {
        return _TripChargeId;
      }
      set
      {
        _TripChargeId = value;
        OnPropertyChanged("TripChargeId");
      }
    }

    private Guid _TripGUID;
    public Guid TripGUID
    {
      get
      {
        return _TripGUID;
      }
      set
      {
        _TripGUID = value;
        OnPropertyChanged("TripGUID");
      }
    }

    private int _FundingSourceBillingId;
    public int FundingSourceBillingId
    {
      get
      {
        return _FundingSourceBillingId;
      }
      set
      {
        _FundingSourceBillingId = value;
        OnPropertyChanged("FundingSourceBillingId");
      }
    }

    private int _FundingSourceId;
    public int FundingSourceId
    {
      get
      {
        return _FundingSourceId;
      }
      set
      {
        _FundingSourceId = value;
        OnPropertyChanged("FundingSourceId");
      }
    }


    private int _BillingItemId;
    public int BillingItemId
    {
      get
      {
        return _BillingItemId;
      }
      set
      {
        _BillingItemId = value;
        OnPropertyChanged("BillingItemId");
      }
    }

    /// <summary>
    /// Rate and ExtAmount are decimal while Qty is double, so computing a total needs a cast, e.g.
    /// Rate 2.50m times (decimal)Qty with Qty 4.0 gives 10.00; ExtAmount is not recomputed here
    /// when Rate or Qty change, so whoever sets them must keep it consistent.
    /// </summary>
    private decimal _Rate;
    [Required]
    public decimal Rate
    {
      get
      {
        return _Rate;
      }
      set
      {
        _Rate = value;
        OnPropertyChanged("Rate");
      }
    }

    private double _Qty;
    [Required]
    public double Qty
    {
      get
      {
        return _Qty;
      }
      set
      {
        _Qty = value;
        OnPropertyChanged("Qty");
      }
    }

    private decimal _ExtAmount;
    [Required]
    public decimal ExtAmount
    {
      get
      {
        return _ExtAmount;
      }
      set
      {
        _ExtAmount = value;
        OnPropertyChanged("ExtAmount");
      }
    }

    /// <summary>
    /// MaxLength is not enforced by the setter: a longer string is stored and only fails when the
    /// object is validated.
    /// </summary>
    private string _ProcedureCode;
    [MaxLength(256)]
    public string ProcedureCode
    {
      get
      {
        return _ProcedureCode;
      }
      set
      {
        _ProcedureCode = value;
        OnPropertyChanged("ProcedureCode");
      }
    }

    private string _Description;
    [MaxLength(256)]
    public string Description
    {
      get
      {
        return _Description;
      }
      set
      {
        _Description = value;
        OnPropertyChanged("Description");
      }
    }

    /// <summary>
    /// Required on a string rejects null, empty and whitespace-only values by default during
    /// validation, and MaxLength caps it at 50 characters.
    /// </summary>
    private string _Unit;
    [Required]
    [MaxLength(50)]
    public string Unit
    {
      get
      {
        return _Unit;
      }
      set
      {
        _Unit = value;
        OnPropertyChanged("Unit");
      }
    }

    private bool _IsCopay;
    public bool IsCopay
    {
      get
      {
        return _IsCopay;
      }
      set
      {
        _IsCopay = value;
        OnPropertyChanged("IsCopay");
      }
    }

    /// <summary>
    /// Nullable, so no free quantity (null) is distinguishable from a free quantity of 0.
    /// </summary>
    private double? _FreeQty;
    public double? FreeQty
    {
      get
      {
        return _FreeQty;
      }
      set
      {
        _FreeQty = value;
        OnPropertyChanged("FreeQty");
      }
    }

    private string _AuthNo;
    [MaxLength(50)]
    public string AuthNo
    {
      get
      {
        return _AuthNo;
      }
      set
      {
        _AuthNo = value;
        OnPropertyChanged("AuthNo");
      }
    }

    private string _Modifier;
    public string Modifier
    {
      get
      {
        return _Modifier;
      }
      set
      {
        _Modifier = value;
        OnPropertyChanged("Modifier");
      }
    }

    /// <summary>
    /// Modifier and Modifier1 are separate, independent fields; setting one never touches the
    /// other.
    /// </summary>
    private string _Modifier1;

    public string Modifier1
    {
      get
      {
        return _Modifier1;
      }
      set
      {
        _Modifier1 = value;
        OnPropertyChanged("Modifier1");
      }
    }

    /// <summary>
    /// Nullable, so an unset precision (null) is distinct from 0.
    /// </summary>
    private int? _MileagePrecision;
    public int? MileagePrecision
    {
      get { return _MileagePrecision; }
      set
      {
        _MileagePrecision = value;
        OnPropertyChanged("MileagePrecision");
      }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // A local copy keeps a subscriber that unsubscribes after the null check from causing a null
      // reference.
      System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
      }
    }
  }
}
