// Stand-in for the host's account manager: it only answers the UI theme, Light unless a caller
// sets it.
using Ixtelin.AccountManager;

namespace Ixtelin.AccountManager
{
    public enum UiTheme
    {
        Light,
        Dark
    }
}

namespace Ixtelin.Welbevia.Common
{
    public class AccountsClient
    {
        private static readonly AccountsClient instance = new AccountsClient();

        private UiTheme uiTheme = UiTheme.Light;

        public static AccountsClient Instance()
        {
            return instance;
        }

        public UiTheme GetUITheme()
        {
            return uiTheme;
        }

        public void SetUITheme(UiTheme theme)
        {
            uiTheme = theme;
        }
    }
}
