/*
 * Drives the pairing window. Its Loaded command stores the window given as the command parameter,
 * subscribes to the state machine's close request, and builds and loads a new DongleOperationsVM.
 * A close request and CloseCommand both run ClosePopUp, which unloads the device operations,
 * detaches from the close request, closes the stored window and gives focus to the application's
 * main window. The Unloaded command only detaches from the close request.
 */
using System.Windows;
using System.Windows.Input;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.ViewModelCommon;
using Ixtelin.Welbevia.PairingControlsVM.Interface;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Ixtelin.Welbevia.PairingControlsVM;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class PairingLaunchWindowVM : ObservableObjectModel
    {
        #region "Veriables"

        /// <summary>
        /// Set only when Loaded receives a non-null parameter; the cast throws if that parameter is
        /// not a Window, and ClosePopUp skips closing while this field is null.
        /// </summary>
        private Window _window;

        private string title;

        private string titleDescription;

        private bool isPaired;

        private IPairingServiceClient pairingClient;

        private IGetProductNameAndImageHelper productNameAndImageHelper;

        private IDualDongleClient dualDongleClient;

        /// <summary>
        /// Replaced on every OnLoad; ClosePopUp unloads whichever instance is current at that time.
        /// </summary>
        private DongleOperationsVM dongleOperationsViewModel;

        private bool isHyperSpeed = true;

        #endregion

        #region "Properties"

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string TitleDescription
        {
            get { return titleDescription; }
            set
            {
                titleDescription = value;
                OnPropertyChanged(nameof(TitleDescription));
            }
        }

        public bool IsPaired
        {
            get { return isPaired; }
            set
            {
                isPaired = value;
                OnPropertyChanged(nameof(IsPaired));
            }
        }

        public bool IsHyperSpeed
        {
            get { return isHyperSpeed; }
            set
            {
                isHyperSpeed = value;
                OnPropertyChanged(nameof(IsHyperSpeed));
            }
        }

        public DongleOperationsVM DongleOperationsViewModel
        {
            get { return dongleOperationsViewModel; }
            set
            {
                dongleOperationsViewModel = value;
                OnPropertyChanged(nameof(DongleOperationsViewModel));
            }
        }

        public ICommand LoadedCommand { get; set; }

        public ICommand UnLoadedCommand { get; set; }

        public ICommand CloseCommand { get; set; }


        #endregion

        #region "Constructor"

        /// <summary>
        /// Only stores the services. No DongleOperationsVM exists until Loaded runs, so
        /// ClosePopUp's null-conditional call covers a close that happens before loading.
        /// </summary>
        public PairingLaunchWindowVM(IPairingServiceClient pairingClient, IGetProductNameAndImageHelper productNameAndImageHelper, IDualDongleClient dualDongleClient)
        {
            this.pairingClient = pairingClient;
            this.productNameAndImageHelper = productNameAndImageHelper;
            this.dualDongleClient = dualDongleClient;

            Initialize();
            InitializeCommands();
        }
        #endregion

        #region "Supper Class Methods - To be implemented for other additional functionality"

        private void Initialize()
        {

        }

        private void RegisterEvent()
        {
            PairingStateMachine.OnClosePairingWindow += PairingStateMachine_OnClosePairingWindow;
        }

        private void InitializeCommands()
        {
            LoadedCommand = new RelayCommand(Loaded);
            UnLoadedCommand = new RelayCommand(Unloaded);
            CloseCommand = new RelayCommand(ClosePopUp);
        }

        public void OnLoad()
        {
            // The close request subscription is made on every load, since Unloaded and ClosePopUp
            // remove it.
            RegisterEvent();
            DongleOperationsViewModel = new DongleOperationsVM(pairingClient, productNameAndImageHelper, dualDongleClient);
            DongleOperationsViewModel.OnLoad();
        }

        /// <summary>
        /// A null parameter keeps any window stored earlier; OnLoad runs in either case.
        /// </summary>
        private void Loaded(object obj)
        {
            if(obj != null)
            {
                _window = (Window)obj;
            }
            OnLoad();
        }

        /// <summary>
        /// Handles the static close request by running the same steps as CloseCommand.
        /// </summary>
        private void PairingStateMachine_OnClosePairingWindow()
        {
            ClosePopUp();
        }

        private void UnRegisterEvent()
        {
            PairingStateMachine.OnClosePairingWindow -= PairingStateMachine_OnClosePairingWindow;
        }

        private void Unloaded(object obj)
        {
            UnRegisterEvent();
        }

        /// <summary>
        /// The optional parameter lets both the command and the event handler call this method. The
        /// device operations detach from their events before the window closes, so no page switches
        /// happen while the window is closing.
        /// </summary>
        private void ClosePopUp(object obj = null)
        {
            DongleOperationsViewModel?.OnUnLoad();
            UnRegisterEvent();
            _window?.Close();
            // Moves focus back to the main window after the popup closes; the null-conditional
            // skips this step when there is no main window.
            Application.Current.MainWindow?.Focus();
        }
        #endregion
    }
}
