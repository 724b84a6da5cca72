/*
 * Pre-login window that shows either the old-desktop-client panels or the upgrade panels, chosen
 * by the type passed in, and lets the user download and run an uninstaller or a new installer.
 * Each download button opens a save dialog, stores the chosen path in downloadPath and starts an
 * asynchronous download. That download's completion handler checks the same path and launches the
 * file elevated. Each completion handler ends by re-enabling its button and setting DialogResult
 * to true.
 */
using System;
using System.Windows;

namespace CymeVel.PopupWindows
{
	public partial class PreLoginMessage : Window
	{
		/// <summary>
		/// Both download buttons write this and the completion handlers read it, so it always holds
		/// the path most recently chosen in a save dialog.
		/// </summary>
		private string downloadPath = string.Empty;

		/// <summary>
		/// 0 selects the old-desktop-client layout and 1 the upgrade layout; other values leave the
		/// panels as the markup defines them.
		/// </summary>
		private int type;

		public PreLoginMessage(int type)
		{
			this.type = type;
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (type == 0)
            {
				pnlOldDesktopVersionHeader.Visibility = Visibility.Visible;
				pnlUpgradeHeader.Visibility = Visibility.Hidden;
				pnlOldDesktopVersionBody.Visibility = Visibility.Visible;
				pnlUpgradeBody.Visibility = Visibility.Hidden;
			}
			else if (type == 1)
			{
				pnlOldDesktopVersionHeader.Visibility = Visibility.Hidden;
				pnlUpgradeHeader.Visibility = Visibility.Visible;
				pnlOldDesktopVersionBody.Visibility = Visibility.Hidden;
				pnlUpgradeBody.Visibility = Visibility.Visible;
			}

			progDownload.Visibility = Visibility.Hidden;
		}

		private void btnShowUninstallLink_Click(object sender, RoutedEventArgs e)
		{
			pnlShowInstallInstructions.Visibility = Visibility.Hidden;
			pnlShowUninstallLink.Visibility = Visibility.Visible;
        }

		private void btnShowInstallInstructions_Click(object sender, RoutedEventArgs e)
		{
			pnlShowInstallInstructions.Visibility = Visibility.Visible;
			pnlShowUninstallLink.Visibility = Visibility.Hidden;
        }

		private void btnRemoveOldGalbevan_Click(object sender, RoutedEventArgs e)
		{
			// Disabled first so a second click cannot open another save dialog or start a parallel
			// download; it is re-enabled when the dialog is cancelled or the download completes.
			btnRemoveOldGalbevan.IsEnabled = false;
			Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
			saveFileDialog.FileName = "Galbevan.ClickOnce.Uninstaller";
			saveFileDialog.DefaultExt = "exe";
			saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			saveFileDialog.Filter = "Installer file (*.exe) | *.exe";
			var result = saveFileDialog.ShowDialog();
			downloadPath = saveFileDialog.FileName;
			if (result == true)
			{
				// Fetch file
				System.Net.WebClient client = new System.Net.WebClient();
				client.DownloadFileCompleted += ClientRemover_DownloadFileCompleted;
				client.DownloadFileAsync(new Uri("https://downloads.example/document/galbevan.desktop.uninstaller/Galbevan.ClickOnce.Uninstaller.exe"), saveFileDialog.FileName);
			}
			else
			{
				btnRemoveOldGalbevan.IsEnabled = true;
			}
		}

