/*
 * A named group of zip codes, held as a plain list of strings under a GUID.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    public class ZipCodeGroup
    {
        public Guid RowId { get; set;}
        public string Name { get; set; }
        public string Description { get; set; }
        public List<string> ZipCodeList { get; set; }

    }
}
