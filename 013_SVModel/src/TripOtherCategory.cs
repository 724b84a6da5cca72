namespace SVModel
{
    /// <summary>
    /// The kind of a TripOther entry, as stored in TripOther.Category: AN entries fill the Other
    /// list, PCS entries the Other1 list.
    /// </summary>
    public enum TripOtherCategory
    {
        AN,
        PCS
    }
}
