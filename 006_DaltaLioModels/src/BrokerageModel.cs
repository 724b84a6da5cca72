/*
 * Describes a brokerage with its contact details, approval setting and the API mappings that
 * belong to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DaltaLio.Models
{
    public class BrokerageModel
    {
        public string BrokerageName { get; set; } = "";
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactEmail { get; set; }
        public int? DsaEmployeeId { get; set; }
        public string DsaEmailList { get; set; }
        public string CustomDsa { get; set; }
        public short RequiresApproval { get; set; }

        /// <summary>
        /// Starts as an empty HashSet, never null. ApiBrokerageMappingModel does not override
        /// equality, so two mappings with identical values are both kept.
        /// </summary>
        public ICollection<ApiBrokerageMappingModel> ApiMappings { get; set; } = new HashSet<ApiBrokerageMappingModel>();
    }
}
