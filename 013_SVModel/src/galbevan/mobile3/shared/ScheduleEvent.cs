/*
 * Flat data record for one schedule event: address parts, customer and contact details, times kept
 * as strings, trip and billing text, and flags for oxygen, signatures, odometer and agreements.
 * Name and ToString both return EventName, so a display that uses either shows the event name.
 */
using System;

namespace galbevan.mobile3.shared
{
	public class ScheduleEvent
	{
		public string Address { get; set; }
		public string Address1 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string CustomerName { get; set; }
		public string Comment { get; set; }
		public string SpaceType { get; set; }
		public string EventName { get; set; }
		public int ServiceId { get; set; }
		/// <summary>
		/// Held as a string here, not as a Guid.
		/// </summary>
		public String TripGUID { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public string SchTime { get; set; }
		public string EstTime { get; set; }
		public ScheduleEventType EventType { get; set; }

		public string Phone { get; set; }
		public string ArriveDateTime { get; set; }
		public string AuthNo { get; set; }
		public string Charges { get; set; }
		public string FundingSource { get; set; }
		public string AdditionalPassengers { get; set; }
		public bool RequiresOxegen { get; set; }
		public string OxygenQty { get; set; }
		public bool RequiresSignature { get; set; }
		public bool SignatureCaptured { get; set; }
		public bool RequiresOdometer { get; set; }
		public int Odometer { get; set; }
		public string GPSArriveDateTime { get; set; }

		public bool RequiresDriverSignature { get; set; }
		public string LocationName { get; set; }
		public string Miles { get; set; }

		public string Name
		{
			get { return this.EventName; }
		}

		public bool DriverSigCaptured { get; set; }
		public bool DriverAgreementSeen { get; set; }
		public bool PassengerAgreementSeen { get; set; }
		public string PassengerAgreement { get; set; }

		public override string ToString()
		{
			return this.EventName;
		}

		/// <summary>
		/// Joins the five address parts with single spaces; a null part becomes empty, leaving
		/// doubled or trailing spaces.
		/// </summary>
		public string ToDestinationString()
		{
			return this.Address + " " + this.Address1 + " " + this.City + " " + this.State + " " + this.Zip;
		}
	}
}