		private void ClientRemover_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// A cancelled or failed download, or a path with no file on disk, gets the same
			// warning as a failed uninstall.
			if (e.Cancelled || e.Error != null || !System.IO.File.Exists(downloadPath))
			{
				MessageBox.Show("We are not able to automaticly remove the old desktop client. You can try again or remove using the (Add Or Remove) setting in windows.", "Error Removing Old Desktop", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
			else
			{
				try
				{
					System.IO.FileInfo installerFileName = new System.IO.FileInfo(downloadPath);
					// The runas verb with shell execute asks Windows to elevate the uninstaller,
					// and WaitForExit blocks until it finishes so its exit code can be checked.
					System.Diagnostics.Process process = new System.Diagnostics.Process
					{
						StartInfo = new System.Diagnostics.ProcessStartInfo
						{
							FileName = installerFileName.Name,
							WorkingDirectory = installerFileName.DirectoryName,
							Verb = "runas",
							UseShellExecute = true
						}
					};

					process.Start();
					process.WaitForExit();

					if (process.ExitCode != 0)
					{
						MessageBox.Show("We are not able to automaticly remove the old desktop client. You can try again or remove using the (Add Or Remove) setting in windows.", "Error Removing Old Desktop", MessageBoxButton.OK, MessageBoxImage.Warning);
					}
				}
				catch (Exception ex)
				{
					// Exceptions from starting or waiting on the process, such as a refused
					// elevation prompt, are shown as their message.
					MessageBox.Show(ex.Message, "Error Removing Old Desktop", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}

			btnRemoveOldGalbevan.IsEnabled = true;
			// Setting DialogResult closes a window opened with ShowDialog, so the window closes
			// whether or not the removal worked.
			DialogResult = true;
		}

		private void btnDownloadNewInstaller_Click(object sender, RoutedEventArgs e)
		{
			btnDownloadNewInstaller.IsEnabled = false;
			// The progress bar is shown before the save dialog opens and hidden again if the user
			// cancels it.
			progDownload.Visibility = Visibility.Visible;
			Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
			saveFileDialog.FileName = "GalbevanDesktopInstaller";
			saveFileDialog.DefaultExt = "appinstaller";
			saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			saveFileDialog.Filter = "Installer file (*.appinstaller) | *.appinstaller";
			var result = saveFileDialog.ShowDialog();
			downloadPath = saveFileDialog.FileName;
			if (result == true)
			{
				// Fetch file
				System.Net.WebClient client = new System.Net.WebClient();
				client.DownloadFileCompleted += Client_DownloadFileCompleted;
				client.DownloadProgressChanged += Client_DownloadProgressChanged;
				client.DownloadFileAsync(new Uri("https://downloads.example/document/galbevan.desktop.store/GalbeVan.Installer.appinstaller"), saveFileDialog.FileName);
			}
			else
			{
				progDownload.Visibility = Visibility.Hidden;
				btnDownloadNewInstaller.IsEnabled = true;
			}
		}

		private void Client_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100; for example, it is 42 once 42% of the bytes
			// have arrived.
			progDownload.Value = e.ProgressPercentage;
		}

		private void Client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// An empty path skips straight to re-enabling the button and closing the window.
			if (!string.IsNullOrEmpty(downloadPath))
			{
				// Pauses the calling thread for one second before checking that the file exists.
				System.Threading.Thread.Sleep(1000);
				if (e.Cancelled || e.Error != null || !System.IO.File.Exists(downloadPath))
				{
					MessageBox.Show("Unable to download GalbeVan Installer", "Error Downloading GalbeVan Installer", MessageBoxButton.OK, MessageBoxImage.Warning);
				}
				else
				{
					try
					{
						MessageBoxResult result = MessageBox.Show("The new Galbevan Installer has been downloaded. Do you want to run the installer now?", "Run Installer", MessageBoxButton.YesNo, MessageBoxImage.Information);

						if (result == MessageBoxResult.Yes)
                        {
							System.IO.FileInfo installerFileName = new System.IO.FileInfo(downloadPath);

							// The batch file holds only the quoted installer path, such as
							// "C:\Docs\Setup.appinstaller", so running it opens that file through
							// its associated handler.
							System.IO.File.WriteAllText(System.IO.Path.Combine(installerFileName.DirectoryName, "runinstaller.bat"), "\"" + downloadPath + "\"");

							if (!System.IO.File.Exists(System.IO.Path.Combine(installerFileName.DirectoryName, "runinstaller.bat")))
							{
								MessageBox.Show("Unable to run GalbeVan Installer. You can try again or navigate to the download path and execute the installer manually.", "Error Running GalbeVan Installer", MessageBoxButton.OK, MessageBoxImage.Warning);
							}
							else
							{
								System.Diagnostics.Process process = new System.Diagnostics.Process
								{
									StartInfo = new System.Diagnostics.ProcessStartInfo
									{
										FileName = "runinstaller.bat",
										WorkingDirectory = installerFileName.DirectoryName,
										Verb = "runas",
										UseShellExecute = true
									}
								};

								// Waits for the elevated batch run to end before the batch file is
								// deleted.
								process.Start();
								process.WaitForExit();
								System.IO.File.Delete(System.IO.Path.Combine(installerFileName.DirectoryName, "runinstaller.bat"));
							}
						}
						
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "Error Installing GalbeVan", MessageBoxButton.OK, MessageBoxImage.Error);
					}

					// Reached after any download that passed the checks, so the application shuts
					// down whether the user chose Yes or No, or the launch threw.
					Application.Current.Shutdown();
				}
			}

			btnDownloadNewInstaller.IsEnabled = true;
			DialogResult = true;
		}
	}
}
