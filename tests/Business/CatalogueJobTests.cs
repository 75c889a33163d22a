/*
 * Car catalogue jobs through the Bll classes against the cloud API stand-in: filter pickers and
 * the paged car list with photos, pattern download behind the purchase check, parts
 * and cutters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Business;
using Business.Bll;
using Business.Entity;
using Business.Entity.CarPart;
using Business.Entity.print;
using Common.Model;
using Xunit;

namespace Tests.Business
{
    [Collection("cloud")]
    public class CatalogueJobTests
    {
        readonly CloudFixture f;
        public CatalogueJobTests(CloudFixture f) { this.f = f; f.SignIn(); }

        [Fact] // CarBll's pickers and list show message boxes (PresentationFramework) and CarDataView
        // holds a BitmapImage, neither loads under Mono: the pickers' own Apis call is tested
        public void Pickers_CategoriesThenYearsOfASeries()
        {
            Assert.Equal(new[] { "c1", "c2" }, Apis.CARFilter.Post<List<Node>>(new CarQuery()).Data.Select(n => n.Id));
            var years = Apis.CARFilter.Post<List<Node>>(new CarQuery { CategoryId = "c2", BrandId = "b2", SerieId = "s2" }).Data;
            Assert.Equal(new[] { "2022", "2021" }, years.Select(n => n.Id));
        }

        [Fact]
        public void Download_PaidPatternOnly()
        {
            Assert.Null(CarBll.Instance.DownloadCarDataByDevice(new List<string> { "f-2001" }));
            f.Server.MarkPaid("demo", "f-2001");
            var file = Assert.Single(CarBll.Instance.DownloadCarDataByDevice(new List<string> { "f-2001" }));
            Assert.Contains("PP1P1)", Encoding.UTF8.GetString(System.Convert.FromBase64String(file.data)));
        }

        [Fact] // parts and cutters of the cut dialog
        public void PartsAndCutterByUsbIds()
        {
            Assert.Equal(new[] { "HOOD", "DOOR" }, VehiclePictureBll.Instance.GetPartList(new Querying<dataInput> { Query = new dataInput { category = "body" } }).Select(p => p.code));
            var cutter = Assert.Single(PrintBll.Instance.PrintDeviceQuery(new PrinterQueryInput { Devices = new List<Device> { new Device { pid = "7523", vid = "1A86" } } }));
            Assert.Equal("Roll Cutter 720", cutter.Title);
        }
    }
}
