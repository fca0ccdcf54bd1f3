using System.IO;
using Contract.Common;
using Contract.DualDongle;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsVM.Helper;

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    /// <summary>
    /// The receiver that the tests pair to, the device service stand-in for it and the
    /// compatible-devices file that names the devices.
    /// </summary>
    internal static class Receiver
    {
        internal static readonly Device Dongle = new Device() { Handle = 7, Product_ID = 100, Edition_ID = 1 };

        internal const string CompatibleDevices = "{\"PairingDevice\":["
            + "{\"ProductID\":5,\"EID\":1,\"Name\":\"Swift Mouse Lite\",\"CHSName\":\"迅捷鼠标青春版\"},"
            + "{\"ProductID\":5,\"EID\":2,\"Name\":\"Swift Mouse\",\"CHSName\":\"迅捷鼠标\"},"
            + "{\"ProductID\":6,\"EID\":1,\"Name\":\"Slim Keyboard\",\"CHSName\":\"超薄键盘\"}]}";

        /// <summary>
        /// Makes the receiver the host's current device and starts the device service for it.
        /// </summary>
        internal static StandInDualDongleClient Start(PairedDevice[] paired, params ScannedDevices[] inReach)
        {
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = Dongle;
            return new StandInDualDongleClient(Dongle, paired, inReach);
        }

        internal static PairedDevice Paired(uint productId, uint editionId)
        {
            return new PairedDevice() { Product_ID = productId, Edition_ID = editionId };
        }

        internal static ScannedDevices InReach(uint productId, uint editionId)
        {
            return new ScannedDevices() { Product_ID = productId, Edition_ID = editionId };
        }

        internal static GetProductNameAndImageHelper Names(string json = CompatibleDevices)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, json);
            var helper = new GetProductNameAndImageHelper(path);
            File.Delete(path);
            return helper;
        }
    }
}
