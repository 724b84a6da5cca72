/*
 * Wraps an employee list with two pairs of CSV download and link strings.
 */
using System.Collections.Generic;

namespace SVModel
{
    public class NEmployees
    {
        public string CsvDaysDownload{get;set;}
        public string CsvDaysHref{get;set;}
        public string CsvDownload{get;set;}
        public string CsvHref{get;set;}
        public List<NEmployee> Employees{get;set;}
    }
}
