using System;
using System.Linq;
using System.Text;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Product group settings: a level-3 group's picture goes to the products whose code starts with the group's
    /// stock code (example data: group 501 "5002" holds product 502; group 500 "5001" holds 500 and 501).
    /// </summary>
    public class SettingTests
    {
        [Fact]
        public void AProductGroupsPictureIsPushedToItsProductsOnly()
        {
            var admin = new Portal.Browser();
            admin.Post("Quataza/Account/LogOn", "UserName=admin&Password=Quataza1&RememberMe=false");
            var before = Portal.Current.Rows("select IMAGEPATH from PRODUCT where PRODUCTID = 500").Single()[0];

            // The picture's address is kept in Base64, as the products' Detail reads it.
            var picture = Convert.ToBase64String(Encoding.UTF8.GetBytes("/NFileUpload.axd?file=derz.png"));
            var reply = admin.Post("Quataza/Setting/EditProductGroup/501", "Code=501&Description=Derz+Dolgulari&ProductType=M&StockBeginCode=5002&Flag=A&ImagePath=" + Uri.EscapeDataString(picture));
            Assert.Equal(302, reply.Status);
            Assert.Equal(picture, Portal.Current.Rows("select IMAGEPATH from BELRORA_PRODUCTGROUP3 where CODE = 501").Single()[0]);
            Assert.Equal(picture, Portal.Current.Rows("select IMAGEPATH from PRODUCT where PRODUCTID = 502").Single()[0]);
            Assert.Equal(before, Portal.Current.Rows("select IMAGEPATH from PRODUCT where PRODUCTID = 500").Single()[0]);
            Assert.Contains("src=\"/NFileUpload.axd?file=derz.png\"", admin.Get("Quataza/Product2/Detail?productId=502").Body);
            Assert.Contains("src=\"/NFileUpload.axd?file=derz.png\"", admin.Get("Quataza/Product/Detail?productId=502").Body);
            Assert.Contains("value=\"/NFileUpload.axd?file=derz.png\"", admin.Get("Quataza/Setting/EditProductGroup/501").Body);
        }
    }
}
