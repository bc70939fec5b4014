/*
 * Carries the text for the report's site table: per-site fields ending in 1 and 2 for the two
 * ends, plus link-wide distance, frequency, bandwidth, fade margin and calculated RSSI, all held
 * as strings.
 */
namespace LinkBudgetToolApp
{
    class SiteDataItem
    {
        public string ModelName1 { get; set; }
        public string SiteName1 { get; set; }
        public string AntennaGain1 { get; set; }
        public string CableLoss1 { get; set; }
        public string SiteGPS1 { get; set; }
        public string ModelName2 { get; set; }
        public string SiteName2 { get; set; }
        public string AntennaGain2 { get; set; }
        public string CableLoss2 { get; set; }
        public string SiteGPS2 { get; set; }
        public string distance { get; set; }
        public string frequency { get; set; }
        public string bandwidth { get; set; }
        public string fadeMargin { get; set; }
        public string calcRSSI { get; set; }
    }
}
