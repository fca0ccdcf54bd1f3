/*
 * Checks that a HomePageVM stops reacting to PairingStateMachine after OnUnLoad.
 */
using Contract.DualDongleLib;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Xunit;

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    public class HomePageVMTests
    {
        [Fact]
        public void AnUnloadedHomePageIgnoresUnpairingComplete()
        {
            var home = new HomePageVM(Receiver.Names(), new PairingServiceClient(Receiver.Start(new PairedDevice[0])));

            home.OnUnLoad();
            // Raised on the static state machine, where a page that was still loaded would open
            // its message popup.
            PairingStateMachine.PairingOperationStatusChanged(PairingOperationState.UnpairingComplete);

            Assert.False(home.ShouldMessagePopUpOpen);
            Assert.Equal(PairingOperationState.None, home.PairingOperationStatus);
        }
    }
}
