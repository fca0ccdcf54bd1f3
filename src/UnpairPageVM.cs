/*
 * Backs an unpair confirmation page. A caller hands it the chosen receiver device through
 * ConfirmUnpairing, and the page's confirm and cancel commands then act on that device. Confirming
 * asks the pairing service to unpair and marks the device as failed when the service refuses,
 * while cancelling only clears the device's started flag. Message texts are read from application
 * resources once, at construction.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Interface;
using Ixtelin.Welbevia.ViewModelCommon;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class UnpairPageVM : BasePageVM
    {
        #region Fields

        private IPairingServiceClient pairingServiceClient;

        private DongleDevice selectedDongleDevice;

        private string unpairFailMessage;

        private string unpairMessage;

        #endregion Fields

        #region Ctor

        public UnpairPageVM(IPairingServiceClient pairingServiceClient)
        {
            this.pairingServiceClient = pairingServiceClient;
            Initialize();
            InitializeCommands();
        }

        #endregion Ctor

        #region Properties

        public ICommand UnpairCommand { get; set; }

        public ICommand CancelUnpairCommand { get; set; }

        public string UnpairFailMessage
        {
            get
            {
                return unpairFailMessage;
            }
            set
            {
                unpairFailMessage = value;
                OnPropertyChanged("UnpairFailMessage");
            }
        }

        public string UnpairMessage
        {
            get
            {
                return unpairMessage;
            }
            set
            {
                unpairMessage = value;
                OnPropertyChanged("UnpairMessage");
            }
        }

        public DongleDevice SelectedDongleDevice
        {
            get
            {
                return selectedDongleDevice;
            }
            set
            {
                selectedDongleDevice = value;
                OnPropertyChanged("SelectedDongleDevice");
            }
        }

        #endregion Properties

        #region Private Methods

        private void Initialize()
        {
            // TryFindResource gives null when the key is absent, so a missing resource leaves the
            // message null rather than throwing.
            UnpairFailMessage = (string)Application.Current.TryFindResource("DONGLE_PAIRING_UNPAIR_FAIL_MESSAGE");
            UnpairMessage = (string)Application.Current.TryFindResource("DONGLE_PAIRING_UNPAIR_MESSAGE");
        }

        private void InitializeCommands()
        {
            UnpairCommand = new RelayCommand(Unpair);
            CancelUnpairCommand = new RelayCommand(CancelUnpair);
        }

        public override void OnLoad()
        {
        }

        public override void OnUnLoad()
        {
        }

        private async void Unpair(object obj)
        {
            // Only a false result is handled here, by marking the device Fail. The service itself
            // raises the completion or failure event.
            if (!await pairingServiceClient?.StartUnpairingAsync(SelectedDongleDevice))
            {
                SelectedDongleDevice.UnpairStatus = UnpairStatus.Fail;
            }
        }

        private void CancelUnpair(object obj)
        {
            // Like Unpair, this needs ConfirmUnpairing to have set a device first.
            SelectedDongleDevice.IsUnpairedStarted = false;
        }

        internal void ConfirmUnpairing(DongleDevice selectedDongleDevice)
        {
            // Stores the device, flags unpairing as started and clears any earlier Fail status, so
            // a retry starts again from None.
            SelectedDongleDevice = selectedDongleDevice;
            SelectedDongleDevice.IsUnpairedStarted = true;
            SelectedDongleDevice.UnpairStatus = UnpairStatus.None;
        }

        #endregion Private Methods
    }
}
