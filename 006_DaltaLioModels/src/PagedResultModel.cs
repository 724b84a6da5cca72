/*
 * Wraps one page of results of any type together with its paging counts.
 */
using System.Collections.Generic;

namespace DaltaLio.Models
{
    public class PagedResultModel<T>
    {
        public int Page { get; set; }
        public int TotalPages { get; set; }
        public int ResultsPerPage { get; set; }
        public int ResultsOnPage { get; set; }
        public int TotalResults { get; set; }
        public IEnumerable<T> Data { get; set; }

        /// <summary>
        /// Stores every argument as given and neither computes nor checks it. With 45 results at 20
        /// per page, the caller must itself pass 3 for total pages and 5 for the results on the
        /// last page.
        /// </summary>
        public PagedResultModel(int page, int totalPages, int resultsPerPage, int resultsOnPage, int totalResults, IEnumerable<T> data)
        {
            Page = page;
            TotalPages = totalPages;
            ResultsPerPage = resultsPerPage;
            ResultsOnPage = resultsOnPage;
            TotalResults = totalResults;
            Data = data;
        }

        /// <summary>
        /// Leaves Data null and every count at 0.
        /// </summary>
        public PagedResultModel() { }
    }
}
