/*
 * Holds a set of trip-filter selections as observable collections of selectable wrappers. The
 * constructor fills space types and funding sources selected by default. It adds trip-other
 * entries selected only when the current user is restricted to them, and leaves addresses empty.
 * SelectedRuns is not assigned here and stays null until set from outside. AddFundingSource and
 * RemoveFundingSource then edit the funding list by FundingSourceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchAlgoLib.Model;
using SVModel;
using System.Collections.ObjectModel;

namespace CymeVel.Model
{
    public class TripFilterHolder
    {
        /// <summary>
        /// RunId selected for filtering.
        /// </summary>
        public ObservableCollection<RunSelect> SelectedRuns { get; set; }

        /// <summary>
        /// Space Type selected for filtering.
        /// </summary>
        public ObservableCollection<SpaceTypeSelect> SelectedSpaceTypes { get; set; }

        /// <summary>
        /// Funding Source selected for filtering.
        /// </summary>
        public ObservableCollection<FundingSourceSelect> SelectedFundingSources { get; set; }

        /// <summary>
        /// Trip Other selected for filtering.
        /// </summary>
        public ObservableCollection<TripOtherSelect> SelectedTripOther { get; set; }

        /// <summary>
        /// Pickup Address selected for filtering.
        /// </summary>
        public ObservableCollection<AddressSelect> SelectedAddress { get; set; }

        /// <summary>
        /// Returns early if an entry with the same FundingSourceId is already present, so the list
        /// holds at most one entry per id; a new entry starts selected.
        /// </summary>
        public void AddFundingSource(FundingSource fs)
        {
            for (int i = 0; i < SelectedFundingSources.Count; i++)
            {
                if (SelectedFundingSources.ElementAt(i).FundingSource.FundingSourceId == fs.FundingSourceId)
                {
                    return;
                }
            }
            SelectedFundingSources.Add(new CymeVel.Model.FundingSourceSelect() { FundingSource = fs, Selected = true });
        }

        /// <summary>
        /// Removes the first entry with a matching FundingSourceId and stops; an id that is not in
        /// the list leaves the list unchanged.
        /// </summary>
        public void RemoveFundingSource(FundingSource fs)
        {
            for (int i = 0; i < SelectedFundingSources.Count; i++)
            {
                if (SelectedFundingSources.ElementAt(i).FundingSource.FundingSourceId == fs.FundingSourceId)
                {
                    SelectedFundingSources.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the current user from the running App, so it needs Application.Current to be
        /// CymeVel.App with User set.
        /// </summary>
        public TripFilterHolder(List<NSpaceType> spaceTypeList, List<FundingSource> fundingSourceList, List<SVModel.TripOther> tripOtherList)
        {
            SelectedSpaceTypes = new ObservableCollection<SpaceTypeSelect>();
            foreach (NSpaceType nSpaceType in spaceTypeList)
            {
                // Entries marked "[BRK]" are left out of the selectable lists, here by SpaceType
                // and below by funding source Name.
                if (nSpaceType.SpaceType == "[BRK]")
                    continue;
                SpaceTypeSelect spaceTypeSelect = new SpaceTypeSelect() { Selected = true, SpaceType = nSpaceType };
                SelectedSpaceTypes.Add(spaceTypeSelect);
            }

            SelectedFundingSources = new ObservableCollection<FundingSourceSelect>();
            foreach (FundingSource fundingSource in fundingSourceList)
            {
                if (fundingSource.Name.Equals("[BRK]"))
                    continue;

                // Check if: 'Current User' has been assigned 'Payee|Funding Source'(s).
                // IF True: Display only 'Payee|Fund Source' that is assigned to the Current User.
                // IF False: Display all 'Payee|Fund Source'.
                //IF (Mine)
                if (fundingSource.IsPayee && ((CymeVel.App)System.Windows.Application.Current).User.PayeeIds.Count > 0 && !((CymeVel.App)System.Windows.Application.Current).User.PayeeIds.Contains(fundingSource.FundingSourceId))
                    continue;
                //IF (Not Mine)
                if (!fundingSource.IsPayee && ((CymeVel.App)System.Windows.Application.Current).User.FundingSourceIds.Count > 0 && !((CymeVel.App)System.Windows.Application.Current).User.FundingSourceIds.Contains(fundingSource.FundingSourceId))
                    continue;

                // Only sources that passed the user checks reach this line. Example: with PayeeIds
                // {7}, payee 7 is kept and payee 9 is dropped, while non-payees are judged only
                // against FundingSourceIds, where an empty list keeps them all.
                bool selected = true;
                FundingSourceSelect fundingSourceSelect = new FundingSourceSelect() { FundingSource = fundingSource, Selected = selected };
                SelectedFundingSources.Add(fundingSourceSelect);
            }

            // Trip Other
            SelectedTripOther = new ObservableCollection<TripOtherSelect>();
            // Trip-other entries are sorted by Value before wrapping, so the collection shows them
            // in that order.
            foreach (var tripOther in tripOtherList.OrderBy(x => x.Value).ToList())
            {
                // Unlike the other lists, these entries start unselected. A user with a non-empty
                // RestrictToTripOther gets only the matching RowIds selected, and a user without
                // such restrictions gets none selected.
                var selected = false;
                if (((CymeVel.App)System.Windows.Application.Current).User.RestrictToTripOther != null
                    && ((CymeVel.App)System.Windows.Application.Current).User.RestrictToTripOther.Count > 0)
                {
                    selected = ((CymeVel.App)System.Windows.Application.Current).User.RestrictToTripOther.Where(x => x.RowId == tripOther.RowId).Count() > 0;
                }

                var tripOtherSelect = new TripOtherSelect()
                {
                    TripOther = tripOther,
                    Selected = selected
                };

                SelectedTripOther.Add(tripOtherSelect);
            }

            // Starts empty, unlike the other lists.
            SelectedAddress = new ObservableCollection<AddressSelect>();
        }
    }
}
