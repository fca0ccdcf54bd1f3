/*
 * Backs the home page: it lists the paired devices, starts scans, passes unpair confirmations on
 * and shows a timed message after pairing or unpairing completes. LoadDeviceInfo asks the pairing
 * client for the current pairings and rebuilds PairedDevices on the UI thread; when the list ends
 * up empty it adds one unpaired placeholder. AfterPairingCompletes, which DongleOperationsVM
 * calls, and the UnpairingComplete state event both open the message, set PairingOperationStatus
 * and start a 10-second timer whose tick hides the message again. UnpairPageVM is created in
 * OnLoad, so ConfirmUnpairCommand needs OnLoad to have run.
 */
using Contract.Common;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Newtonsoft.Json;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.Logging;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Ixtelin.Welbevia.PairingControlsVM.Interface;
using Ixtelin.Welbevia.ViewModelCommon;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class HomePageVM : BasePageVM
    {
        #region "Veriables"

        private bool shouldMessagePopUpOpen = false;

        /// <summary>
        /// Tells which completion the message describes: Complete after pairing, UnpairingComplete
        /// after unpairing, and None once the timer hides the message.
        /// </summary>
        private PairingOperationState pairingOperationStatus;

        /// <summary>
        /// Created once in Initialize and reused; it runs at most one 10-second countdown at a
        /// time.
        /// </summary>
        private DispatcherTimer _popupTimer;

        private IPairingServiceClient pairingServiceClient;

        private IGetProductNameAndImageHelper productNameAndImageHelper;

        /// <summary>
        /// LoadDeviceInfo clears and refills this instance in place rather than replacing it, so
        /// bound lists receive item notifications.
        /// </summary>
        private ObservableCollection<DongleDevice> pairedDevices= new ObservableCollection<DongleDevice>();

        /// <summary>
        /// The item chosen in the list; ConfirmUnPairDevices does nothing while it is null.
        /// </summary>
        private DongleDevice selectedDongleDevice;

        /// <summary>
        /// Replaced by a new instance on each OnLoad.
        /// </summary>
        private UnpairPageVM unpairPageVM;

        #endregion

        #region "Properties"

        public ObservableCollection<DongleDevice> PairedDevices
        {
            get { return pairedDevices; }
            set
            {
                pairedDevices = value;
                OnPropertyChanged(nameof(PairedDevices));
            }
        }

        public DongleDevice SelectedDongleDevice
        {
            get { return selectedDongleDevice; }
            set
            {
                selectedDongleDevice = value;
                OnPropertyChanged(nameof(SelectedDongleDevice));
            }
        }

        public bool ShouldMessagePopUpOpen
        {
            get { return shouldMessagePopUpOpen; }
            set
            {
                shouldMessagePopUpOpen = value;
                OnPropertyChanged(nameof(ShouldMessagePopUpOpen));
            }
        }

        public PairingOperationState PairingOperationStatus
        {
            get
            {
                return pairingOperationStatus;
            }

            set
            {
                pairingOperationStatus = value;
                OnPropertyChanged(nameof(PairingOperationStatus));
            }
        }


        public UnpairPageVM UnpairPageVM
        {
            get
            {
                return unpairPageVM;
            }

            set
            {
                unpairPageVM = value;
                OnPropertyChanged(nameof(UnpairPageVM));
            }
        }

        /// <summary>
        /// ScanCommand is a ICommand type of property to handle the UI Command to trigger Scan for Devices
        /// </summary>
        public ICommand ScanCommand { get; set; }

        /// <summary>
        /// ConfirmUnpairCommand is a ICommand type of property to handle the UI Command to confirm unpairing of the selected device
        /// </summary>
        public ICommand ConfirmUnpairCommand { get; set; }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Subscribes to the static pairing state machine in the constructor; OnUnLoad removes the
        /// handler.
        /// </summary>
        public HomePageVM(IGetProductNameAndImageHelper productNameAndImageHelper, IPairingServiceClient pairingServiceClient)
        {
            this.productNameAndImageHelper = productNameAndImageHelper;
            this.pairingServiceClient = pairingServiceClient;
            Initialize();
            InitializeCommand();
        }
        #endregion

        #region "Super Class Methods - To be implemented for other additional functionality"


        /// <summary>
        /// Sets up the timer with Normal dispatcher priority and a 10,000 ms interval before
        /// subscribing to the state machine.
        /// </summary>
        private void Initialize()
        {
            _popupTimer = new DispatcherTimer(DispatcherPriority.Normal);
            _popupTimer.Interval = TimeSpan.FromMilliseconds(10000);
            // The one Tick handler stops the timer, hides the message and resets the status.
            _popupTimer.Tick += (sender, e) =>
            {
                ShouldMessagePopUpOpen = false;
                _popupTimer.Stop();
                PairingOperationStatus = PairingOperationState.None;
            };
            RegisterEvent();
        }

        private void RegisterEvent()
        {
            PairingStateMachine.OnPairingOperationStatusChanged += PairingStateMachine_OnPairingOperationStatusChanged;
        }

        private void InitializeCommand()
        {
            ScanCommand = new RelayCommand(ScanDevices);
            ConfirmUnpairCommand = new RelayCommand(ConfirmUnPairDevices);
        }

        /// <summary>
        /// Starts the paired-list load without awaiting it, so OnLoad returns before the list is
        /// filled.
        /// </summary>
        public override void OnLoad()
        {
            LoadDeviceInfo();
            UnpairPageVM = new UnpairPageVM(pairingServiceClient);
        }       

        /// <summary>
        /// Because this method is async void, callers cannot await it; the list changes some time
        /// after the call returns.
        /// </summary>
        private async void LoadDeviceInfo()
        {
            var currentPairedDevices = await pairingServiceClient.GetCurrentDevicePairingInfo();
            // Dispatcher.Invoke runs the rebuild on the UI thread, which the bound
            // ObservableCollection needs, on whatever thread the await resumed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // If the result or its list is null, the existing entries are kept rather than
                // cleared; for example, two entries from an earlier load stay as they are.
                if (currentPairedDevices?.PairedDevices != null)
                {
                    pairedDevices.Clear();
                    foreach (var pairedDevice in currentPairedDevices.PairedDevices)
                    {
                        // Only product and edition are copied from the pairing info; layout and
                        // type keep their defaults.
                        var device = new Device()
                        {
                            Product_ID = pairedDevice.Product_ID,
                            Edition_ID = pairedDevice.Edition_ID,
                        };

                        // Every paired entry is built with DeviceType Mouse and marked as paired.
                        var dongleDevice = new DongleDevice
                        {
                            DeviceType = ProductType.Mouse,
                            Device = device,
                            IsDevicePaired = true,
                            DeviceName = productNameAndImageHelper.GetProductName(device),
                            PluginImagePath = productNameAndImageHelper.GetPluginImagePath(device)
                        };
                        pairedDevices.Add(dongleDevice);
                    }
                }

                // When the service returns zero pairings, one placeholder is added, marked
                // unpaired and shown with the default mouse image, so the list then holds one
                // item.
                if (PairedDevices != null && PairedDevices.Count == 0)
                {
                    var dongleDevice = new DongleDevice
                    {
                        DeviceType = ProductType.Mouse,
                        IsDevicePaired = false,
                        PluginImagePath = productNameAndImageHelper.GetDefaultPluginImagePath("MOUSE")
                    };
                    pairedDevices.Add(dongleDevice);
                }

            });
        }

        #endregion

        #region "Command Actions"

        /// <summary>
        /// ScanDevices method is used to handle the Action Method for the ScanDevice UI Command
        /// Upon Scan will perform IPC call via PairingServiceClient to trigger Scanning of Devices
        /// </summary>
        /// <param name="obj"></param>
        private async void ScanDevices(object obj)
        {
            // Only asks the service to scan; the switch to the scanning page comes from
            // DongleOperationsVM's scanning event handler.
            await pairingServiceClient.StartScanningDevices();
        }

        /// <summary>
        /// Opens the message before starting the reload and the timer; the reload runs in the
        /// background.
        /// </summary>
        public void AfterPairingCompletes()
        {
            ShouldMessagePopUpOpen = true;
            PairingOperationStatus = PairingOperationState.Complete;
            LoadDeviceInfo();
            StartTimerToHidePopup();
        }

        /// <summary>
        /// A running timer is not restarted. For example, if pairing completes at 0 s and unpairing
        /// at 7 s, the message hides at 10 s, only 3 s after the second event.
        /// </summary>
        private void StartTimerToHidePopup()
        {
            if (_popupTimer != null && !_popupTimer.IsEnabled)
            {
                _popupTimer.Start();
            }
        }

        /// <summary>
        /// Needs UnpairPageVM from OnLoad; with no selection nothing happens.
        /// </summary>
        private void ConfirmUnPairDevices(object obj)
        {
            if (SelectedDongleDevice != null)
            {
                UnpairPageVM.ConfirmUnpairing(SelectedDongleDevice);
            }

        }

        private void UnRegisterEvent()
        {
            PairingStateMachine.OnPairingOperationStatusChanged -= PairingStateMachine_OnPairingOperationStatusChanged;
        }

        /// <summary>
        /// Only detaches from the state machine; the timer and the paired list are left as they
        /// are.
        /// </summary>
        public override void OnUnLoad()
        {
            UnRegisterEvent();
        }

        /// <summary>
        /// Reacts only to UnpairingComplete: it shows the same timed message as after pairing and
        /// then reloads the paired list.
        /// </summary>
        private void PairingStateMachine_OnPairingOperationStatusChanged(PairingOperationState pairingOperationState)
        {
            if (pairingOperationState == PairingOperationState.UnpairingComplete)
            {
                ShouldMessagePopUpOpen = true;
                PairingOperationStatus = PairingOperationState.UnpairingComplete;
                StartTimerToHidePopup();
                LoadDeviceInfo();
            }
        }
        #endregion
    }
}
