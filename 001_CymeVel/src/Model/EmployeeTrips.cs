/*
 * Carries one employee's trip and vehicle details for a report. SignatureStrokes is write-only and
 * turns stroke data into a SignatureImage through SignatureCreator. The image arrives through a
 * callback that stores it and raises PropertyChanged, so a bound view can update once the image is
 * ready.
 */
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CymeVel.Model
{
    /// <summary>
    /// Used for reporting the vehicle mileage report
    /// </summary>
    public class EmployeeTrips : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;


        public int EmployeeId { get; set; }

        public String VIN { get; set; }

        public String LicencePlateNum { get; set; }

        public String FirstName { get; set; }

        public String LastName { get; set; }

        public String DriverLicenceNumber { get; set; }

        public string CapacityType { get; set; }

        public string VehicleName { get; set; }

        public int VehicleId { get; set; }

        /// <summary>
        /// BreakMinutes and EndingOdometer are nullable, so a missing value stays distinct from
        /// zero.
        /// </summary>
        public int? BreakMinutes { get; set; }

        public int? EndingOdometer { get; set; }

        public ObservableCollection<SchTrip> TripList { get; set; }

        private WriteableBitmap _sigImage;
        public WriteableBitmap SignatureImage
        {
            get { return _sigImage; }
        }

        private String _signatureStrokes;
        [Display(Name = "SignatureStrokes", Description = "XML strokes collection")]
        public String SignatureStrokes
        {
            // Each set stores the strokes and starts a new SignatureCreator; the value cannot be
            // read back through this property.
            set
            {
                _signatureStrokes = value;
                SignatureCreator sigCreator = new SignatureCreator(_signatureStrokes);
                // The callback is attached before CreateSignature, so completion raised during
                // that call is not missed.
                sigCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
                sigCreator.CreateSignature();         
                OnPropertyChanged("SignatureStrokes");
            }
        }

        public String UMPI { get; set; }

        private void sigCreator_OnSignatureCreated(object sender)
        {
            // SignatureImage exposes no setter, so this callback is its only writer.
            _sigImage = (sender as SignatureCreator).SignatureImage;
            OnPropertyChanged("SignatureImage");
        }


        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
