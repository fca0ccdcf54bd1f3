/*
 * Exercises the choose page over a receiver with nothing paired and with 5/1 and 5/2 in reach. The
 * page follows the pairing status events on DeviceEventsClient without OnLoad being called.
 * Because of that, Dispose unloads it after each test, so a page from one test does not react to
 * another test's events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Contract.Common;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Xunit;

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    public class PairMultipleDevicePageVMTests : IDisposable
    {
        private readonly StandInDualDongleClient service;

        private readonly PairMultipleDevicePageVM page;

        public PairMultipleDevicePageVMTests()
        {
            // Two editions of one product are in reach, so the test shows that the selected
            // edition is the one paired, not just the product.
            service = Receiver.Start(new PairedDevice[0], Receiver.InReach(5, 1), Receiver.InReach(5, 2));
            page = new PairMultipleDevicePageVM(new PairingServiceClient(service));
        }

        public void Dispose()
        {
            page.OnUnLoad();
        }

        /// <summary>
        /// Builds a row with only the IDs that pairing needs.
        /// </summary>
        private static DongleDevice Found(uint productId, uint editionId)
        {
            return new DongleDevice() { Device = new Device() { Product_ID = productId, Edition_ID = editionId } };
        }

        [Fact]
        public async Task PairsTheSelectedDeviceOnceOneIsSelected()
        {
            page.AddScannedDevices(new List<DongleDevice>() { Found(5, 1), Found(5, 2) });
            // PairCommand stays disabled until a device is selected.
            Assert.False(page.PairCommand.CanExecute(null));

            page.SelectedDongleDevice = page.DongleDevices[1];
            Assert.True(page.PairCommand.CanExecute(null));
            // The service raises PairingDevices and then Paired, and adds 5/2 to its paired list.
            page.PairCommand.Execute(null);

            var paired = Assert.Single((await service.GetDeviceConnectionStatus(Receiver.Dongle.Handle)).PairedDevices);
            Assert.Equal(5u, paired.Product_ID);
            Assert.Equal(2u, paired.Edition_ID);
            // False because the Paired event came after PairingDevices.
            Assert.False(page.PairingStarted);
        }

        [Fact]
        public void PairingStartedFollowsThePairingStatus()
        {
            var events = DeviceEventsClient.getInstance();
            // PairingDevices sets the flag, and each of the three ending statuses clears it.
            foreach (var end in new[] { DevicePairingStatus.Paired, DevicePairingStatus.Error, DevicePairingStatus.PairingError })
            {
                events.DevicePairingStatusChanged(Receiver.Dongle, (uint)DevicePairingStatus.PairingDevices);
                Assert.True(page.PairingStarted);
                events.DevicePairingStatusChanged(Receiver.Dongle, (uint)end);
                Assert.False(page.PairingStarted);
            }
        }

        [Fact]
        public void CancelAsksToCloseTheWindow()
        {
            var closeRequests = 0;
            Action close = () => closeRequests++;
            // The event is static, so the handler is removed in finally even if Execute throws.
            PairingStateMachine.OnClosePairingWindow += close;
            try
            {
                page.CancelCommand.Execute(null);
            }
            finally
            {
                PairingStateMachine.OnClosePairingWindow -= close;
            }
            // Cancel asks exactly once.
            Assert.Equal(1, closeRequests);
        }
    }
}
