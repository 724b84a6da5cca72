/*
 * Pairs a space type with a nullable count; it declares no behavior.
 */
namespace SchAlgoLib.Model
{
    public interface ISpaceTypeCount
    {
        NSpaceType SpaceType { get; set;}
        int? Count { get; set; }
    }
}
