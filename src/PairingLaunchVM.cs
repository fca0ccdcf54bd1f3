/*
 * Holds the bindable title, description, paired flag and speed-mode flag for the launch panel;
 * each setter raises a change notification on every assignment, with no equality check. Nothing in
 * this class assigns these values after construction, so views see null strings, false for
 * IsPaired and true for IsHyperSpeed until other code sets them. The constructor wires
 * ConfigurePollingRateCommand, but its action and the OnLoad and OnUnload hooks have empty bodies,
 * so running the command changes nothing.
 */
using System.Windows.Input;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.ViewModelCommon;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class PairingLaunchVM : ObservableObjectModel
    {
        #region "Veriables"

        private string title;

        private string titleDescription;

        private bool isPaired;

        /// <summary>
        /// The only field with a non-default starting value; bound views see true until something
        /// assigns it.
        /// </summary>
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

        public ICommand ConfigurePollingRateCommand { get; set; }

        #endregion

        #region "Constructor"

        public PairingLaunchVM()
        {
            Initialize();
            InitializeCommands();
        }
        #endregion

        #region "Supper Class Methods - To be implemented for other additional functionality"

        private void Initialize()
        {
            
        }

        /// <summary>
        /// InitializeCommands method is used to initialize the ICommand type of properties with their respective Action Methods
        /// </summary>
        private void InitializeCommands()
        {
            // The command is built with an action only, and that action has an empty body.
            ConfigurePollingRateCommand = new RelayCommand(OpenPollingRate);
        }

        private void OpenPollingRate(object obj)
        {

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
