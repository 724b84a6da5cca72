/*
 * Outcome of a batch update: a success flag and any error texts.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    public class BatchUpdateResult
    {
        public Boolean IsSuccessful { get; set; }
        /// <summary>
        /// Starts as an empty list, so messages can be added without a null check.
        /// </summary>
        public List<String> ErrorMessages { get; set; } = new List<string>();
    }
}
