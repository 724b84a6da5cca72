/*
 * Runs the startup sequence that follows this page's load: pre-login checks, a modal login window,
 * then a chain of asynchronous service calls that fill shared state on the App object before
 * moving to the first available tab. Each completion handler starts the next request, so the order
 * is: optional web login, server time, startup info, notification settings, settings, drivers when
 * enabled, funding sources, and the agreement check. The WebView2 control is prepared in the
 * constructor and used only at the end, to show a notification page before navigation. Progress
 * text goes through Dispatcher.Invoke, so handlers can update it whichever thread raises them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using CymeVel.PopupWindows;
using CymeVel.Tools;
using CymeVel.User_Controls;
using CymeVel.Utils;

namespace CymeVel.Views
{
	/// <summary>
	/// LoginPage
	/// </summary>
	public partial class LoginPage : Page
	{
		/// <summary>
		/// Local clock reading taken in ContinueLogin just before the server time request is sent.
		/// </summary>
		private DateTime _localNowTime;
		/// <summary>
		/// Parsed from the "ShowDefaultDriver" setting; when true, the employee list is fetched
		/// before funding sources.
		/// </summary>
		private bool _showDriver;
		/// <summary>
		/// Set from the major version in the constructor: below 4 shows the upgrade message,
		/// exactly 4 searches for an old install. For higher versions no assignment is made, so it
		/// holds the enum's default value.
		/// </summary>
		private readonly PreLoadCheck _preLoadCheckType;
		/// <summary>
		/// Hidden control created only after a successful login when web rendering is possible; its
		/// three events carry the web login forward.
		/// </summary>
		private WebApplicationControl myWebApp;

		private static App CurrentApp
		{
			get { return (App)Application.Current; }
		}

		public LoginPage()
		{
			InitializeComponent();
			if (CurrentApp.CanRenderWebComponent)
			{
				// This is not awaited, so the CoreWebView2 settings may still be unset when the page
				// loads. A failure inside it hides the browser, as when no runtime is installed.
				InitializeWebbrowserAsync();
			}
			else
			{
				webBrowserAd.Visibility = Visibility.Collapsed;
			}
			// Appends to the text already set in XAML rather than replacing it.
			textBlock.Text += UtilTool.GetProductName();
			// The wait panel stays hidden until the web login control reports it has initialized.
			borderWait1.Visibility = Visibility.Collapsed;
			if (VersionObject.Version.Major < 4)
			{
				_preLoadCheckType = PreLoadCheck.ShowUpgradeNagMessage;
			}
			else if (VersionObject.Version.Major == 4)
			{
				_preLoadCheckType = PreLoadCheck.CheckForOldDesktop;
			}
		}

		private async void InitializeWebbrowserAsync()
		{
			try
			{
				// The user data folder is created first, so CoreWebView2Environment gets a folder
				// that exists; CreateDirectory does nothing if it is already there.
				string webDirectory = CurrentApp.WebDirectory;
				Directory.CreateDirectory(webDirectory);
				CoreWebView2Environment environment = await CoreWebView2Environment.CreateAsync(null, webDirectory, null);
				await webBrowserAd.EnsureCoreWebView2Async(environment);
				webBrowserAd.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
				webBrowserAd.CoreWebView2.Settings.AreDevToolsEnabled = false;
				webBrowserAd.CoreWebView2.Profile.PreferredTrackingPreventionLevel = CoreWebView2TrackingPreventionLevel.Strict;
				webBrowserAd.CoreWebView2.ContextMenuRequested += CoreWebView2_ContextMenuRequested;
			}
			catch (Exception)
			{
				webBrowserAd.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Marking the request handled suppresses any menu, on top of the default menus disabled in
		/// InitializeWebbrowserAsync.
		/// </summary>
		private void CoreWebView2_ContextMenuRequested(object sender, CoreWebView2ContextMenuRequestedEventArgs e)
		{
			e.Handled = true;
		}

		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			// Shutdown only requests that the application exit, so the return is needed to keep
			// the login window from opening afterwards.
			if (UtilTool.IsCurrentApplicationPinned())
			{
				MessageBox.Show("Starting GalbeVan from the Task Bar not allowed. Contact GalbeVan support.");
				Application.Current.Shutdown();
				return;
			}
			try
			{
				if (_preLoadCheckType == PreLoadCheck.CheckForOldDesktop)
				{
					// This searches the per-user ClickOnce store for another install of
					// CymeVel.exe. Failures are swallowed below so that login always goes on.
					string appsFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Apps\\2.0";
					if (Directory.Exists(appsFolder) && Directory.GetFiles(appsFolder, "CymeVel.exe", SearchOption.AllDirectories).Any())
					{
						PreLoginMessage message = new PreLoginMessage(0);
						// ShowDialog blocks, so the login window opens only after this message is
						// closed.
						message.ShowDialog();
					}
				}
				else if (_preLoadCheckType == PreLoadCheck.ShowUpgradeNagMessage)
				{
					PreLoginMessage message = new PreLoginMessage(1);
					message.ShowDialog();
				}
			}
			catch (Exception)
			{
			}
			ShowLogin();
		}

		/// <summary>
		/// The Closed handler is attached before ShowDialog so that closing the dialog always
		/// reaches liWindow_Closed.
		/// </summary>
		private void ShowLogin()
		{
			LoginWindow loginWindow = new LoginWindow(true);
			loginWindow.Closed += liWindow_Closed;
			loginWindow.ShowDialog();
		}

		private void liWindow_Closed(object sender, EventArgs e)
		{
			// Only a true DialogResult moves on; a false one leaves the page as it is with no
			// further step started.
			if (((LoginWindow)sender).DialogResult.Value)
			{
				if (CurrentApp.MainPage.WindowState == WindowState.Minimized)
				{
					CurrentApp.MainPage.WindowState = WindowState.Normal;
				}
				CurrentApp.MainPage.Activate();
				populateScreen();
			}
		}

		/// <summary>
		/// With web rendering, the hidden control's events decide when ContinueLogin runs; without
		/// it, web login is marked unsuccessful and the chain starts at once. FireOnInitialDataLoad
		/// is raised in both cases, before any service data has arrived.
		/// </summary>
		private async void populateScreen()
		{
			if (CurrentApp.CanRenderWebComponent)
			{
				myWebApp = new WebApplicationControl();
				waitGrid.Children.Add(myWebApp);
				myWebApp.Visibility = Visibility.Hidden;
				myWebApp.OnInitilized += MyWebApp_OnInitilized;
				myWebApp.OnLoginSuccess += MyWebApp_OnLoginSuccess;
				myWebApp.OnLoginFailure += MyWebApp_OnLoginFailure;
			}
			else
			{
				CurrentApp.WebLoginSuccessful = false;
				ContinueLogin();
			}
			CurrentApp.FireOnInitialDataLoad();
		}

		/// <summary>
		/// Shows the wait panel and spinner, then starts the web login, whose outcome raises either
		/// OnLoginSuccess or OnLoginFailure.
		/// </summary>
		private void MyWebApp_OnInitilized(object sender, EventArgs e)
		{
			Dispatcher.Invoke(new Action(() =>
			{
				borderWait1.Visibility = Visibility.Visible;
				indicatorWait1.Start();
				textBlockLoading1.Text = "Getting Web Login Info...";
			}));
			myWebApp.Login();
		}

		private void MyWebApp_OnLoginSuccess(object sender, EventArgs e)
		{
			CurrentApp.WebLoginSuccessful = true;
			ContinueLogin();
		}

		/// <summary>
		/// Every failure continues the login with WebLoginSuccessful false; only the one message
		/// offers to install the missing runtime.
		/// </summary>
		private void MyWebApp_OnLoginFailure(object sender, LoginResultEventArgs e)
		{
			if (e.Message.Equals("Web Component Unavailable", StringComparison.InvariantCultureIgnoreCase))
			{
				// The method is not awaited, but it runs synchronously until its first await.
				// ContinueLogin therefore starts after the user answers the prompt and the save
				// dialog, while the download may still be running.
				ShowWebLoginFailedMessage();
			}
			CurrentApp.WebLoginSuccessful = false;
			ContinueLogin();
		}

		private async void ShowWebLoginFailedMessage()
		{
			string message = "The Web Login failed."
				+ "\r\nYour system is missing a required Microsoft component."
				+ "\r\n\r\nDo you wish to install it now?"
				+ "\r\n\r\nClicking Yes will open a download dialog. "
				+ "You will need to close GalbeVan Desktop and run the \"MicrosoftEdgeWebview2Setup.exe\" "
				+ "file that was downloaded to install it. After it is installed, you can open GalbeVan "
				+ "Desktop and the Web Login should work correctly."
				+ "\r\n\r\nClicking No will continue logging you in to GalbeVan Desktop, but you will not "
				+ "have access to anywhere in the Desktop that the Web Login is required.";
			// Any answer other than Yes, including closing the box, ends here with nothing
			// downloaded.
			if (MessageBox.Show(message, "Web Login Failed", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
			{
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog
			{
				Title = "Save MicrosoftEdgeWebview2Setup.exe",
				FileName = "MicrosoftEdgeWebview2Setup.exe",
				Filter = "Executable Files (*.exe)|*.exe",
				DefaultExt = ".exe"
			};
			if (saveFileDialog.ShowDialog().GetValueOrDefault())
			{
				string savePath = saveFileDialog.FileName;
				try
				{
					await DownloadFileAsync("https://go.microsoft.com/fwlink/p/?LinkId=2124703", savePath);
					MessageBox.Show("The file has been downloaded successfully!", "Download Complete", MessageBoxButton.OK, MessageBoxImage.Asterisk);
					// Starting the folder path with shell execute opens that folder, so the user
					// can find the saved installer.
					Process.Start(new ProcessStartInfo
					{
						FileName = Path.GetDirectoryName(savePath),
						UseShellExecute = true
					});
				}
				catch (Exception ex)
				{
					// Errors from DownloadFileAsync, including its status-code exception, are
					// reported here and not rethrown.
					MessageBox.Show("An error occurred while downloading the file: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
		}

		/// <summary>
		/// A new HttpClient is used per call and disposed with the using block. A non-success
		/// status throws before the file is opened, so no file is created in that case.
		/// FileMode.Create overwrites an existing file at the path.
		/// </summary>
		private async Task DownloadFileAsync(string url, string destinationPath)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				HttpResponseMessage response = await httpClient.GetAsync(url);
				if (!response.IsSuccessStatusCode)
				{
					throw new Exception(string.Format("Failed to download file. Status code: {0}", response.StatusCode));
				}
				using (FileStream fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					await response.Content.CopyToAsync(fileStream);
				}
			}
		}

		/// <summary>
		/// Sets the wait cursor, which is restored only in client_GetFundingSourcesCompleted. The
		/// server time request is sent after SetNavLinks.
		/// </summary>
		private void ContinueLogin()
		{
			Dispatcher.Invoke(new Action(() =>
			{
				textBlockLoading1.Text = "Getting time info...";
			}));
			Cursor = Cursors.Wait;
			CymeVel.SVServiceReference.Service1Client client = CurrentApp.GetSVServiceClient();
			_localNowTime = DateTime.Now;
			client.GetNowForClientCompleted += client_GetNowForClientCompleted;
			CurrentApp.MainPage.SetNavLinks();
			client.GetNowForClientAsync(CurrentApp.WCFToken, CurrentApp.User.SVClientId);
		}

		/// <summary>
		/// Reading e.Result rethrows a failed call, which lands in the catch; no further request is
		/// sent, so the chain stops there.
		/// </summary>
		private void client_GetNowForClientCompleted(object sender, CymeVel.SVServiceReference.GetNowForClientCompletedEventArgs e)
		{
			try
			{
				if (!e.Result.HasValue)
				{
					MessageBox.Show("Time Zone Not Set! Contact support.");
					CurrentApp.HomePageSelectedDate = DateTime.Today;
				}
				else
				{
					// Only the date part is kept, so a server time of 17:45 on a given day becomes
					// midnight of that day.
					CurrentApp.HomePageSelectedDate = new DateTime(e.Result.Value.Year, e.Result.Value.Month, e.Result.Value.Day);
				}
				Dispatcher.Invoke(new Action(() =>
				{
					textBlockLoading1.Text = "Getting startup info...";
				}));
				CymeVel.SVServiceReference.Service1Client client = CurrentApp.GetSVServiceClient();
				client.GetStartupInfoCompleted += client_GetStartupInfoCompleted;
				client.GetStartupInfoAsync(CurrentApp.WCFToken, CurrentApp.User.SVClientId);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error 1:" + ex.Message);
			}
		}

		/// <summary>
		/// Fills shared lookup data on the App object from one startup payload. Most collections
		/// are rebuilt from scratch, so a repeated login replaces the earlier values rather than
		/// adding to them. Any exception stops the method, including the notification settings step
		/// that starts partway down.
		/// </summary>
		private void client_GetStartupInfoCompleted(object sender, CymeVel.SVServiceReference.GetStartupInfoCompletedEventArgs e)
		{
			try
			{
				App app = CurrentApp;
				app.ClientData = e.Result.ClientData;
				app.ClientInfo = e.Result;
				app.CalendarCreateDaysInAdvance = e.Result.CalendarMaintainDaysInAdvance;
				app.CapacityTypeList = CollectionUtils.ToObservableCollection<SchAlgoLib.Model.NCapcityType>(e.Result.CapacityTypes);
				app.SpaceTypes = new ObservableCollection<SchAlgoLib.Model.NSpaceType>();
				app.SpaceTypeDictionary = new Dictionary<string, SchAlgoLib.Model.NSpaceType>();
				app.DictLanguages = new Dictionary<string, SVModel.TwilioLanguageCodes>();
				app.SpaceTypeCountList = new ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>();
				app.DriverNoShowReasons = new ObservableCollection<SVModel.DriverNoShowReason>();
				UtilTool.InitClientTime(e.Result.BaseTimeZoneOffset, e.Result.IsDaylightSavingsTime);
				bool hasBreakSpaceType = false;

				// Dictionary.Add throws on a duplicate language code, which ends the whole method
				// in the catch.
				foreach (SVModel.TwilioLanguageCodes languageCode in e.Result.LanguageCodes)
				{
					app.DictLanguages.Add(languageCode.Code, languageCode);
				}

				// Each space type is copied into a new object. A "[BRK]" entry marks that break
				// rows are added to every capacity type below.
				foreach (SchAlgoLib.Model.NSpaceType resultSpaceType in e.Result.SpaceTypes)
				{
					if (resultSpaceType.SpaceType == "[BRK]")
					{
						hasBreakSpaceType = true;
					}
					SchAlgoLib.Model.NSpaceType spaceType = new SchAlgoLib.Model.NSpaceType
					{
						Description = resultSpaceType.Description,
						SpaceType = resultSpaceType.SpaceType,
						LoadTime = resultSpaceType.LoadTime,
						UnloadTime = resultSpaceType.UnloadTime,
						Inactive = resultSpaceType.Inactive,
						IsDefaultPrimitiveSpaceType = resultSpaceType.IsDefaultPrimitiveSpaceType,
						PrimitiveSpaceType = resultSpaceType.PrimitiveSpaceType
					};
					// The count entry, the list and the dictionary all share the same copied
					// instance; a duplicate SpaceType key throws on the dictionary Add.
					app.SpaceTypeCountList.Add(new SchAlgoLib.Model.NSpaceTypeCount { SpaceType = spaceType });
					app.SpaceTypes.Add(spaceType);
					app.SpaceTypeDictionary.Add(spaceType.SpaceType, spaceType);
				}

				app.DriverNoShowReasons = CollectionUtils.ToObservableCollection<SVModel.DriverNoShowReason>(e.Result.DriverNoShowReasons);
				app.CapacityTypesDetail = CollectionUtils.ToObservableCollection<SVModel.NCapacityTypeDetail>(e.Result.CapacityTypeDetail);
				// The static dictionary is replaced on every login, so entries from an earlier run
				// do not remain.
				SchAlgoLibHelper._capacityTypeDictionary = new Dictionary<string, SchAlgoLib.Model.NCapcityType>();

				foreach (SchAlgoLib.Model.NCapcityType capacityType in e.Result.CapacityTypes)
				{
					SchAlgoLib.Model.NCapcityType newCapacityType = new SchAlgoLib.Model.NCapcityType
					{
						CapacityType = capacityType.CapacityType,
						SpaceTypeCapcities = new List<SchAlgoLib.Model.NSpaceTypeCapacity>()
					};
					// The query is deferred, so it is evaluated again for the Distinct below and
					// for each FirstOrDefault.
					IEnumerable<SVModel.NCapacityTypeDetail> details = app.CapacityTypesDetail
						.Where(capDetail => capDetail.CapacityType == capacityType.CapacityType && !capDetail.IsPrimitiveCapacityTypeDetail);

					// Builds a full grid with one entry per distinct sequence and space type. With
					// sequences 1 and 2 and space types A and B, four entries result; if no detail
					// matches (2, B), that entry gets capacity 0.
					foreach (int seq in details.Select(x => x.Sequence).Distinct())
					{
						foreach (SchAlgoLib.Model.NSpaceType spaceType in app.SpaceTypes)
						{
							SVModel.NCapacityTypeDetail detail = details.FirstOrDefault(x => x.SapceType == spaceType.SpaceType && x.Sequence == seq);
							newCapacityType.SpaceTypeCapcities.Add(new SchAlgoLib.Model.NSpaceTypeCapacity
							{
								Capapcity = (object)detail == null ? 0 : detail.Capacity,
								Sequence = seq,
								SpaceType = spaceType.SpaceType
							});
						}
					}

					// Adds a break step one past the highest sequence, with capacity 1 for "[BRK]"
					// and 0 for every other type. A max sequence of 2 gives break sequence 3. It
					// is skipped when no sequences exist, since Max would throw on an empty list.
					if (hasBreakSpaceType && newCapacityType.SpaceTypeCapcities.Count > 0)
					{
						int breakSequence = newCapacityType.SpaceTypeCapcities.Max(x => x.Sequence) + 1;
						newCapacityType.SpaceTypeCapcities.Add(new SchAlgoLib.Model.NSpaceTypeCapacity
						{
							Capapcity = 1,
							Sequence = breakSequence,
							SpaceType = "[BRK]"
						});
						foreach (SchAlgoLib.Model.NSpaceType spaceType in app.SpaceTypes.Where(x => x.SpaceType != "[BRK]").ToList())
						{
							newCapacityType.SpaceTypeCapcities.Add(new SchAlgoLib.Model.NSpaceTypeCapacity
							{
								Capapcity = 0,
								Sequence = breakSequence,
								SpaceType = spaceType.SpaceType
							});
						}
					}

					// When a capacity type appears twice, the first built entry is kept and later
					// ones are dropped.
					if (!SchAlgoLibHelper._capacityTypeDictionary.ContainsKey(capacityType.CapacityType))
					{
						SchAlgoLibHelper._capacityTypeDictionary.Add(capacityType.CapacityType, newCapacityType);
					}
				}

				SchAlgoLibHelper._speedList = e.Result.Speeds;
				app.AllViolationSets = e.Result.ViolationSets;
				// If several sets share a type, the last one wins; types outside the three cases
				// are only kept in AllViolationSets.
				foreach (SchAlgoLib.Model.NViolationSet violationSet in e.Result.ViolationSets)
				{
					switch (violationSet.Type)
					{
						case SchAlgoLib.Model.NViolationSet.SetType.Batch:
							app.VioSetBatch = violationSet;
							break;
						case SchAlgoLib.Model.NViolationSet.SetType.SingleInsert:
							app.VioSetSingle = violationSet;
							break;
						case SchAlgoLib.Model.NViolationSet.SetType.Force:
							app.VioSetForce = violationSet;
							break;
					}
				}

				ObservableCollection<SVModel.VehicleGroup> vehicleGroups = new ObservableCollection<SVModel.VehicleGroup>();
				foreach (SVModel.VehicleGroup vehicleGroup in e.Result.VehicleGroups)
				{
					// Copies only the listed fields into new objects; any other VehicleGroup
					// properties stay at their defaults.
					vehicleGroups.Add(new SVModel.VehicleGroup
					{
						Description = vehicleGroup.Description,
						HexColor = vehicleGroup.HexColor,
						Name = vehicleGroup.Name,
						VehicleGroupId = vehicleGroup.VehicleGroupId,
						TimeZone = vehicleGroup.TimeZone,
						TimeZoneId = vehicleGroup.TimeZoneId
					});
				}
				app.VehicleGroups = vehicleGroups;
				app.TripOtherList = CollectionUtils.ToObservableCollection<SVModel.TripOther>(e.Result.TripOther);
				// Starts the next step of the chain; the brokerage fields below are assigned after
				// that request has been sent.
				GetNotificationSettings();
				app.BrokerageCancelAndRerouteReasons = e.Result.BrokerageCancelAndRerouteReasons;
				app.BrokerageSpaceTypes = e.Result.BrokerageSpaceTypes;
				// The derived brokerage lists are only assigned when the source is non-empty;
				// otherwise any earlier values stay.
				if (e.Result.BrokerageCancelAndRerouteReasons != null && e.Result.BrokerageCancelAndRerouteReasons.Any())
				{
					app.BrokeragesWithCancelReasons = e.Result.BrokerageCancelAndRerouteReasons.Select(b => b.Brokerage).Distinct().ToList();
				}
				if (e.Result.BrokerageSpaceTypes != null && e.Result.BrokerageSpaceTypes.Any())
				{
					app.BrokeragesWithBrokerageSpaceTypes = e.Result.BrokerageSpaceTypes.Select(b => b.Brokerage).Distinct().ToList();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error 2:" + ex.Message);
			}
		}

		private void GetNotificationSettings()
		{
			Dispatcher.Invoke(new Action(() =>
			{
				textBlockLoading1.Text = "Getting notification settings...";
			}));
			CymeVel.SVServiceReference2.Service2Client proxy = CurrentApp.GetService2Proxy();
			proxy.GetNotificationSettingsCompleted += myProxy_GetNotificationSettingsCompleted;
			proxy.GetNotificationSettingsAsync(CurrentApp.User.SVClientId);
		}

		/// <summary>
		/// Unlike the earlier handlers, an error is reported and the chain still goes on to
		/// GetSettings.
		/// </summary>
		private void myProxy_GetNotificationSettingsCompleted(object sender, CymeVel.SVServiceReference2.GetNotificationSettingsCompletedEventArgs e)
		{
			try
			{
				CurrentApp.NotificationSettings = e.Result;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error 41:" + ex.Message);
			}
			GetSettings();
		}

		private void GetSettings()
		{
			Dispatcher.Invoke(new Action(() =>
			{
				textBlockLoading1.Text = "Getting settings...";
			}));
			CymeVel.SVServiceReference2.Service2Client proxy = CurrentApp.GetService2Proxy();
			proxy.GetSettings1Completed += myProxy_GetSettings1Completed;
			proxy.GetSettings1Async(CurrentApp.User.SVClientId);
		}

		/// <summary>
		/// Reads the driver flag, stores settings and awaits messaging setup, then branches. When
		/// drivers are shown, funding sources are requested from the employee handler instead; the
		/// return keeps them from being requested twice.
		/// </summary>
		private async void myProxy_GetSettings1Completed(object sender, CymeVel.SVServiceReference2.GetSettings1CompletedEventArgs e)
		{
			try
			{
				textBlockLoading1.Dispatcher.Invoke(new Action(() =>
				{
					textBlockLoading1.Text = "Initializing messaging...";
				}));
				// Single throws if there is no "ShowDefaultDriver" setting or more than one. The
				// catch then reports it, Settings is not updated and the chain stops.
				CymeVel.SVServiceReference2.Setting1 showDriverSetting = e.Result.Single(x => x.Type == "ShowDefaultDriver");
				_showDriver = false;
				// TryParse accepts "true" or "false" in any case; any other value leaves
				// _showDriver false.
				bool.TryParse(showDriverSetting.Value, out _showDriver);
				CurrentApp.Settings = e.Result;
				CurrentApp.ServiceBusTool = new ServiceBusTool(CurrentApp.User.SVClientId, CurrentApp.User.Email);
				CurrentApp.ServiceBusTool.OnInitStatusChange += ServiceBusTool_OnInitStatusChange;
				// The driver and funding source requests wait until messaging setup finishes; its
				// progress arrives through ServiceBusTool_OnInitStatusChange.
				await CurrentApp.ServiceBusTool.Initalize(CurrentApp.ClientData.ServiceBusConnectionString);
				if (_showDriver)
				{
					CymeVel.SVServiceReference.Service1Client employeeClient = CurrentApp.GetSVServiceClient();
					Dispatcher.Invoke(new Action(() =>
					{
						textBlockLoading1.Text = "Getting drivers...";
					}));
					employeeClient.GetEmployeesQuickCompleted += getEmployeeProxy_GetEmployeesQuickCompleted;
					employeeClient.GetEmployeesQuickAsync(CurrentApp.WCFToken, CurrentApp.User.SVClientId);
					return;
				}
				Dispatcher.Invoke(new Action(() =>
				{
					textBlockLoading1.Text = "Getting Funding Sources...";
				}));
				CymeVel.SVServiceReference.Service1Client client = CurrentApp.GetSVServiceClient();
				client.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
				client.GetFundingSourcesAsync(CurrentApp.WCFToken, CurrentApp.User.SVClientId);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error 3:" + ex.Message);
			}
		}

		/// <summary>
		/// The status text arrives as the sender argument, so it is cast to string for display.
		/// </summary>
		private void ServiceBusTool_OnInitStatusChange(object sender)
		{
			textBlockLoading1.Dispatcher.Invoke(new Action(() =>
			{
				textBlockLoading1.Text = (string)sender;
			}));
		}

		/// <summary>
		/// A failed employee load is reported, but funding sources are still requested.
		/// </summary>
		private void getEmployeeProxy_GetEmployeesQuickCompleted(object sender, CymeVel.SVServiceReference.GetEmployeesQuickCompletedEventArgs e)
		{
			try
			{
				CurrentApp.EmployeeList = CollectionUtils.ToObservableCollection<SVModel.NEmployee>(e.Result);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error 4:" + ex.Message);
			}
			Dispatcher.Invoke(new Action(() =>
			{
				textBlockLoading1.Text = "Getting Funding Sources...";
			}));
			CymeVel.SVServiceReference.Service1Client client = CurrentApp.GetSVServiceClient();
			client.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
			client.GetFundingSourcesAsync(CurrentApp.WCFToken, CurrentApp.User.SVClientId);
		}

		/// <summary>
		/// Filters funding sources for the user, then restores the cursor, raises the data-complete
		/// event and moves to the agreement check.
		/// </summary>
		private void client_GetFundingSourcesCompleted(object sender, CymeVel.SVServiceReference.GetFundingSourcesCompletedEventArgs e)
		{
			App app = CurrentApp;
			try
			{
				app.CompleteFundingSourceList = e.Result.ToList();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error 5:" + ex.Message);
				// On error the list is empty, so the filter below yields nothing but the login
				// still completes.
				app.CompleteFundingSourceList = new List<SVModel.FundingSource>();
			}
			ObservableCollection<SVModel.FundingSource> fundingSources = new ObservableCollection<SVModel.FundingSource>();
			foreach (SVModel.FundingSource fundingSource in app.CompleteFundingSourceList)
			{
				// Each flag restricts only its own kind of source; an empty ID list allows all of
				// that kind. With PayeeIds {7} and no FundingSourceIds, payee 7 is kept, payee 8
				// is dropped and every non-payee source is kept.
				bool payeeAllowed = !fundingSource.IsPayee || app.User.PayeeIds.Count <= 0 || app.User.PayeeIds.Contains(fundingSource.FundingSourceId);
				bool fundingSourceAllowed = fundingSource.IsPayee || app.User.FundingSourceIds.Count <= 0 || app.User.FundingSourceIds.Contains(fundingSource.FundingSourceId);
				if (payeeAllowed && fundingSourceAllowed)
				{
					fundingSources.Add(fundingSource);
				}
			}
			app.FundingSourceList = fundingSources;
			Cursor = Cursors.Arrow;
			app.FireOnInitialDataLoadComplete();
			CheckAgreement();
		}

		/// <summary>
		/// Shows the client's pending agreement (pricing terms), if the service has one, before the
		/// first page opens; an accepted agreement is recorded, and refusing one that cannot be
		/// bypassed ends the session.
		/// </summary>
		private void CheckAgreement()
		{
			CymeVel.SVServiceReference.Service1Client client = CurrentApp.GetSVServiceClient();
			client.GetClientAgreementsCompleted += client_GetClientAgreementsCompleted;
			// AgreementName selects which agreement the service returns for this client.
			client.GetClientAgreementsAsync(CurrentApp.WCFToken, CurrentApp.ClientData, AgreementName);
		}

		private const string AgreementName = "September-2023";

		private void client_GetClientAgreementsCompleted(object sender, CymeVel.SVServiceReference.GetClientAgreementsCompletedEventArgs e)
		{
			// A failed request is treated like having no agreement, so login continues to
			// FinishLogin.
			SVModel.Agreements agreement = e.Error == null ? e.Result : null;
			if (agreement != null && agreement.IsActive)
			{
				AgreementWindow agreementWindow = new AgreementWindow(agreement);
				agreementWindow.ShowDialog();
				if (agreementWindow.Agrees)
				{
					CymeVel.SVServiceReference.Service1Client client = CurrentApp.GetSVServiceClient();
					// Sent without a completion handler, so the outcome of recording the
					// acceptance is not checked before login continues.
					client.AcceptAgreementAsync(CurrentApp.WCFToken, new SVModel.AgreementsSigned
					{
						AgreementId = agreement.AgreementId,
						SignedByEmployeeId = CurrentApp.User.EmployeeId,
						ScheduleViewerClientId = CurrentApp.ClientData.ScheduleViewerClientId,
						AgreedOnUtc = DateTime.UtcNow,
						RecordedOnUtc = DateTime.UtcNow
					});
				}
				else if (!agreementWindow.Unauthorized && !agreementWindow.CanBypass)
				{
					Application.Current.Shutdown();
					return;
				}
			}
			FinishLogin();
		}

		/// <summary>
		/// Enables the timeout, starts trip offer polling, then shows a notification page or
		/// navigates at once. While the page is shown, navigation is disabled and waits for
		/// BtnContine_Click.
		/// </summary>
		private void FinishLogin()
		{
			CurrentApp.TimeoutTimerEnabled = true;
			CurrentApp.StartTripOfferPolling();
			string notificationUrl = CurrentApp.NotificationURL;
			// This version check reads the executing assembly, not VersionObject as the
			// constructor does. A fresh GUID in the query makes each URL differ.
			if (Assembly.GetExecutingAssembly().GetName().Version.Major < 4)
			{
				notificationUrl = string.Format("https://userguide.example/msi-installer.html?cb={0}", Guid.NewGuid());
			}
			if (!string.IsNullOrWhiteSpace(notificationUrl) && CurrentApp.CanRenderWebComponent)
			{
				CurrentApp.MainPage.NavigationGrid.IsEnabled = false;
				webBrowserAd.Source = new Uri(notificationUrl);
				gridAd.Visibility = Visibility.Visible;
				// The storyboard is looked up by key and only started if found; it repeats until
				// the page navigates away.
				Storyboard storyboard = (Storyboard)TryFindResource("StoryboardContinue");
				if (storyboard != null)
				{
					storyboard.RepeatBehavior = RepeatBehavior.Forever;
					storyboard.Begin();
				}
			}
			else
			{
				NavigateToFirstPage();
			}
		}

		/// <summary>
		/// Picks the first tab in the fixed order that exists in NavigationDict. If "Home" is
		/// missing but "Dispatch" is present, Dispatch is selected and its page opened. The
		/// navigation grid is re-enabled first, since FinishLogin may have disabled it.
		/// </summary>
		private void NavigateToFirstPage()
		{
			CurrentApp.MainPage.NavigationGrid.IsEnabled = true;
			string[] tabNames = new string[] { "Home", "Data", "Dispatch", "Reports", "Admin", "Where's My Ride" };
			string firstPage = string.Empty;
			foreach (string tabName in tabNames)
			{
				string page;
				if (CurrentApp.NavigationDict.TryGetValue(tabName, out page))
				{
					CurrentApp.MainPage.SetCurrentTabName(tabName);
					firstPage = page;
					break;
				}
			}
			Dispatcher.Invoke(new Action(() =>
			{
				indicatorWait1.Stop();
				textBlockLoading1.Text = "Navigating to home...";
			}));
			NavigationService.Navigate(new Uri(firstPage, UriKind.Relative));
			NavigationService.RemoveBackEntry();
		}

		/// <summary>
		/// Ends the notification step shown by FinishLogin.
		/// </summary>
		private void BtnContine_Click(object sender, RoutedEventArgs e)
		{
			NavigateToFirstPage();
		}
	}
}
