/*
 * Internal contract for a type exposing a settable string name and id.
 */
namespace SVModel.BriviRel
{
    interface IBriviRel
    {
        string Name { get; set; }
        string Id { get; set; }
    }
}
