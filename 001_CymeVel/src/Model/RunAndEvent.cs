/*
 * Pairs a SchRun with a SchEvent.
 */
namespace CymeVel.Model
{
    public class RunAndEvent
    {
        public SchRun Run { get; set; }

        public SchEvent Event { get; set; }
    }
}
