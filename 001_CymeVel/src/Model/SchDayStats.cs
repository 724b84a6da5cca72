using System;

namespace CymeVel.Model
{
	/// <summary>
	/// One day's scheduling statistics; instances are combined with + to total several days.
	/// </summary>
	public class SchDayStats
	{
		/// <summary>
		/// Members number from 0 in declaration order, so reordering them changes their numeric
		/// values.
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
		/// Returns the display label for a stat type; any value without a case here yields an empty
		/// string.
		/// </summary>
		public static string StatTypeKnownAs(StatType type)
		{
			string ret = string.Empty;
			switch (type)
			{
				case StatType.AmbulatoryCount:
					ret = "Ambulator";
					break;
				case StatType.NonPassengerHours:
					ret = "Non occupied hours";
					break;
				case StatType.NonPassengerMiles:
					ret = "Non occupied miles";
					break;
				case StatType.PassengerCount:
					ret = "Passenger count";
					break;
				case StatType.PassengerHours:
					ret = "Occupied hours";
					break;
				case StatType.PassengerMiles:
					ret = "Occupied miles";
					break;
				case StatType.PassengersPerHoursDrivenWithAPassenger:
					ret = "Passenger/hours occupied";
					break;
				case StatType.PassengersPerMilesDrivenWithAPaseenger:
					ret = "Passenger/miles occupied";
					break;
				case StatType.PassengersPerTotalHours:
					ret = "Passenger/total hours";
					break;
				case StatType.PassengersPerTotalMiles:
					ret = "Passenger/total miles";
					break;
				case StatType.StretcherCount:
					ret = "Stretcher count";
					break;
				case StatType.TotalHours:
					ret = "Total hours";
					break;
				case StatType.TotalMiles:
					ret = "Total miles";
					break;
				case StatType.WheelChairCount:
					ret = "Wheelchair count";
					break;
			}
			return ret;
		}
		#endregion

		#region fields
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
		/// Neither operand may be null, since both are dereferenced. Each result field is the plain
		/// sum of the two operands' fields, including the per-hour and per-mile figures. A new
		/// instance is returned and neither operand is changed. TimeSpan sums carry minutes into
		/// hours, e.g. 1:30 plus 2:45 gives 4:15, and TimeSpan addition throws OverflowException
		/// past TimeSpan.MaxValue.
		/// </summary>
		public static SchDayStats operator +(SchDayStats obj1, SchDayStats obj2)
		{
			SchDayStats ret = new SchDayStats()
			{
				Ambulatory = obj1.Ambulatory + obj2.Ambulatory,
				NonPassengerHours = obj1.NonPassengerHours + obj2.NonPassengerHours,
				NonPassengerMiles = obj1.NonPassengerMiles + obj2.NonPassengerMiles,
				PassengerCount = obj1.PassengerCount + obj2.PassengerCount,
				PassengerHours = obj1.PassengerHours + obj2.PassengerHours,
				PassengerMiles = obj1.PassengerMiles + obj2.PassengerMiles,
				PassengersPerHourOccupied = obj1.PassengersPerHourOccupied + obj2.PassengersPerHourOccupied,
				PassengersPerMileOccupied = obj1.PassengersPerMileOccupied + obj2.PassengersPerMileOccupied,
				PassengersPerTotalHours = obj1.PassengersPerTotalHours + obj2.PassengersPerTotalHours,
				PassengersPerTotalMiles = obj1.PassengersPerTotalMiles + obj2.PassengersPerTotalMiles,
				Stretcher = obj1.Stretcher + obj2.Stretcher,
				TotalHours = obj1.TotalHours + obj2.TotalHours,
				TotalMiles = obj1.TotalMiles + obj2.TotalMiles,
				Wheelchair = obj1.Wheelchair + obj2.Wheelchair
			};

			return ret;
		}
	}
}
