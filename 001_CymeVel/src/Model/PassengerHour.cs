/*
 * Pairs an hour timestamp with a passenger count held as a double.
 */
using System;

namespace CymeVel.Model
{
    public class PassengerHour
    {
        public DateTime Hour { get; set; }

        public double PassengerCount { get; set; }
    }
}
