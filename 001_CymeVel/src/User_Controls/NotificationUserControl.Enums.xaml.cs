/*
 * Declares five private enumerations nested in the partial NotificationUserControl class, naming
 * notification template fields, setup tabs, the active edit field, settings kinds and notification
 * channels to process.
 */
using ClosedXML.Excel;
using CymeVel.SVServiceReference2;
using OxyPlot;
using OxyPlot.Series;
using RestSharp;
using SchAlgoLib;
using SVModel;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web.Query.Dynamic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;


namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so FirstName is 0,
        /// TripDetailsTable is 14 and ShortUrl is 16; inserting a member shifts every later value.
        /// </summary>
        private enum notificationFields { FirstName, LastName, PickupDateTime, PickupDate, PickupTime, PickupAddress, DropoffAddress, DropoffDateTime, DropoffDate, DropoffTime, CompanyName, CompanyAddress, CompanyPhone, CompanyEmail, TripDetailsTable, FacilityTable, ShortUrl }
        /// <summary>
        /// Values run from EmailTab as 0 to FacilityTab as 5.
        /// </summary>
        private enum setupNotificationTab { EmailTab, VoiceTab, TextTab, ProximityVoiceTab, ProximityTextTab, FacilityTab }
        private enum activeField { SubjectFieldIsActive, EmailBodyIsActive, OtherFieldActive, FacilitySubjectFieldIsActive, FacilityEmailBodyIsActive }
        private enum NotificationSettingsType { EmailSettingsType, OtherSettingsType }
        /// <summary>
        /// All is 0, so it is the default value of an uninitialised processNotifications.
        /// </summary>
        private enum processNotifications { All, Email, Voice, SMS, Facility, ProximityVoice, ProximityText }
    }
}
