using System.ComponentModel.DataAnnotations;

namespace SVModel
{
    /// <summary>
    /// Audit stamps recording who created or modified a record and when.
    /// </summary>
    public class CreBy
    {
        /// <summary>
        /// Each field allows at most 50 characters when the limit is checked.
        /// </summary>
        [MaxLength(50)]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Time stamp of creation.
        /// </summary>
        [MaxLength(50)]
        public string CreByDateTime { get; set; }
        /// <summary>
        /// Timestamps are kept as strings, so their format is set by whoever writes them.
        /// </summary>
        [MaxLength(50)]
        public string ModifiedBy { get; set; }
        /// <summary>
        /// Time stamp of modification.
        /// </summary>
        [MaxLength(50)]
        public string ModByDateTime { get; set; }
    }
}
