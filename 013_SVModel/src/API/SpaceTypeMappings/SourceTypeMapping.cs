/*
 * Names five trip sources, with values following declaration order from zero.
 */
namespace SVModel.API.SpaceTypeMappings
{
    public enum SourceTypeMapping
    {
        LOGISTICARE,
        MTM,
        OTHER,
        KAISER,
        VECTORCARE
    }
}
