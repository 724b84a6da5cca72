/*
 * Holds one day's schedule statistics: rider counts by mobility type, miles and hours split into
 * occupied and unoccupied, and passenger-per-hour and per-mile ratios. The properties are plain
 * storage with no validation, and none is derived from another, so whoever fills them must compute
 * the ratios. StatTypeKnownAs maps each StatType to a display label. The + operator combines two
 * instances field by field into a new object, for example to total several days.
 */
using System;

namespace CymeVel.Model
{
	public class SchDayStats
	{
		/// <summary>
		/// Members are numbered from zero in declaration order. StatTypeKnownAs has a case for each
		/// one, so a new member needs a label there or it shows as an empty string.
		/// </summary>
		public enum StatType
		{
			PassengerCount = 0,
			AmbulatoryCount,
			WheelChairCount,
			StretcherCount,
			PassengersPerTotalHours,
			PassengersPerTotalMiles,
			PassengersPerHoursDrivenWithAPassenger,
			PassengersPerMilesDrivenWithAPaseenger,
			PassengerMiles,
			NonPassengerMiles,
			PassengerHours,
			NonPassengerHours,
			TotalMiles,
			TotalHours
		}

		#region statics
		/// <summary>
		/// Returns the label for a named member. A value outside the enum, such as (StatType)99,
		/// matches no case and yields string.Empty.
		/// </summary>
		public static string StatTypeKnownAs(StatType type)
		{
			string label = string.Empty;
			switch (type)
			{
				case StatType.AmbulatoryCount:
					label = "Ambulator";
					break;
				case StatType.NonPassengerHours:
					label = "Non occupied hours";
					break;
				case StatType.NonPassengerMiles:
					label = "Non occupied miles";
					break;
				case StatType.PassengerCount:
					label = "Passenger count";
					break;
				case StatType.PassengerHours:
					label = "Occupied hours";
					break;
				case StatType.PassengerMiles:
					label = "Occupied miles";
					break;
				case StatType.PassengersPerHoursDrivenWithAPassenger:
					label = "Passenger/hours occupied";
					break;
				case StatType.PassengersPerMilesDrivenWithAPaseenger:
					label = "Passenger/miles occupied";
					break;
				case StatType.PassengersPerTotalHours:
					label = "Passenger/total hours";
					break;
				case StatType.PassengersPerTotalMiles:
					label = "Passenger/total miles";
					break;
				case StatType.StretcherCount:
					label = "Stretcher count";
					break;
				case StatType.TotalHours:
					label = "Total hours";
					break;
				case StatType.TotalMiles:
					label = "Total miles";
					break;
				case StatType.WheelChairCount:
					label = "Wheelchair count";
					break;
			}
			return label;
		}
		#endregion

		#region fields
		/// <summary>
		/// Counts are ints, distances are doubles and durations are TimeSpans. The hours fields
		/// therefore hold elapsed time rather than a number of hours: 90 minutes is 01:30:00, not
		/// 1.5.
		/// </summary>
		private int _passengerCount;
		private int _ambulator;
		private int _wheelChair;
		private int _stretcher;
		private double _passPerTotalHours;
		private double _passPerTotalMiles;
		private double _passPerHourDriven;
		private double _passPerMileDriven;
		private double _passMiles;
		private double _nonPassMiles;
		private double _totalMiles;
		private TimeSpan _totalHours;
		private TimeSpan _passHours;
		private TimeSpan _nonPassHours;
		#endregion

		#region properties

		public int PassengerCount
		{
			get { return _passengerCount; }
			set { _passengerCount = value; }
		}

		public int Ambulatory
		{
			get { return _ambulator; }
			set { _ambulator = value; }
		}

		public int Wheelchair
		{
			get { return _wheelChair; }
			set { _wheelChair = value; }
		}

		public int Stretcher
		{
			get { return _stretcher; }
			set { _stretcher = value; }
		}

		/// <summary>
		/// Stored exactly as given. Nothing here recomputes it from PassengerCount and TotalHours,
		/// so it can disagree with them.
		/// </summary>
		public double PassengersPerTotalHours
		{
			get { return _passPerTotalHours; }
			set { _passPerTotalHours = value; }
		}

		public double PassengersPerTotalMiles
		{
			get { return _passPerTotalMiles; }
			set { _passPerTotalMiles = value; }
		}

		public double PassengersPerHourOccupied
		{
			get { return _passPerHourDriven; }
			set { _passPerHourDriven = value; }
		}

		public double PassengersPerMileOccupied
		{
			get { return _passPerMileDriven; }
			set { _passPerMileDriven = value; }
		}

		public double PassengerMiles
		{
			get { return _passMiles; }
			set { _passMiles = value; }
		}

		public double NonPassengerMiles
		{
			get { return _nonPassMiles; }
			set { _nonPassMiles = value; }
		}

		public double TotalMiles
		{
			get { return _totalMiles; }
			set { _totalMiles = value; }
		}

		public TimeSpan TotalHours
		{
			get { return _totalHours; }
			set { _totalHours = value; }
		}

		public TimeSpan PassengerHours
		{
			get { return _passHours; }
			set { _passHours = value; }
		}

		public TimeSpan NonPassengerHours
		{
			get { return _nonPassHours; }
			set { _nonPassHours = value; }
		}
		#endregion

		/// <summary>
		/// Builds a new instance and leaves both operands unchanged. Ratios are added like totals
		/// rather than recomputed: 2.0 and 3.0 passengers per total hour give 5.0, whatever hours
		/// lie behind them. A null operand throws NullReferenceException on its first property
		/// read. The int sums wrap silently in an unchecked context, while the TimeSpan sums throw
		/// OverflowException past TimeSpan.MaxValue.
		/// </summary>
		public static SchDayStats operator +(SchDayStats left, SchDayStats right)
		{
			return new SchDayStats()
			{
				Ambulatory = left.Ambulatory + right.Ambulatory,
				NonPassengerHours = left.NonPassengerHours + right.NonPassengerHours,
				NonPassengerMiles = left.NonPassengerMiles + right.NonPassengerMiles,
				PassengerCount = left.PassengerCount + right.PassengerCount,
				PassengerHours = left.PassengerHours + right.PassengerHours,
				PassengerMiles = left.PassengerMiles + right.PassengerMiles,
				PassengersPerHourOccupied = left.PassengersPerHourOccupied + right.PassengersPerHourOccupied,
				PassengersPerMileOccupied = left.PassengersPerMileOccupied + right.PassengersPerMileOccupied,
				PassengersPerTotalHours = left.PassengersPerTotalHours + right.PassengersPerTotalHours,
				PassengersPerTotalMiles = left.PassengersPerTotalMiles + right.PassengersPerTotalMiles,
				Stretcher = left.Stretcher + right.Stretcher,
				TotalHours = left.TotalHours + right.TotalHours,
				TotalMiles = left.TotalMiles + right.TotalMiles,
				Wheelchair = left.Wheelchair + right.Wheelchair
			};
		}
	}
}
