/*
 * Builds the billing charges for one trip from a set of funding-source billing items.
 * GetTripCharges takes items that match the trip's space type and service date. It first uses
 * default items, optionally limited to a time-of-day window, then non-default items whose
 * description starts with a given prefix. Each item that passes the mileage-limit test becomes a
 * TripCharge through CreateRCharge, which computes quantity and amount in CalcCharge. When the
 * trip carries a fixed TripCharge, an "IMPORT ADJUSTMENT" line is appended so the total matches
 * it. Mileage rounding uses the item's own precision when set, else the static MileagePrecision
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using SVModel;

namespace SVManager
{
	public class ChargeTool
	{
		public ObservableCollection<FundingSourceBillingItem> BillingItems { get; }
		/// <summary>
		/// Static, so the value set by the most recent constructor that took a precision applies to
		/// every ChargeTool and to the static helpers.
		/// </summary>
		public static int MileagePrecision { get; set; }

		/// <summary>
		/// Overwrites the shared MileagePrecision for instances created earlier too.
		/// </summary>
		public ChargeTool(ObservableCollection<FundingSourceBillingItem> billingItems, int mileagePrecision)
		{
			this.BillingItems = billingItems;
			MileagePrecision = mileagePrecision;
		}

		/// <summary>
		/// Leaves the shared MileagePrecision as it stands, so it keeps whatever an earlier
		/// constructor set.
		/// </summary>
		public ChargeTool(ObservableCollection<FundingSourceBillingItem> billingItems)
		{
			this.BillingItems = billingItems;
		}

		/// <summary>
		/// Uses this instance's BillingItems; GetTripCharges1 follows the same steps for a list
		/// chosen by funding source id.
		/// </summary>
		public ObservableCollection<TripCharge> GetTripCharges(NSchTrip schTrip, string nonDefaultMatch)
		{
			var retList = this.GetTripCharges(schTrip, this.BillingItems, nonDefaultMatch);

			// The charges computed above stay in retList; CalculateImportAdjustmentCharge can only
			// append one more line for the difference.
			if (schTrip.TripCharge.HasValue)
			{
				// Do not use other charges, only the import adjust charge if trip requires the import adjustment.

				var importAdjustmentCharge = (from c in this.BillingItems
											  where c.SpaceType == schTrip.SpaceType &&
											  c.Description.ToUpper() == "IMPORT ADJUSTMENT"
											  select c).FirstOrDefault();

				// The description match ignores case via ToUpper, and only the first matching item
				// is used; with none, no adjustment line is added.
				if (importAdjustmentCharge != null)
				{
					this.CalculateImportAdjustmentCharge(schTrip, importAdjustmentCharge, retList);
				}
			}

			return retList;
		}

		/// <summary>
		/// An item matches only with an equal SpaceType and a ServiceDate within FromDate to
		/// ToDate, inclusive at both ends. ImportDistanceDouble must have a value, since .Value is
		/// read for every item that reaches the mileage test.
		/// </summary>
		public ObservableCollection<TripCharge> GetTripCharges(NSchTrip schTrip, IEnumerable<FundingSourceBillingItem> useBillingItems, string nonDefaultMatch)
		{
			var retList = new ObservableCollection<TripCharge>();

			foreach (var billingItem in useBillingItems.Where(x => x.SpaceType == schTrip.SpaceType && x.IsDefault && schTrip.ServiceDate >= x.FromDate && schTrip.ServiceDate <= x.ToDate))
			{
				if (billingItem.ChargeFromTime != null && billingItem.ChargeToTime != null)
				{ // If times are null, it means always do this. If they are not null, it means only use within these times
					// Both window ends are rebuilt on the trip's service date from the item's
					// hour, minute and second, so only the time of day in ChargeFromTime and
					// ChargeToTime counts.
					DateTime cFrom = new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, billingItem.ChargeFromTime.Value.Hour, billingItem.ChargeFromTime.Value.Minute, billingItem.ChargeFromTime.Value.Second);
					DateTime cTo = new DateTime(schTrip.ServiceDate.Year, schTrip.ServiceDate.Month, schTrip.ServiceDate.Day, billingItem.ChargeToTime.Value.Hour, billingItem.ChargeToTime.Value.Minute, billingItem.ChargeToTime.Value.Second);

					// With a 06:00 to 18:00 window, a pickup ReqTime of 19:30 skips the item, and
					// so does WillCallStatus 1 even at 10:00. A window ending before it starts,
					// such as 22:00 to 02:00, matches no time.
					if (!(schTrip.PickupEvent.ReqTime >= cFrom && schTrip.PickupEvent.ReqTime <= cTo) || schTrip.WillCallStatus == 1)
					{
						continue;
					}
				}

				// The item's MileageRoundingDecimalPrecision wins over the shared precision, for
				// both the limit test and the rounded quantity.
				if (ChargeTool.PassMileQtyTest(schTrip.ImportDistanceDouble.Value, billingItem, billingItem.MileageRoundingDecimalPrecision.HasValue ? billingItem.MileageRoundingDecimalPrecision.Value : MileagePrecision))
				{
					var charge = ChargeTool.CreateRCharge(schTrip.TripGUID, ChargeTool.DistanceRoundedUp(schTrip.ImportDistanceDouble.Value, billingItem.MileageRoundingDecimalPrecision.HasValue ? billingItem.MileageRoundingDecimalPrecision.Value : MileagePrecision), string.Empty, billingItem);
					retList.Add(charge);
				}
			}

			// Non-default items are looked at only when a prefix is given; StartsWith is
			// case-sensitive here, and these items get no time-window check.
			if (!string.IsNullOrEmpty(nonDefaultMatch))
			{
				foreach (var billingItem in useBillingItems.Where(x => x.SpaceType == schTrip.SpaceType && x.IsDefault == false && x.Description.StartsWith(nonDefaultMatch) && schTrip.ServiceDate >= x.FromDate && schTrip.ServiceDate <= x.ToDate))
				{
					if (ChargeTool.PassMileQtyTest(schTrip.ImportDistanceDouble.Value, billingItem, billingItem.MileageRoundingDecimalPrecision.HasValue ? billingItem.MileageRoundingDecimalPrecision.Value : MileagePrecision))
					{
						var charge = ChargeTool.CreateRCharge(schTrip.TripGUID, ChargeTool.DistanceRoundedUp(schTrip.ImportDistanceDouble.Value, billingItem.MileageRoundingDecimalPrecision.HasValue ? billingItem.MileageRoundingDecimalPrecision.Value : MileagePrecision), string.Empty, billingItem);
						retList.Add(charge);
					}
				}
			}

			return retList;
		}

		/// <summary>
		/// Returns an empty collection when fundingSourceId is not a key; otherwise it runs the
		/// same steps as GetTripCharges, against that source's items.
		/// </summary>
		public ObservableCollection<TripCharge> GetTripCharges1(NSchTrip schTrip, string nonDefaultMatch, int fundingSourceId, Dictionary<int, ObservableCollection<FundingSourceBillingItem>> billingItemsByFundingSource, bool isPayeeFundingSource = false)
		{
			if (billingItemsByFundingSource.ContainsKey(fundingSourceId))
			{
				ObservableCollection<TripCharge> retList = this.GetTripCharges(schTrip, billingItemsByFundingSource[fundingSourceId], nonDefaultMatch);

				if (schTrip.TripCharge.HasValue)
				{
					// Do not use other charges, only the import adjust charge if trip requires the import adjustment.

					var importAdjustmentCharge = (from c in billingItemsByFundingSource[fundingSourceId]
												  where c.SpaceType == schTrip.SpaceType &&
												  c.Description.ToUpper() == "IMPORT ADJUSTMENT"
												  select c).FirstOrDefault();

					if (importAdjustmentCharge != null)
					{
						this.CalculateImportAdjustmentCharge(schTrip, importAdjustmentCharge, retList);
					}
				}

				return retList;
			}

			return new ObservableCollection<TripCharge>();
		}

		/// <summary>
		/// Adds a line only when the summed ExtAmount and TripCharge differ after rounding both to
		/// 2 places. The added amount is the unrounded difference and can be negative: charges of
		/// 42.10 against a TripCharge of 40.00 add ExtAmount -2.10 and Qty -2.1. The copied Rate is
		/// not applied to it.
		/// </summary>
		private void CalculateImportAdjustmentCharge(NSchTrip schTrip, FundingSourceBillingItem importAdjCharge, ICollection<TripCharge> retList)
		{
			var sum = retList.Select(x => x.ExtAmount).Sum();

			if (decimal.Round(sum, 2) != decimal.Round(schTrip.TripCharge.Value, 2))
			{
				TripCharge tripCharge = new TripCharge()
				{
					BillingItemId = importAdjCharge.BillingItemId,
					Description = importAdjCharge.Description,
					FreeQty = importAdjCharge.FreeQty,
					FundingSourceId = importAdjCharge.FundingSourceId,
					FundingSourceBillingId = importAdjCharge.FundingSourceBillingItemId,
					TripGUID = schTrip.TripGUID,
					IsCopay = false,
					Rate = importAdjCharge.Rate,
					ProcedureCode = importAdjCharge.ProcedureCode,
					Unit = importAdjCharge.Unit,
					ExtAmount = schTrip.TripCharge.Value - sum,
					 Qty = Convert.ToDouble(schTrip.TripCharge.Value - sum)
				};

				retList.Add(tripCharge);
			}
		}

		/// <summary>
		/// The limits are rounded with overrideMileagePrecisison when it is given, else with the
		/// shared MileagePrecision.
		/// </summary>
		public static bool PassMileQtyTest(double billingDistanceRoundedUp, FundingSourceBillingItem fsbi, int overrideMileagePrecisison = -1)
		{
			return PassMileQtyTest(billingDistanceRoundedUp, fsbi.Unit, fsbi.MinQty, fsbi.MaxQty, overrideMileagePrecisison);
		}

		/// <summary>
		/// Units not starting with MILE, in any case, always pass. The minimum is exclusive and the
		/// maximum inclusive, both rounded like the distance. With MinQty 10 and MaxQty 20, a
		/// distance of 10 fails, 10.1 and 20 pass, and 20.1 fails.
		/// </summary>
		private static bool PassMileQtyTest(double billingDistanceRoundedUp, string fsbiUnit, double? fsbiMinQty, double? fsbiMaxQty, int overrideMileagePrecisison = -1)
		{
			if (!fsbiUnit.ToUpper().StartsWith("MILE")) return true;
			if (!fsbiMinQty.HasValue && !fsbiMaxQty.HasValue) return true; // this is not really possible,logically, the tested item has to have MinQty, MaxQty, or both.

			double? minQtyRoundedUp = fsbiMinQty.HasValue ? DistanceRoundedUp(fsbiMinQty.Value, overrideMileagePrecisison) : (double?)null;
			double? maxQtyRoundedUp = fsbiMaxQty.HasValue ? DistanceRoundedUp(fsbiMaxQty.Value, overrideMileagePrecisison) : (double?)null;
			bool aboveMin = !fsbiMinQty.HasValue || billingDistanceRoundedUp > minQtyRoundedUp.Value;
			bool withinMax = !fsbiMaxQty.HasValue || billingDistanceRoundedUp <= maxQtyRoundedUp.Value;
			return aboveMin && withinMax;
		}


		/// <summary>
		/// Any value other than -1 is used for this call only; -1 uses the shared static
		/// precision. At precision 0 halves round up (2.5 gives 3); otherwise decimal.Round
		/// uses banker's rounding (2.25 at one place gives 2.2).
		/// </summary>
		public static double DistanceRoundedUp(double dist, int overrideMileagePrecisison = -1)
		{
			int precision = ChargeTool.MileagePrecision;
			if (overrideMileagePrecisison != -1)
			{
				precision = overrideMileagePrecisison;
			}
			decimal decimalDist = Convert.ToDecimal(dist);
			if (precision == 0)
			{
				// Truncate goes toward zero, so a negative distance such as -2.7 gives -2 because
				// its fraction -0.7 is below 0.5.
				return (double)((decimalDist - decimal.Truncate(decimalDist) >= 0.5M) ? decimal.Truncate(decimalDist) + 1M : decimal.Truncate(decimalDist));
			}
			else
			{
				return (double)decimal.Round(decimalDist, precision);
			}
		}

		/// <summary>
		/// FreeQty is subtracted first and floored at 0. MinQty and MaxQty are then compared with
		/// the original Qty and replace the result outright. With Qty 12 and FreeQty 5 the result
		/// is 7, but adding MinQty 15 gives 15, since 12 is below 15. The amount is outQty times
		/// Rate, then clamped to MinCharge and MaxCharge.
		/// </summary>
		private static void CalcCharge(double Qty, double? FreeQty, double? MinQty, double? MaxQty, decimal? MinCharge, decimal? MaxCharge, decimal Rate, out double outQty, out decimal outExtAmount)
		{
			outQty = Qty;
			if ((outQty = outQty - (FreeQty == null ? 0.0 : (double)FreeQty)) < 0.0)
			{
				outQty = 0.0;
			}

			if (MinQty != null && Qty < MinQty && MinQty != null)
				outQty = (double)MinQty;
			if (MaxQty != null && Qty > MaxQty && MaxQty != null)
				outQty = (double)MaxQty;

			outExtAmount = Convert.ToDecimal(outQty) * Rate;

			if (MinCharge != null && outExtAmount < MinCharge && MinCharge != null)
			{
				outExtAmount = (decimal)MinCharge;
			}
			if (MaxCharge != null && outExtAmount > MaxCharge && MaxCharge != null)
			{
				outExtAmount = (decimal)MaxCharge;
			}
		}

		/// <summary>
		/// Qty starts as the rounded distance only when Unit is exactly "MILE", case-sensitive
		/// unlike PassMileQtyTest, and as 1 otherwise; useAuth is kept only for that unit.
		/// </summary>
		public static TripCharge CreateRCharge(Guid tripGUID, double billingDistRoundedUp, string useAuth, FundingSourceBillingItem fsbi, decimal? tripCharge = null)
		{

			TripCharge charge = new TripCharge()
			{
				BillingItemId = fsbi.BillingItemId,
				Description = fsbi.Description,
				FundingSourceBillingId = fsbi.FundingSourceBillingItemId,
				FundingSourceId = fsbi.FundingSourceId,
				IsCopay = false,
				ProcedureCode = fsbi.ProcedureCode,
				Qty = fsbi.Unit == "MILE" ? billingDistRoundedUp : 1.0,
				Rate = fsbi.Rate,
				TripGUID = tripGUID,
				Unit = fsbi.Unit,
				AuthNo = fsbi.Unit == "MILE" ? useAuth : string.Empty,
				FreeQty = fsbi.FreeQty,
				MileagePrecision = fsbi.MileageRoundingDecimalPrecision
			};

			if (!string.IsNullOrEmpty(charge.ProcedureCode))
			{
				// A spaced code such as "CODE M1 M2" becomes ProcedureCode CODE, Modifier M1 and
				// Modifier1 M2; parts after the third are dropped, and doubled spaces yield empty
				// parts.
				string[] codeParts = charge.ProcedureCode.Trim().Split(new char[] { ' ' });
				if (codeParts.Length > 1)
				{
					charge.ProcedureCode = codeParts[0];
					charge.Modifier = codeParts[1].Trim();
					if (codeParts.Length > 2)
					{
						charge.Modifier1 = codeParts[2];
					}
				}
			}

			double qty = 0.0;
			decimal extAmount = 0.0M;
			// PERCENT items take tripCharge times Rate/100 with Qty 1, so 80 at Rate 5 gives 4.00;
			// with no tripCharge they end with Qty 0 and amount 0.
			if (!fsbi.Unit.Equals("PERCENT"))
			{
				CalcCharge(charge.Qty, charge.FreeQty, fsbi.MinQty, fsbi.MaxQty, fsbi.MinCharge, fsbi.MaxCharge, fsbi.Rate, out qty, out extAmount);
			}
			else if (tripCharge.HasValue)
			{
				qty = 1.0;
				extAmount = tripCharge.Value * (fsbi.Rate / 100M);
			}

			charge.Qty = qty;
			charge.ExtAmount = extAmount;

			return charge;
		}
	}
}
