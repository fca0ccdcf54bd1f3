using Contract.Common;

namespace Ixtelin.Welbevia.Common
{
    public static class UtilityFunctions
    {
        /// <summary>
        /// Makes the contract Device that a request to the device service carries from the given
        /// device, so that a request never shares the host's own object.
        /// </summary>
        public static Device ConvertDevice(Device device)
        {
            return new Device()
            {
                Handle = device.Handle,
                Product_ID = device.Product_ID,
                Edition_ID = device.Edition_ID,
                Layout = device.Layout,
                Type = device.Type
            };
        }
    }
}
