/*
 * Keeps one instance of each pairing page view model and switches CurrentPageVM among them in
 * response to device scanning, device pairing and pairing state machine events. The constructor
 * builds the pages and shows the home page. OnLoad attaches this object's handlers and loads every
 * page, and OnUnLoad undoes both. OnLoad must run before OnUnLoad, because UnRegisterEvent uses
 * the client reference that RegisterEvent stores. A finished scan is routed by how many devices it
 * found: none leads to the rescan page, one starts pairing at once, and several lead to the
 * multi-device page. A completed pairing returns to the home page, and pairing errors lead to the
 * repair page.
 */
using Contract.Common;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.Logging;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Ixtelin.Welbevia.PairingControlsVM.Interface;
using System;
using System.Linq;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class DongleOperationsVM : ObservableObjectModel
    {
        #region "Declaration & Initialization"

        /// <summary>
        /// Set only by RegisterEvent from the shared DeviceEventsClient instance; UnRegisterEvent
        /// detaches from this same reference, so it is null until OnLoad has run.
        /// </summary>
        private IDeviceEventsClient deviceEventsClient;

        private IPairingServiceClient pairingServiceClient;

        private IGetProductNameAndImageHelper productNameAndImageHelper;

        private IDualDongleClient dualDongleClient;

        private bool singleDeviceFound;

        private PairingOperationState pairingOperationState;

        /// <summary>
        /// The page now shown; it is written only through CurrentPageVM so that the view is
        /// notified.
        /// </summary>
        private BasePageVM currentVM;

        private HomePageVM homePageVM = null;

        private ScanPageVM scanPageVM = null;

        private ReScanPageVM reScanPageVM = null;

        private PairSingleDevicePageVM pairSingleDevicePageVM = null;

        private PairMultipleDevicePageVM pairMultipleDevicePageVM = null;

        private RepairDevicePageVM repairDevicePageVM = null;

        #endregion

        #region "Properties"

        /// <summary>
        /// Every handler below changes the visible page by assigning this property; the setter has
        /// no equality check, so assigning the page already shown still raises a notification.
        /// </summary>
        public BasePageVM CurrentPageVM
        {
            get { return currentVM; }
            set
            {
                currentVM = value;
                OnPropertyChanged(nameof(CurrentPageVM));
            }
        }



        /// <summary>
        /// Initialize sets each page property once, and the instances are then reused, so a page
        /// keeps its state (for example the multi-device list) when it is left and shown again.
        /// </summary>
        public HomePageVM HomePageVM
        {
            get { return homePageVM; }
            set
            {
                homePageVM = value;
                OnPropertyChanged(nameof(HomePageVM));
            }
        }

        public ScanPageVM ScanPageVM
        {
            get { return scanPageVM; }
            set
            {
                scanPageVM = value;
                OnPropertyChanged(nameof(ScanPageVM));
            }
        }

        public ReScanPageVM ReScanPageVM
        {
            get { return reScanPageVM; }
            set
            {
                reScanPageVM = value;
                OnPropertyChanged(nameof(ReScanPageVM));
            }
        }

        public PairSingleDevicePageVM PairSingleDevicePageVM
        {
            get { return pairSingleDevicePageVM; }
            set
            {
                pairSingleDevicePageVM = value;
                OnPropertyChanged(nameof(PairSingleDevicePageVM));
            }
        }

        public PairMultipleDevicePageVM PairMultipleDevicePageVM
        {
            get { return pairMultipleDevicePageVM; }
            set
            {
                pairMultipleDevicePageVM = value;
                OnPropertyChanged(nameof(PairMultipleDevicePageVM));
            }
        }

        public RepairDevicePageVM RepairDevicePageVM
        {
            get { return repairDevicePageVM; }
            set
            {
                repairDevicePageVM = value;
                OnPropertyChanged(nameof(RepairDevicePageVM));
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Only builds the page view models and selects the home page; no event is attached until
        /// OnLoad runs.
        /// </summary>
        public DongleOperationsVM(IPairingServiceClient pairingClient, IGetProductNameAndImageHelper productNameAndImageHelper, IDualDongleClient dualDongleClient)
        {
            this.pairingServiceClient = pairingClient;
            this.productNameAndImageHelper = productNameAndImageHelper;
            this.dualDongleClient = dualDongleClient;

            Initialize();
        }

        #endregion

        #region "Event Registration & De-Regsitration"

        /// <summary>
        /// RegisterEvent method registers the event against the DeviceEventsClient.
        /// In this case this class is registering to the events for Device Pairing and Device Scanning Status
        /// </summary>
        private void RegisterEvent()
        {
            // Stores the shared client so that the handlers are later removed from the same object
            // they were added to.
            deviceEventsClient = DeviceEventsClient.getInstance();
            deviceEventsClient.OnDevicePairingStatusChanged += DeviceEventsClient_OnDevicePairingStatusChanged;
            deviceEventsClient.OnDeviceScanningStatusChanged += DeviceEventsClient_OnDeviceScanningStatusChanged;
            // PairingStateMachine is used through static members, so this subscription keeps this
            // instance reachable and active until UnRegisterEvent removes it.
            PairingStateMachine.OnPairingOperationStatusChanged += PairingStateMachine_OnPairingOperationStatusChanged;
        }
        #endregion

        #region "Initialization Methods"

        private void Initialize()
        {
            // Only the home page and the multi-device page receive the pairing client; the other
            // pages take no dependencies.
            HomePageVM = new HomePageVM(productNameAndImageHelper, pairingServiceClient);
            ScanPageVM = new ScanPageVM();
            ReScanPageVM = new ReScanPageVM();
            PairSingleDevicePageVM = new PairSingleDevicePageVM();
            PairMultipleDevicePageVM = new PairMultipleDevicePageVM(pairingServiceClient);
            RepairDevicePageVM = new RepairDevicePageVM();
            CurrentPageVM = HomePageVM;
            pairingOperationState = PairingOperationState.None;
        }

        /// <summary>
        /// Attaches the handlers first, then loads each page in a fixed order.
        /// PairMultipleDevicePageVM already subscribed in its constructor, but its RegisterEvent
        /// removes the handler before adding it, so this second call still leaves one subscription.
        /// </summary>
        public void OnLoad()
        {
            RegisterEvent();
            HomePageVM.OnLoad();
            ScanPageVM.OnLoad();
            ReScanPageVM.OnLoad();
            PairSingleDevicePageVM.OnLoad();
            PairMultipleDevicePageVM.OnLoad();
            RepairDevicePageVM.OnLoad();
        }

        /// <summary>
        /// Detaches from both event sources and unloads every page; it needs deviceEventsClient to
        /// have been set by an earlier OnLoad.
        /// </summary>
        public void OnUnLoad()
        {
            UnRegisterEvent();
            HomePageVM.OnUnLoad();
            ScanPageVM.OnUnLoad();
            ReScanPageVM.OnUnLoad();
            PairSingleDevicePageVM.OnUnLoad();
            PairMultipleDevicePageVM.OnUnLoad();
            RepairDevicePageVM.OnUnLoad();
        }

        private void UnRegisterEvent()
        {
            deviceEventsClient.OnDevicePairingStatusChanged -= DeviceEventsClient_OnDevicePairingStatusChanged;
            deviceEventsClient.OnDeviceScanningStatusChanged -= DeviceEventsClient_OnDeviceScanningStatusChanged;
            PairingStateMachine.OnPairingOperationStatusChanged -= PairingStateMachine_OnPairingOperationStatusChanged;
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Only three states move the view: scanning start and unpairing complete show the scan
        /// page, and a pairing error shows the repair page; any other state leaves the current page
        /// as it is.
        /// </summary>
        private void PairingStateMachine_OnPairingOperationStatusChanged(PairingOperationState pairingOperationState)
        {
            switch (pairingOperationState)
            {
                case PairingOperationState.DevicesScanningStart:
                case PairingOperationState.UnpairingComplete:
                    CurrentPageVM = ScanPageVM;
                    break;
                case PairingOperationState.PairingError:
                    CurrentPageVM = RepairDevicePageVM;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// DeviceEventsClient_OnDeviceScanningStatusChanged is an event handler to handle the scanning status of the auto scanning process for manual pairing
        /// </summary>
        public async void DeviceEventsClient_OnDeviceScanningStatusChanged(Device device, uint level, uint numOfDevice, System.Collections.Generic.List<ScannedDevices> scannedDevices)
        {
            RzLogger.WriteLine(string.Format("OnDeviceScanningStatusChanged Event for Paining received - {0}", level));
            // The raw level is cast without a range check; a value that matches none of the cases
            // below leaves the page unchanged.
            DeviceScanningStatus deviceScanningStatus = (DeviceScanningStatus)level;

            switch (deviceScanningStatus)
            {
                case DeviceScanningStatus.Scanning:
                    CurrentPageVM = ScanPageVM;
                    break;
                // Completion is routed by list size: with 0 devices the rescan page is shown, with
                // 1 pairing starts without a page change here, and with 3 the multi-device page
                // lists all three in scan order.
                case DeviceScanningStatus.Completed:
                    // A null list is treated like an empty one: no device found.
                    if (scannedDevices == null || scannedDevices.Count == 0)
                    {
                        RzLogger.WriteLine("OnDeviceScanningStatusChanged Event for Paining, No Device Found, Going for Rescan");
                        CurrentPageVM = ReScanPageVM;
                    }else if (scannedDevices.Count == 1)
                    {
                        singleDeviceFound = true;
                        // Copies only product, edition, layout and type from the single scanned
                        // entry; all other Device members keep their defaults.
                        var pairingDevice = new Device()
                        {
                            Product_ID = scannedDevices.FirstOrDefault().Product_ID,
                            Edition_ID = scannedDevices.FirstOrDefault().Edition_ID,
                            Layout = scannedDevices.FirstOrDefault().Layout,
                            Type = scannedDevices.FirstOrDefault().Type
                        };

                        var dongleDevice = new DongleDevice
                        {
                            Device = pairingDevice,
                            DeviceName = productNameAndImageHelper.GetProductName(pairingDevice),
                            PluginImagePath = productNameAndImageHelper.GetPluginImagePath(pairingDevice)
                        };
                        RzLogger.WriteLine(string.Format("OnDeviceScanningStatusChanged Event for Paining, 1 Device  ProductID - {0}, Edition_ID - {1}, Layout - {2} Found Going for Auto Pairing", pairingDevice.Product_ID, pairingDevice.Edition_ID, pairingDevice.Layout));
                        // The page is not switched in this branch; the pairing status events that
                        // follow move the view to the home page or the repair page.
                        await pairingServiceClient.StartPairingAsync(pairingDevice);
                    }
                    else
                    {
                        RzLogger.WriteLine("OnDeviceScanningStatusChanged Event for Paining, Multiple Devices Found, Going for Multi Device Manual Pairing");
                        // Builds one DongleDevice for each scanned entry, in list order, with the
                        // name and image looked up from that entry's product data.
                        var dongleDevices = new System.Collections.Generic.List<DongleDevice>();
                        scannedDevices.ForEach(scannedDevice =>
                        {
                            var dev = new Device()
                            {
                                Product_ID = scannedDevice.Product_ID,
                                Edition_ID = scannedDevice.Edition_ID,
                                Layout = scannedDevice.Layout,
                                Type = scannedDevice.Type
                            };

                            var dongleDevice = new DongleDevice
                            {
                                Device = dev,
                                DeviceName = productNameAndImageHelper.GetProductName(dev),
                                PluginImagePath = productNameAndImageHelper.GetPluginImagePath(dev)
                            };
                            dongleDevices.Add(dongleDevice);
                        });

                        // The page is shown before it receives the list; AddScannedDevices
                        // replaces the page's whole list, so entries from an earlier scan are not
                        // kept.
                        CurrentPageVM = PairMultipleDevicePageVM;
                        PairMultipleDevicePageVM.AddScannedDevices(dongleDevices);
                    }
                    break;
                // A scanning error is handled like an empty result: the rescan page is shown.
                case DeviceScanningStatus.Error:
                    CurrentPageVM = ReScanPageVM;
                    break;
            }
        }


        /// <summary>
        /// DeviceEventsClient_OnDevicePairingStatusChanged is an event handler that gets fired when there is change in Pairing Status
        /// </summary>
        public void DeviceEventsClient_OnDevicePairingStatusChanged(Device device, uint level)
        {
            // Switches the page on pairing outcomes; every status other than the ones handled
            // below leaves the page unchanged.
            RzLogger.WriteLine(string.Format("OnDevicePairingStatusChanged Event received - {0}", level));
            DevicePairingStatus devicePairingStatus = (DevicePairingStatus)level;

            switch (devicePairingStatus)
            {
                // Returns to the home page, lets it show its completion message and reload the
                // paired list, and then asks the pairing client to reset the device.
                case DevicePairingStatus.Paired:
                    CurrentPageVM = HomePageVM;
                    HomePageVM.AfterPairingCompletes();
                    pairingServiceClient.ResetDevice();
                    break;
                // Both error statuses lead to the repair page.
                case DevicePairingStatus.Error:
                case DevicePairingStatus.PairingError:
                    CurrentPageVM = RepairDevicePageVM;
                    break;
            }
        }

        #endregion     
    }
}
