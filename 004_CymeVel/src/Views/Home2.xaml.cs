/*
 * Defines data-binding helpers for the Home2 page: a pairing of a trip type with its display text,
 * and three providers that each read a string list held on the running App instance.
 */
using Newtonsoft.Json;
using OxyPlot;
using RestSharp;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVInfrastructure.SvShared;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Application = System.Windows.Application;
using Path = System.IO.Path;


namespace CymeVel.Views
{
    public class TripTypeSelect
    {
        public RunEventEnum.TripType TripType { get; set; }
        public string Description { set; get; }
    }

    public partial class Home2 : Page
    {
    }

    public class TripOtherProvider
    {
        /// <summary>
        /// ToList builds a new list on every read, so callers get a copy, and edits to it never
        /// reach the App's list.
        /// </summary>
        public List<string> TripOtherStringList => ((App)Application.Current).TripOtherStringList.ToList();
    }

    public class TripOther1Provider
    {
        public List<string> TripOther1StringList => ((App)Application.Current).TripOther1StringList.ToList();
    }
    public class DriverNoShowProvider
    {
        public List<string> DriverNoShowReasonStringList => ((App)Application.Current).DriverNoShowReasonStringList.ToList();
    }
}
