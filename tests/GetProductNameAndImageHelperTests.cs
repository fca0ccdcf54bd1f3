using System.IO;
using Contract.Common;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsVM.Helper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixtelin.Welbevia.PairingControlsVM.Tests
{
    public class GetProductNameAndImageHelperTests
    {
        private static GetProductNameAndImageHelper HelperOver(string json)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, json);
            var helper = new GetProductNameAndImageHelper(path);
            File.Delete(path);
            return helper;
        }

        [Fact]
        public void ProductNameFollowsTheCulture()
        {
            var helper = HelperOver("{\"PairingDevice\":[{\"ProductID\":5,\"EID\":1,\"Name\":\"Other\",\"CHSName\":\"其他\"},"
                + "{\"ProductID\":5,\"EID\":2,\"Name\":\"Swift Mouse\",\"CHSName\":\"迅捷鼠标\"}]}");
            var device = new Device() { Product_ID = 5, Edition_ID = 2 };
            var setting = ApplicationSetting.GetApplicationSettingInstance();
            try
            {
                setting.CurrentCulture = "en-US";
                Assert.Equal("Swift Mouse", helper.GetProductName(device));
                setting.CurrentCulture = "zh-CHS";
                Assert.Equal("迅捷鼠标", helper.GetProductName(device));
            }
            finally
            {
                setting.CurrentCulture = null;
            }
        }
    }
}
