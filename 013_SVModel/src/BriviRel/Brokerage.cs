namespace SVModel.BriviRel
{
    /// <summary>
    /// Brokerage reference by name and string id, shared through IBriviRel.
    /// </summary>
    public class Brokerage : IBriviRel
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
