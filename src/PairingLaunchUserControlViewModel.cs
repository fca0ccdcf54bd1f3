/*
 * Top-level view model that holds the launch panel and pairing window view models. It passes the
 * pairing client, the product name and image helper and the dual-dongle client to the window view
 * model, which uses them to build its device operations. Both children are created once, in the
 * constructor. OnLoad and OnUnload have empty bodies, so loading the device operations is left to
 * PairingLaunchWindowVM's own Loaded command.
 */
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsVM.Interface;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class PairingLaunchUserControlViewModel : ObservableObjectModel
    {
        #region "Veriables"

        private PairingLaunchVM pairingLaunchVM;

        private PairingLaunchWindowVM pairingLaunchWindowVM;

        private IPairingServiceClient pairingClient;

        private IGetProductNameAndImageHelper productNameAndImageHelper;

        private IDualDongleClient dualDongleClient;

        #endregion

        #region "Properties"

        public PairingLaunchVM PairingLaunchVM
        {
            get { return pairingLaunchVM; }
            set
            {
                pairingLaunchVM = value;
                OnPropertyChanged(nameof(PairingLaunchVM));
            }
        }

        public PairingLaunchWindowVM PairingLaunchWindowVM
        {
            get { return pairingLaunchWindowVM; }
            set
            {
                pairingLaunchWindowVM = value;
                OnPropertyChanged(nameof(PairingLaunchWindowVM));
            }
        }

        public System.Windows.Input.ICommand OpenPairingWindowCommand { get; set; }

        #endregion

        #region "Constructor"

        /// <summary>
        /// The services are stored before Initialize runs, because Initialize reads them.
        /// </summary>
        public PairingLaunchUserControlViewModel(IPairingServiceClient pairingClient, IGetProductNameAndImageHelper productNameAndImageHelper, IDualDongleClient dualDongleClient)
        {
            this.pairingClient = pairingClient;
            this.productNameAndImageHelper = productNameAndImageHelper;
            this.dualDongleClient = dualDongleClient;
            Initialize();
        }
        #endregion

        #region "Supper Class Methods - To be implemented for other additional functionality"

        /// <summary>
        /// PairingLaunchVM takes no dependencies; only the window view model receives the three
        /// services.
        /// </summary>
        private void Initialize()
        {
            PairingLaunchVM = new PairingLaunchVM();
            PairingLaunchWindowVM = new PairingLaunchWindowVM(pairingClient, productNameAndImageHelper, dualDongleClient);
        }

        public void OnLoad()
        {

        }

        public void OnUnload()
        {

        }
        #endregion

    }
}
