/*
 * Extends the address location model with a gradient brush for the address summary background, so
 * bound views can restyle that summary.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SchAlgoLib.Model;

namespace SVModel.Silverlight
{
    public class NAddressLocationExt1 : NAddressLocation
    {
        private LinearGradientBrush _addressSummaryBackgroundBrush;

        public LinearGradientBrush AddressSummaryBackgroundBrush
        {
            get => _addressSummaryBackgroundBrush;
            // Notifies on every assignment, even when the same brush is assigned again, since no
            // comparison precedes the raise.
            set
            {
                _addressSummaryBackgroundBrush = value;
                OnPropertyChanged("AddressSummaryBackgroundBrush");
            }
        }
    }
}
