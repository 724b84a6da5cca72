/*
 * A subclass of ChangeLog that adds no members of its own and inherits every property unchanged.
 */
namespace SVModel
{
    public class ChangeLogExt : ChangeLog
    {
    }
}
