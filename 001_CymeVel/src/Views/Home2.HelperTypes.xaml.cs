/*
 * Defines small helper types for the Home2 page: a trip-type choice with a dry-run flag and
 * description, a tab index constant, and two providers that expose the application's string lists
 * as List<string> values. Each provider reads App.Current on every get, so it reflects the lists'
 * current contents.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.Xml;
using System.Xml.Serialization;

using System.Deployment.Application;
using System.Web;

using System.Xml.Linq; // For Element Constructors


using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;

using Size = global::System.Windows.Size;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using SchAlgoLib.Model;
using CymeVel;
using System.Data.SqlClient;
using System.Data.OleDb;
using ICSharpCode.SharpZipLib.Zip;
using RestSharp;

using System.ComponentModel;


namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Home2.xaml
    /// </summary>
    public partial class Home2 : Page
    {
	}

	public class TripTypeSelect
	{
		/// <summary>
		/// Null stands for both types.
		/// </summary>
		public RunEventEnum.TripType? TripType { get; set; }
		public bool IsDryRun { get; set; }
		public string Description { get; set; }
	}

	/// <summary>
	/// The trip detail tabs by index.
	/// </summary>
	public enum TripDetailTabTab
	{
		/// <summary>
		/// The tab's position among the trip detail tabs, counting from zero.
		/// </summary>
		CalendarTripTab = 5
	}

	public class TripOtherProvider
	{
		/// <summary>
		/// ToList builds a new list on every read, so edits to the returned list never change
		/// App.Current's collection.
		/// </summary>
		public List<string> TripOtherStringList { get { return App.Current.TripOtherStringList.ToList<string>(); } }
	}

	public class TripOther1Provider
	{
		/// <summary>
		/// Builds a fresh copy on each read, as TripOtherStringList does.
		/// </summary>
		public List<string> TripOther1StringList { get { return App.Current.TripOther1StringList.ToList<string>(); } }
	}
}
