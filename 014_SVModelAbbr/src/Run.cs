/*
 * Internal class with only an empty constructor and no other members.
 */
namespace SVModelAbbr
{
    class Run
    {
        public Run() { }
    }
}
