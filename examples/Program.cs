/*
 * Starts a WPF application for one receiver (handle 1) that has one paired device (5/2) and two
 * devices in reach (6/1 and 7/1), then opens the pairing window as a modal dialog at once. The
 * same Device object is both ApplicationSetting.CurrentDevice and the receiver the service answers
 * for, so requests built from the current device match its handle. The launch view model gets the
 * service wrapped in PairingServiceClient plus a name and picture helper read from a JSON file
 * beside the executable. Main returns once the dialog closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Contract.Common;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsVM;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Ixtelin.Welbevia.ViewModelCommon;

namespace PairingHost
{
    /// <summary>
    /// Does the host program's part: picks the receiver, joins the view models to the device service
    /// (here the stand-in from stubs/) and opens the pairing window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            // Both texts go into the application resources by key before any view model is built.
            application.Resources["DONGLE_PAIRING_UNPAIR_MESSAGE"] = "Unpair this device from the receiver?";
            application.Resources["DONGLE_PAIRING_UNPAIR_FAIL_MESSAGE"] = "The device could not be unpaired.";

            // The service compares handles only, so Handle here must equal the handle of
            // CurrentDevice set below.
            var receiver = new Device() { Handle = 1, Product_ID = 100, Edition_ID = 1 };
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = receiver;
            ApplicationSetting.GetApplicationSettingInstance().CurrentCulture = "en-US";

            // A scan reports only devices in reach that are not paired, so here it would find 6/1
            // and 7/1.
            var service = new StandInDualDongleClient(receiver,
                new[] { new PairedDevice() { Product_ID = 5, Edition_ID = 2 } },
                new[] { new ScannedDevices() { Product_ID = 6, Edition_ID = 1 }, new ScannedDevices() { Product_ID = 7, Edition_ID = 1 } });
            // The helper tests show that a missing file gives empty names and default pictures
            // rather than an error.
            var names = new GetProductNameAndImageHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "compatible-devices.json"));
            var launch = new PairingLaunchUserControlViewModel(new PairingServiceClient(service), names, service);

            // The host sets this command itself, so it decides how the window is built.
            launch.OpenPairingWindowCommand = new RelayCommand(parameter =>
            {
                var windowVM = launch.PairingLaunchWindowVM;
                var page = new ContentControl();
                // The path runs through the window's DataContext, so the shown content changes
                // whenever CurrentPageVM raises PropertyChanged.
                page.SetBinding(ContentControl.ContentProperty, new Binding("DongleOperationsViewModel.CurrentPageVM"));
                var window = new Window() { Title = "Pairing", Width = 480, Height = 360, DataContext = windowVM, Content = page };
                // LoadedCommand gets the window itself as its parameter.
                window.Loaded += (sender, e) => windowVM.LoadedCommand.Execute(window);
                window.Closed += (sender, e) => windowVM.UnLoadedCommand.Execute(null);
                // ShowDialog runs its own dispatcher loop, so Application.Run is never needed and
                // Main ends when the window closes.
                window.ShowDialog();
            });
            // Executed directly, so the window opens with no launch button.
            launch.OpenPairingWindowCommand.Execute(null);
        }
    }
}
