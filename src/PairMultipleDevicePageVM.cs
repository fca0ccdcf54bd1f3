using Contract.Common;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Ixtelin.Welbevia.PairingControlsVM.Interface;
using Ixtelin.Welbevia.ViewModelCommon;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    /// <summary>
    /// Page for choosing one of several scanned devices; tracks the selection and whether pairing
    /// is in progress.
    /// </summary>
    public class PairMultipleDevicePageVM : BasePageVM
    {
        #region "Declaration & Initialization"

        private List<DongleDevice> dongleDevices;

        private DongleDevice selectedDongleDevice;

        private bool pairingStarted;

        private int pairingDevicesCount;

        private IPairingServiceClient pairingServiceClient;
        #endregion

        #region "Commands - Declaration & Initialization"

        public ICommand PairCommand { get; set; }

        public ICommand CancelCommand { get; set; }
        #endregion

        #region "Properties"

        public List<DongleDevice> DongleDevices
        {
            get { return dongleDevices; }
            set
            {
                dongleDevices = value;
                OnPropertyChanged(nameof(DongleDevices));
            }
        }

        public DongleDevice SelectedDongleDevice
        {
            get { return selectedDongleDevice; }
            set
            {
                // Null is ignored, so once a device is chosen the selection cannot be cleared
                // through this setter.
                if (selectedDongleDevice != value && value != null)
                {
                    selectedDongleDevice = value;
                    OnPropertyChanged(nameof(SelectedDongleDevice));
                }
            }
        }

        public int PairingDevicesCount
        {
            get
            {
                return pairingDevicesCount;
            }

            set
            {
                if (pairingDevicesCount != value)
                {
                    pairingDevicesCount = value;
                    OnPropertyChanged(nameof(PairingDevicesCount));
                }
            }
        }

        public bool PairingStarted
        {
            get { return pairingStarted; }
            set
            {
                if (pairingStarted != value)
                {
                    pairingStarted = value;
                    OnPropertyChanged(nameof(PairingStarted));
                }
            }
        }

        #endregion

        #region "Constructor"

        public PairMultipleDevicePageVM(IPairingServiceClient pairingServiceClient)
        {
            this.pairingServiceClient = pairingServiceClient;
            Initialize();
            InitializeCommand();
            // OnLoad runs in the constructor and again from DongleOperationsVM.OnLoad;
            // RegisterEvent removes the handler before adding it, so it is never subscribed twice.
            OnLoad();
        }
        #endregion

        #region "Supper Class Methods - To be implemented for other additional functionality"

        private void Initialize()
        {

        }

        /// <summary>
        /// InitializeCommand method is used to initialize the ICommand type of properties with their respective Action Methods
        /// </summary>
        private void InitializeCommand()
        {
            PairCommand = new RelayCommand(PairDevice, CanPair);
            CancelCommand = new RelayCommand(Cancel);
        }

        /// <summary>
        /// OnLoad method registers this page for the Device Pairing Status events
        /// </summary>
        public override void OnLoad()
        {
            RegisterEvent();
        }

        /// <summary>
        /// Replaces the whole list; as a plain List, only the property change notifies the view.
        /// </summary>
        public void AddScannedDevices(List<DongleDevice> device)
        {
            DongleDevices = device;
        }

        /// <summary>
        /// The Pair command stays disabled until a device is selected.
        /// </summary>
        private bool CanPair(object obj)
        {
            return SelectedDongleDevice != null;
        }

        /// <summary>
        /// PairDevice method is used to handle the Action Method for Pairing the devices that are scanned
        /// This method will invoke 'StartPairingAsync' and with the appropriate DongleDevice defining the device to be paired
        /// </summary>
        /// <param name="obj"></param>
        private async void PairDevice(object obj)
        {
            if (SelectedDongleDevice?.Device != null)
            {
                // The flag is set before the call so the view shows progress at once; pairing
                // status events update it afterwards.
                PairingStarted = true;
                await pairingServiceClient.StartPairingAsync(SelectedDongleDevice.Device);
            }
        }

        private void Cancel(object obj)
        {
            // Cancel closes the whole pairing window through the state machine instead of going
            // back a page.
            PairingStateMachine.ClosePairingWindow();
        }


        /// <summary>
        /// RegisterEvent method registers the event against the DeviceEventsClient.
        /// In this case this class is registering to the events for Device Pairing
        /// </summary>
        private void RegisterEvent()
        {
            DeviceEventsClient.getInstance().OnDevicePairingStatusChanged -= DeviceEventsClient_OnDevicePairingStatusChanged;
            DeviceEventsClient.getInstance().OnDevicePairingStatusChanged += DeviceEventsClient_OnDevicePairingStatusChanged;
        }

        private void UnRegisterEvent()
        {
            DeviceEventsClient.getInstance().OnDevicePairingStatusChanged -= DeviceEventsClient_OnDevicePairingStatusChanged;
        }

        /// <summary>
        /// DeviceEventsClient_OnDevicePairingStatusChanged is an event handler that gets fired when there is change in Pairing Status
        /// </summary>
        public void DeviceEventsClient_OnDevicePairingStatusChanged(Device device, uint level)
        {
            DevicePairingStatus devicePairingStatus = (DevicePairingStatus)level;
            // Any status other than PairingDevices, including success and errors, ends the
            // in-progress state.
            if (devicePairingStatus == DevicePairingStatus.PairingDevices)
            {
                PairingStarted = true;
            }
            else
            {
                PairingStarted = false;
            }
        }

        public override void OnUnLoad()
        {
            UnRegisterEvent();
        }
        #endregion
    }
}
