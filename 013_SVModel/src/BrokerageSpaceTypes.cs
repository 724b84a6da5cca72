/*
 * Holds one row that pairs a brokerage string with a space type string and its description.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SVModel
{
    public class BrokerageSpaceTypes
    {
        public string Brokerage { get; set; }
        public string SpaceType { get; set; }
        public string Description { get; set; }
    }
}
