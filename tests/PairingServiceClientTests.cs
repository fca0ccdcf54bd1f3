/*
 * Checks PairingServiceClient over StandInDualDongleClient. It covers the status returned for
 * ApplicationSetting.CurrentDevice, the PairingOperationState values raised on PairingStateMachine
 * while a request runs, and when a reset request reaches the receiver. StatesRaisedBy records
 * those states, so each test can assert the exact sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Contract.Common;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Xunit;

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    public class PairingServiceClientTests
    {
        /// <summary>
        /// The handler is removed in finally because the event is static and would otherwise keep
        /// recording during later tests.
        /// </summary>
        private static async Task<List<PairingOperationState>> StatesRaisedBy(Func<Task> request)
        {
            var states = new List<PairingOperationState>();
            Action<PairingOperationState> record = states.Add;
            PairingStateMachine.OnPairingOperationStatusChanged += record;
            try
            {
                await request();
            }
            finally
            {
                PairingStateMachine.OnPairingOperationStatusChanged -= record;
            }
            return states;
        }

        [Fact]
        public async Task StatusAnswersTheReceiversPairedDevices()
        {
            var client = new PairingServiceClient(Receiver.Start(new[] { Receiver.Paired(5, 2) }));
            DualDongle status = null;

            // Querying the status raises no state.
            Assert.Empty(await StatesRaisedBy(async () => status = await client.GetCurrentDevicePairingInfo()));
            Assert.Equal(Receiver.Dongle.Handle, status.Device.Handle);
            var paired = Assert.Single(status.PairedDevices);
            Assert.Equal(5u, paired.Product_ID);
            Assert.Equal(2u, paired.Edition_ID);

            // The service knows only the receiver's handle, so handle 99 makes it answer null and
            // the client passes the null on.
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = new Device() { Handle = 99 };
            Assert.Null(await client.GetCurrentDevicePairingInfo());
        }

        [Fact]
        public async Task AcceptedPairingResetsTheReceiverAndRaisesPairedSuccessfullyOnly()
        {
            var service = Receiver.Start(new PairedDevice[0], Receiver.InReach(5, 2));
            var client = new PairingServiceClient(service);

            // Device 5/2 is in reach. The service raises PairingDevices and then Paired on
            // DeviceEventsClient, yet only PairedSuccessfully reaches the state machine.
            var states = await StatesRaisedBy(() => client.StartPairingAsync(new Device() { Product_ID = 5, Edition_ID = 2 }));

            Assert.Equal(PairingOperationState.PairedSuccessfully, Assert.Single(states));
            // One reset request follows the accepted pairing.
            Assert.Single(service.Resets);
        }

        [Fact]
        public async Task UnpairingRemovesThePairedDeviceAndResetsTheReceiver()
        {
            var service = Receiver.Start(new[] { Receiver.Paired(5, 2), Receiver.Paired(6, 1) });
            var client = new PairingServiceClient(service);
            var unpaired = false;

            // The row carries only product ID 5 and no handle; the service removes every paired
            // device with that product ID.
            var states = await StatesRaisedBy(async () =>
                unpaired = await client.StartUnpairingAsync(new DongleDevice() { Device = new Device() { Product_ID = 5 } }));

            Assert.True(unpaired);
            Assert.Equal(PairingOperationState.UnpairingComplete, Assert.Single(states));

            // Of 5/2 and 6/1, only 6/1 remains.
            var left = Assert.Single((await client.GetCurrentDevicePairingInfo()).PairedDevices);
            Assert.Equal(6u, left.Product_ID);
            // The reset is aimed at the receiver, not at the device that was unpaired.
            Assert.Equal(Receiver.Dongle.Handle, Assert.Single(service.Resets).Device.Handle);
        }

        [Fact]
        public async Task UnpairingADeviceThatIsNotPairedFails()
        {
            var service = Receiver.Start(new[] { Receiver.Paired(6, 1) });
            var client = new PairingServiceClient(service);
            var unpaired = true;

            // Only 6/1 is paired, so the service removes nothing and answers false.
            var states = await StatesRaisedBy(async () =>
                unpaired = await client.StartUnpairingAsync(new DongleDevice() { Device = new Device() { Product_ID = 5 } }));

            Assert.False(unpaired);
            Assert.Equal(PairingOperationState.UnpairingFailed, Assert.Single(states));
            // No reset is sent when unpairing fails.
            Assert.Empty(service.Resets);
        }
    }
}
