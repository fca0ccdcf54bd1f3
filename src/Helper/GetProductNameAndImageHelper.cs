/*
 * Loads a JSON list of compatible pairing devices from the file path given to the constructor. It
 * uses that list to turn a device's product and edition IDs into a display name or a packed image
 * URI. The list is read once at construction and kept in one field, and the lookup methods reread
 * the file only when that field is null. Lookup failures are logged and replaced by an empty name
 * or a fallback keyboard image. The default image path is built from a pairing type and the
 * current light or dark UI theme.
 */
using System;
using System.IO;
using System.Linq;
using Contract.Common;
using Newtonsoft.Json;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.Logging;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Interface;

namespace Ixtelin.Welbevia.PairingControlsVM.Helper
{
    public class GetProductNameAndImageHelper : IGetProductNameAndImageHelper
    {
        #region Fields

        /// <summary>
        /// Path of the JSON file, read on construction and again on every reload.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// Parsed device list. It is set to an empty object before each read, so it stays non-null
        /// after a failed read and becomes null only when the JSON deserializes to null, as an
        /// empty file does.
        /// </summary>
        private PairingCompatibleDevice dualDongleCompatibleDevices;

        #endregion

        #region Public methods

        public GetProductNameAndImageHelper(string path)
        {
            filePath = path;
            GetDualDongleCompatibleDevicesInfoFromFile();
        }

        public void GetDualDongleCompatibleDevicesInfoFromFile()
        {
            dualDongleCompatibleDevices = new PairingCompatibleDevice();
            try
            {
                using (StreamReader r = new StreamReader(filePath))
                {
                    string json = r.ReadToEnd();
                    dualDongleCompatibleDevices = JsonConvert.DeserializeObject<PairingCompatibleDevice>(json);
                    RzLogger.WriteLogs("PairingCompatibleDevicesAssembler: PairingCompatibleDevices: " + dualDongleCompatibleDevices);
                }
            }
            catch (Exception e)
            {
                RzLogger.WriteLogs("GetProductNameAndImageHelper while reading json: Exception occured: " + e.Message);
            }
        }

        public string GetProductName(Device device)
        {
            try
            {
                if (dualDongleCompatibleDevices == null)
                {
                    GetDualDongleCompatibleDevicesInfoFromFile();
                }
                // Only the culture string "zh-CHS" picks CHSName, and every other culture gets
                // Name. A device with no matching ProductID and EID pair makes the lookup yield
                // null, so the property access throws and the catch returns an empty string.
                return ApplicationSetting.GetApplicationSettingInstance().CurrentCulture == "zh-CHS"
                    ? dualDongleCompatibleDevices.PairingDevice.FirstOrDefault(x => x.ProductID == device.Product_ID &&
                    x.EID == device.Edition_ID).CHSName
                    : dualDongleCompatibleDevices.PairingDevice.FirstOrDefault(x => x.ProductID == device.Product_ID &&
                    x.EID == device.Edition_ID).Name;
            }
            catch (Exception e)
            {
                RzLogger.WriteLine("Exception in GetProductNameAndImageHelper:GetProductName: " + e.Message +
                    ", StackTrace: " + e.StackTrace + " ");
                return "";
            }
        }

        public string GetPluginImagePath(Device device)
        {
            try
            {
                if (dualDongleCompatibleDevices == null)
                {
                    GetDualDongleCompatibleDevicesInfoFromFile();
                }
                PairingDevice dualDongleCompatible = dualDongleCompatibleDevices.PairingDevice.FirstOrDefault(x => x.ProductID == device.Product_ID && x.EID == device.Edition_ID);
                // For ProductID 5 and EID 2 this yields .../Common/5_2.png. A missing match throws
                // inside the try and falls back to the light keyboard image.
                return string.Format("pack://application:,,,/Ixtelin.Welbevia.DualDongleCommon;component/Common/{0}_{1}.png", dualDongleCompatible.ProductID, dualDongleCompatible.EID);
            }
            catch (Exception e)
            {
                RzLogger.WriteLine("Exception in GetProductNameAndImageHelper:GetPluginImagePath: " + e.Message + ", StackTrace: " + e.StackTrace + " ");
                return "pack://application:,,,/Ixtelin.Welbevia.DualDongleCommon;component/Common/KEYBOARD_LIGHT.png";
            }
        }

        public string GetDefaultPluginImagePath(string pairingType)
        {
            try
            {
                if (string.IsNullOrEmpty(pairingType))
                {
                    // A null or empty type maps to the keyboard image, so with the dark theme the
                    // result ends in KEYBOARD_DARK.png.
                    pairingType = "KEYBOARD";
                }

                var uiTheme = AccountsClient.Instance().GetUITheme().Equals(Ixtelin.AccountManager.UiTheme.Dark) ? "DARK" : "LIGHT";
                return "pack://application:,,,/Ixtelin.Welbevia.DualDongleCommon;component/Common/" + pairingType + "_" + uiTheme + ".png";
            }
            catch (Exception e)
            {
                RzLogger.WriteLine("Exception in FetchDevicesCommon:GetDefaultPluginImagePath: " + e.Message + ", StackTrace: " + e.StackTrace + " ");
                return "pack://application:,,,/Ixtelin.Welbevia.DualDongleCommon;component/Common/KEYBOARD_LIGHT.png";
            }
        } 
        #endregion
    }
}
