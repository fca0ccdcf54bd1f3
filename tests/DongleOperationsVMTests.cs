/*
 * Drives DongleOperationsVM over StandInDualDongleClient, with device 1/1 already paired. Each
 * test raises scanning events through the DeviceEventsClient singleton, or calls a handler
 * directly, and then checks which page view model is current. xUnit makes a new instance for each
 * test and calls Dispose after it. Dispose is what removes the handler that Open added, so the
 * process-wide events client never keeps a view model from an earlier test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Xunit;

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    /// <summary>
    /// The pairing window's pages as DongleOperationsVM switches them. OnLoad needs WPF, so each
    /// test listens with the public handlers itself and unloads the pages after.
    /// </summary>
    public class DongleOperationsVMTests : IDisposable
    {
        /// <summary>
        /// Set by Open; every test calls Open first, and Dispose relies on operations being set.
        /// </summary>
        private StandInDualDongleClient service;

        private DongleOperationsVM operations;

        private void Open(params ScannedDevices[] inReach)
        {
            // Paired device 1/1 matches none of the devices the tests put in reach, so every
            // device in reach is reported by a scan.
            service = Receiver.Start(new[] { Receiver.Paired(1, 1) }, inReach);
            operations = new DongleOperationsVM(new PairingServiceClient(service), Receiver.Names(), service);
            // Only the scanning handler is subscribed; the pairing tests call the pairing handler
            // directly.
            DeviceEventsClient.getInstance().OnDeviceScanningStatusChanged += operations.DeviceEventsClient_OnDeviceScanningStatusChanged;
        }

        public void Dispose()
        {
            // DeviceEventsClient is a single static instance, so a handler left here would react
            // to events raised by later tests.
            DeviceEventsClient.getInstance().OnDeviceScanningStatusChanged -= operations.DeviceEventsClient_OnDeviceScanningStatusChanged;
            // HomePageVMTests shows that an unloaded page ignores PairingStateMachine events, so
            // the next test's events do not reach these pages.
            operations.HomePageVM.OnUnLoad();
            operations.PairMultipleDevicePageVM.OnUnLoad();
        }

        private void Scanned(DeviceScanningStatus status, params ScannedDevices[] found)
        {
            // The count argument is the array's length, so it always agrees with the list.
            DeviceEventsClient.getInstance().DeviceScanningStatusChanged(Receiver.Dongle, (uint)status, (uint)found.Length, found.ToList());
        }

        [Fact]
        public void ScanPutsUpTheChoosePageWithTheDevicesInReach()
        {
            Open(Receiver.InReach(5, 2), Receiver.InReach(6, 1));

            // The service raises Scanning and then Completed with 5/2 and 6/1; neither is paired,
            // so both are found, and two devices bring up the choose page.
            operations.HomePageVM.ScanCommand.Execute(null);

            Assert.Same(operations.PairMultipleDevicePageVM, operations.CurrentPageVM);
            var found = operations.PairMultipleDevicePageVM.DongleDevices;
            // Names come from the helper, in the order the scan reported them.
            Assert.Equal(new[] { "Swift Mouse", "Slim Keyboard" }, found.Select(d => d.DeviceName));
            Assert.EndsWith("/5_2.png", found[0].PluginImagePath);
            Assert.EndsWith("/6_1.png", found[1].PluginImagePath);
        }

        [Fact]
        public void ScanningStatusShowsTheScanOrRescanPage()
        {
            Open();

            Scanned(DeviceScanningStatus.Scanning);
            Assert.Same(operations.ScanPageVM, operations.CurrentPageVM);
            Scanned(DeviceScanningStatus.Completed);
            Assert.Same(operations.ReScanPageVM, operations.CurrentPageVM);
            Scanned(DeviceScanningStatus.Scanning);
            // A null list with a count of zero is handled like an empty scan and shows the rescan
            // page.
            operations.DeviceEventsClient_OnDeviceScanningStatusChanged(Receiver.Dongle, (uint)DeviceScanningStatus.Completed, 0, null);
            Assert.Same(operations.ReScanPageVM, operations.CurrentPageVM);
            Scanned(DeviceScanningStatus.Scanning);
            // An error after scanning also leads to the rescan page.
            Scanned(DeviceScanningStatus.Error);
            Assert.Same(operations.ReScanPageVM, operations.CurrentPageVM);
        }

        [Fact]
        public async Task ASingleDeviceFoundIsPairedAtOnce()
        {
            Open(Receiver.InReach(5, 2));

            // With one device found, it is paired with no choice by the user. The service answers
            // with completed tasks, so the paired list can be read right after the event.
            Scanned(DeviceScanningStatus.Completed, Receiver.InReach(5, 2));

            var paired = (await service.GetDeviceConnectionStatus(Receiver.Dongle.Handle)).PairedDevices;
            Assert.Contains(paired, d => d.Product_ID == 5 && d.Edition_ID == 2);
        }

        [Fact]
        public void PairingErrorsShowTheRepairPage()
        {
            Open();

            foreach (var status in new[] { DevicePairingStatus.Error, DevicePairingStatus.PairingError })
            {
                // The page is reset to home on each pass, so the assertion proves the handler
                // switched it for both statuses.
                operations.CurrentPageVM = operations.HomePageVM;
                operations.DeviceEventsClient_OnDevicePairingStatusChanged(Receiver.Dongle, (uint)status);
                Assert.Same(operations.RepairDevicePageVM, operations.CurrentPageVM);
            }
        }
    }
}
