// Stand-in for the device service's contract (Contract.Common): only the members that the
// pairing view models use.
namespace Contract.Common
{
    /// <summary>
    /// Kind of product a device is.
    /// </summary>
    public enum ProductType
    {
        Mouse
    }

    /// <summary>
    /// A device as the device service names it: the receiver itself or a device paired to it.
    /// </summary>
    public class Device
    {
        public uint Handle { get; set; }

        public uint Product_ID { get; set; }

        public uint Edition_ID { get; set; }

        public uint Layout { get; set; }

        public ProductType Type { get; set; }
    }
}
