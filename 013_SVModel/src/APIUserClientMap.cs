/*
 * Flat data record that pairs an API key with a client, an employee and a funding source, along
 * with their display names and the brokerage, account, city and state.
 */
using System;

namespace SVModel
{
	public class APIUserClientMap
	{
		public Guid RowId { get; set; }
		public string APIKey { get; set; }
		public int SVClientId { get; set; }
		public int EmployeeId { get; set; }
		public int FundingSourceId { get; set; }
		public string FundingSourceName { get; set; }
		public string SVClientName { get; set; }
		public string Brokerage { get; set; }
		public string Account { get; set; }
		public string City { get; set; }
		public string State { get; set; }
	}
}
