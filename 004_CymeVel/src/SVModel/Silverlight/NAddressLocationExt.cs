/*
 * Extends the address location model with a row identifier, a Guid that callers set and read as a
 * plain value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SchAlgoLib.Model;
using SVModel.Silverlight;

namespace SVModel.Silverlight
{
    public class NAddressLocationExt : NAddressLocation, INotifyPropertyChanged
    {
        /// <summary>
        /// As an auto-property, setting it raises no property change notification.
        /// </summary>
        public Guid RowId
        {
            get;

            set;
        }
    }
}
