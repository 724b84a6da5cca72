/*
 * Describes a user together with the facilities, brokerages, providers, dependents and passenger
 * record linked to them.
 */
using System.Collections.Generic;

namespace SVModel.BriviRel
{
    public class User
    {
        public string Name { get; set; }
        public List<Facility> Facilities { get; set; }
        public List<Brokerage> Brokerages { get; set; }
        public List<SVClient> Providers { get; set; }
        public List<Customer> Dependents { get; set; }
        public Customer Passenger { get; set; }
        /// <summary>
        /// UserType is a plain string, not the nested UserTypes enum, so nothing here ties the two
        /// together.
        /// </summary>
        public string UserType { get; set; }

        public enum UserTypes
        {
            Facility,
            Brokerage,
            Provider,
            Caretaker,
            Passenger
        }
    }
}
