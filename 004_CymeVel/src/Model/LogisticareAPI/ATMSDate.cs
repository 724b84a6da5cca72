/*
 * Plain date holder with separate integer year, month and day fields.
 */
namespace CymeVel.Model.LogisticareAPI
{
    public class ATMSDate
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
    }
}
