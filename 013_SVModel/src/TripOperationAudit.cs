using SVInfrastructure.Azure.Storage.Tables;

namespace SVModel
{
	/// <summary>
	/// Tracks "global" events that actually apply to servers that are not "live" at the moment, or could be shutting down.
	/// Used for tracking down global issues
	/// </summary>
	public class TripOperationAudit : SVTableEntity
	{
		/// <summary>
		/// A parameterless constructor is kept for table-storage deserialization.
		/// </summary>
		public TripOperationAudit() { }

		public TripOperationAudit(System.Guid tripGuid, int scheduleviewerClientId, 
			EnumTripOperationType tripOperationType, EnumTripOperationStatus tripOperationStatus, string userName, string errorMessage, string details = null)
		{
			// Partitioning by client groups all of a client's audits into a single partition.
			PartitionKey = string.Format("{0}", scheduleviewerClientId);
			RowKey = string.Format("{0}", tripGuid);
			this.TripOperationType = tripOperationType;
			this.TripOperationStatus = tripOperationStatus;
			this.UserName = userName;
			this.ErrorMessage = errorMessage;
			this.Details = details;
		}
		public EnumTripOperationType TripOperationType { get; set; }
		public EnumTripOperationStatus TripOperationStatus { get; set; }
		public string UserName { get; set; }
		public string ErrorMessage { get; set; }
		public string Details { get; set; }
	}
}
