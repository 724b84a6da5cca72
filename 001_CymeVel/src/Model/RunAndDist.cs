/*
 * Pairs a SchRun with a double distance value.
 */
namespace CymeVel.Model
{
    public class RunAndDist
    {
        public SchRun Run { get; set; }

        public double Dist { get; set; }
    }
}
