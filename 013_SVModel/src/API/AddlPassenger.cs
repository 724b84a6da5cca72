/*
 * Request model for one extra passenger group, checked by data annotations.
 */
using System.ComponentModel.DataAnnotations;

namespace SVModel.API
{
    public class AddlPassenger
    {
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        public string SpaceType { get; set; }
        /// <summary>
        /// Required never fails on an int, so an unset count stays 0.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public int Count { get; set; }
    }
}
