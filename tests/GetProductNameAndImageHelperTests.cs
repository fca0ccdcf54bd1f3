/*
 * Checks the helper's product names and picture paths against ApplicationSetting.CurrentCulture
 * and the theme from AccountsClient. Both are process-wide singletons, so the assembly attribute
 * turns off parallel test runs, and each test that changes one puts it back in a finally block.
 * The expected pictures are either "<product>_<edition>.png" for a listed device or a default
 * named by pairing type and theme.
 */
using Contract.Common;
using Ixtelin.AccountManager;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    public class GetProductNameAndImageHelperTests
    {
        /// <summary>
        /// Every expected picture path starts with this pack URI prefix.
        /// </summary>
        private const string Pictures = "pack://application:,,,/Ixtelin.Welbevia.DualDongleCommon;component/Common/";

        [Fact]
        public void ProductNameFollowsTheCulture()
        {
            var helper = Receiver.Names();
            var device = new Device() { Product_ID = 5, Edition_ID = 2 };
            var setting = ApplicationSetting.GetApplicationSettingInstance();
            try
            {
                setting.CurrentCulture = "en-US";
                Assert.Equal("Swift Mouse", helper.GetProductName(device));
                setting.CurrentCulture = "zh-CHS";
                // zh-CHS selects the Chinese name; en-US gave the English one.
                Assert.Equal("迅捷鼠标", helper.GetProductName(device));
            }
            finally
            {
                // Null is the singleton's value before anything sets it.
                setting.CurrentCulture = null;
            }
        }

        [Fact]
        public void PictureOfAKnownDeviceAndTheFallbacks()
        {
            var known = new Device() { Product_ID = 5, Edition_ID = 2 };
            // Product 5 is listed, but not with edition 9, so the pair counts as unknown.
            var unknown = new Device() { Product_ID = 5, Edition_ID = 9 };
            var helper = Receiver.Names();
            // A file that does not exist makes every device unknown and throws nothing.
            var noFile = new GetProductNameAndImageHelper("no-such-file.json");

            Assert.Equal(Pictures + "5_2.png", helper.GetPluginImagePath(known));
            Assert.Equal("", helper.GetProductName(unknown));
            Assert.Equal(Pictures + "KEYBOARD_LIGHT.png", helper.GetPluginImagePath(unknown));
            Assert.Equal("", noFile.GetProductName(known));
            Assert.Equal(Pictures + "KEYBOARD_LIGHT.png", noFile.GetPluginImagePath(known));
        }

        [Fact]
        public void DefaultPictureFollowsThePairingTypeAndTheTheme()
        {
            var helper = Receiver.Names();
            try
            {
                // An empty pairing type gives the keyboard picture, and the Light theme gives the
                // LIGHT suffix.
                Assert.Equal(Pictures + "KEYBOARD_LIGHT.png", helper.GetDefaultPluginImagePath(""));
                AccountsClient.Instance().SetUITheme(UiTheme.Dark);
                Assert.Equal(Pictures + "MOUSE_DARK.png", helper.GetDefaultPluginImagePath("MOUSE"));
            }
            finally
            {
                // Light is the theme AccountsClient starts with.
                AccountsClient.Instance().SetUITheme(UiTheme.Light);
            }
        }
    }
}
