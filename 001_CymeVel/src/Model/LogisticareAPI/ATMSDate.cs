namespace CymeVel.Model.LogisticareAPI
{
    /// <summary>
    /// These are plain ints with no calendar check. Month 2 with Day 31 is accepted here.
    /// </summary>
    public class ATMSDate
    {

        public int Year { get; set; }

        /// <summary>
        /// Non-zero based month enumberation
        /// </summary>
        public int Month { get; set; }
        public int Day { get; set; }
    }
}
