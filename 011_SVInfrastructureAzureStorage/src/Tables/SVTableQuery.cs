/*
 * Builds a table filter string by chaining clauses onto one mutable object. And and Or join onto
 * the whole current text without parentheses, so Filter("a").Or("b").And("c") gives "a or b and
 * c", where and binds tighter than or.
 */
using System;
using System.Linq;

namespace SVInfrastructure.Azure.Storage.Tables
{
    public class SVTableQuery
    {
        private string _filter = string.Empty;

        private SVTableQuery(string filter)
        {
            _filter = filter;
        }

        public static SVTableQuery Filter(string filter)
        {
            return new SVTableQuery(filter);
        }

        public SVTableQuery And(string filter)
        {
            _filter = string.Join(" and ", _filter.Trim(), filter);
            return this;
        }

        public SVTableQuery Or(string filter)
        {
            _filter = string.Join(" or ", _filter.Trim(), filter);
            return this;
        }

        public override string ToString()
        {
            return _filter.Trim();
        }

        public static implicit operator string(SVTableQuery filter)
        {
            return filter.ToString();
        }
    }
}
