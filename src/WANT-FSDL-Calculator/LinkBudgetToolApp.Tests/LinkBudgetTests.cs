/*
 * Checks, with xUnit, three parts of the link budget tool. PdfGenerator.GeneratePDF must write a
 * report whose first page, read back through PdfPig, holds both sites, the link settings with
 * units and each rate row. FreqBandwidth must map a bandwidth choice to a rate multiplier. The
 * fourth argument of createVhtac must end up in PowerDiff.
 */
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig;
using Xunit;

namespace LinkBudgetToolApp.Tests
{
    public class LinkBudgetTests
    {
        [Fact]
        public void ExportWritesSitesSettingsAndRates()
        {
            var data = new SiteDataItem
            {
                SiteName1 = "Hilltop", ModelName1 = "APOR100 - C23", AntennaGain1 = "23", CableLoss1 = "1.5", SiteGPS1 = "12.9N,77.5E",
                SiteName2 = "Riverside", ModelName2 = "APOR100 - B18", AntennaGain2 = "18", CableLoss2 = "1.5", SiteGPS2 = "13.0N,77.6E",
                distance = "12.5", frequency = "5800", bandwidth = "40 MHz", fadeMargin = "10", calcRSSI = "-52"
            };
            VHT11ac plain = VHTTableAdapter.createVhtac(3, "MCS", 56, 0, -80, 44);
            plain.BackColor = "white";
            VHT11ac highlighted = VHTTableAdapter.createVhtac(9, "MCS", 192, 3, -65, 154);
            highlighted.BackColor = "#1cd4c6";
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");

            PdfGenerator.GeneratePDF(data, new List<VHT11ac> { plain, highlighted }, path);

            string text;
            // The reader is disposed before File.Delete, so no open handle on the file keeps it
            // from being removed.
            using (PdfDocument pdf = PdfDocument.Open(path))
            {
                text = pdf.GetPage(1).Text;
            }
            File.Delete(path);
            // Units such as Km, MHz and dBm are not in the input, so these checks also prove the
            // report adds them, and "MCS-3" proves the row label joins the name and index with a
            // hyphen.
            foreach (string expected in new[] { "Link Budget Report", "Hilltop", "Riverside", "12.5 Km", "5800 MHz", "-52 dBm", "MCS-3", "56", "MCS-9", "192" })
            {
                Assert.Contains(expected, text);
            }
        }

        [Theory]
        [InlineData("20 MHz", 0, 1)]
        [InlineData("40 MHz", 1, 2)]
        [InlineData("80 MHz", 2, 4)]
        public void BandwidthMultipliesTheRates(string display, int value, int multiplier)
        {
            Assert.Equal(multiplier, new FreqBandwidth(display, value).getFrequencyValue());
        }

        [Fact]
        public void PowerBackOffGoesToPowerDiff()
        {
            VHT11ac vht = VHTTableAdapter.createVhtac(7, "MCS", 72, 3, -73, 58);

            Assert.Equal(3, vht.PowerDiff);
        }
    }
}
