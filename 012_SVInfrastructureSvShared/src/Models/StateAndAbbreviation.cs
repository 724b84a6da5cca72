/*
 * Pairs a state or territory display name with its abbreviation code.
 */
namespace SVInfrastructure.SvShared.Models
{
    public class StateAndAbbreviation
    {
        public string State { get; set; }

        public string Abbreviation { get; set; }
    }
}
