/*
 * Builds a fixed, ordered list of name and abbreviation pairs for picking a US state or territory.
 * A placeholder with an empty abbreviation comes first, then the 50 states in name order, then
 * District of Columbia and five territories. Each new instance builds its own list in the
 * constructor, so instances share nothing; the list holds 57 entries.
 */
using SVInfrastructure.SvShared.Models;
using System.Collections.Generic;

namespace SVInfrastructure.SvShared
{
    public class StateAndAbbreviationTool
    {
        /// <summary>
        /// Only the constructor assigns this property, but the List itself can still be changed, so
        /// a caller that adds or removes entries alters what every other holder of this instance
        /// sees.
        /// </summary>
        public List<StateAndAbbreviation> StatesAndAbbreviations { get; private set; }
        /// <summary>
        /// Entry order is the order of the Add calls below, so an index into the list stays valid
        /// only while this order is kept.
        /// </summary>
        public StateAndAbbreviationTool()
        {
            StatesAndAbbreviations = new List<StateAndAbbreviation>();
            // One variable is reused for each entry; every new object replaces the reference after
            // the previous one has been added, so the added items remain distinct.
            StateAndAbbreviation stateAndAbbreviation;

            // Index 0 is the placeholder, so an empty abbreviation, such as an unset value, maps
            // to "(None Selected)" rather than to a state.
            stateAndAbbreviation = new StateAndAbbreviation { Abbreviation = "", State = "(None Selected)" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Alabama sits at index 1, so the states run from index 1 through 50.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Alabama", Abbreviation = "AL" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Name order differs from code order: Alaska "AK" sorts before Alabama "AL" by code,
            // so a binary search on Abbreviation would miss entries.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Alaska", Abbreviation = "AK" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Arizona "AZ" precedes Arkansas "AR" here, although "AR" sorts first by code.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Arizona", Abbreviation = "AZ" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // A case-insensitive Contains search for "kansas" matches both Arkansas and Kansas.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Arkansas", Abbreviation = "AR" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // California is index 5; the positions follow from the Add calls alone, with no
            // explicit ordering applied.
            stateAndAbbreviation = new StateAndAbbreviation { State = "California", Abbreviation = "CA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Colorado", Abbreviation = "CO" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Connecticut", Abbreviation = "CT" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Delaware", Abbreviation = "DE" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Florida", Abbreviation = "FL" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Georgia", Abbreviation = "GA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // "HI", like "ID", "IN", "ME", "OH", "OK" and "OR" further down, is also a common
            // English word, so matching free text against codes without word boundaries can give
            // false hits.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Hawaii", Abbreviation = "HI" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Idaho", Abbreviation = "ID" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Illinois", Abbreviation = "IL" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Indiana "IN" precedes Iowa "IA" here, although "IA" sorts first by code.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Indiana", Abbreviation = "IN" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Iowa", Abbreviation = "IA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Kansas", Abbreviation = "KS" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Kentucky", Abbreviation = "KY" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Louisiana's code "LA" matches no other entry's code; none of the 57 abbreviations
            // repeats, so a lookup by code returns at most one entry.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Louisiana", Abbreviation = "LA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Maine "ME", Maryland "MD" and Massachusetts "MA" appear in the reverse of their code
            // order.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Maine", Abbreviation = "ME" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Maryland", Abbreviation = "MD" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Massachusetts", Abbreviation = "MA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Michigan", Abbreviation = "MI" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Minnesota", Abbreviation = "MN" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Mississippi "MS" precedes Missouri "MO" here, although "MO" sorts first by code.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Mississippi", Abbreviation = "MS" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Missouri", Abbreviation = "MO" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Montana", Abbreviation = "MT" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Among the six N-state names starting with Nebraska, the codes run NE, NV, NH, NJ,
            // NM, NY, so Nevada's "NV" is out of code order.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Nebraska", Abbreviation = "NE" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Nevada", Abbreviation = "NV" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Several names contain a space, so an exact match on State must include it;
            // "NewHampshire" finds nothing.
            stateAndAbbreviation = new StateAndAbbreviation { State = "New Hampshire", Abbreviation = "NH" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "New Jersey", Abbreviation = "NJ" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "New Mexico", Abbreviation = "NM" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "New York", Abbreviation = "NY" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // A Contains search for "Carolina" or "Dakota" returns two entries each, so such
            // searches must handle more than one match.
            stateAndAbbreviation = new StateAndAbbreviation { State = "North Carolina", Abbreviation = "NC" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "North Dakota", Abbreviation = "ND" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Ohio", Abbreviation = "OH" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Oklahoma", Abbreviation = "OK" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Oregon", Abbreviation = "OR" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Pennsylvania is index 38; counting from Alabama at 1, each later state is one index
            // higher.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Pennsylvania", Abbreviation = "PA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Rhode Island", Abbreviation = "RI" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "South Carolina", Abbreviation = "SC" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "South Dakota", Abbreviation = "SD" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Tennessee "TN" precedes Texas "TX", which is also their code order.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Tennessee", Abbreviation = "TN" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Texas", Abbreviation = "TX" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Utah", Abbreviation = "UT" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Vermont "VT" precedes Virginia "VA" here, although "VA" sorts first by code.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Vermont", Abbreviation = "VT" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // A Contains search for "Virginia" matches this entry and West Virginia, and a search
            // for "Virgin" also matches Virgin Islands.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Virginia", Abbreviation = "VA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Washington "WA", West Virginia "WV" and Wisconsin "WI" give code order WA, WV, WI,
            // while sorting by code would give WA, WI, WV.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Washington", Abbreviation = "WA" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "West Virginia", Abbreviation = "WV" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Wisconsin", Abbreviation = "WI" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Wyoming is index 50, the last of the states.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Wyoming", Abbreviation = "WY" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // District of Columbia comes after all the states at index 51, so the full list is not
            // in alphabetical order by name.
            stateAndAbbreviation = new StateAndAbbreviation { State = "District of Columbia", Abbreviation = "DC" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Guam starts the territories at index 52; the territories keep their own alphabetical
            // order.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Guam", Abbreviation = "GU" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Marshall Islands", Abbreviation = "MH" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // The State text is stored exactly as written here, so a lookup by name must match
            // this spelling.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Northern Mariana Island", Abbreviation = "MP" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            stateAndAbbreviation = new StateAndAbbreviation { State = "Puerto Rico", Abbreviation = "PR" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);

            // Virgin Islands is the last entry, at index 56, which gives a Count of 57.
            stateAndAbbreviation = new StateAndAbbreviation { State = "Virgin Islands", Abbreviation = "VI" };
            StatesAndAbbreviations.Add(stateAndAbbreviation);
        }
    }
}
