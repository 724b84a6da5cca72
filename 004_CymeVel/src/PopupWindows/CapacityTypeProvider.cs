/*
 * Exposes the running App's shared capacity type list, read again on every access.
 */
using System.Collections.ObjectModel;
using SchAlgoLib.Model;

namespace CymeVel.PopupWindows
{
	public class CapacityTypeProvider
	{
		public ObservableCollection<NCapcityType> CapacityTypeList
		{
			get { return ((App)(System.Windows.Application.Current)).CapacityTypeList; }
		}
	}
}
