/*
 * A WPF window that works out a point-to-point radio link budget. The user picks a model for each
 * site, enters gains, cable losses, frequency, fade margin and a distance, which can also be
 * computed from two coordinate pairs. Button_Click checks the inputs, computes received power from
 * free-space path loss, then fills the grid with the rows of a fixed table that the link can
 * support, highlighting rows with enough fade margin. It also stores the inputs in siteData, which
 * OnExport needs for the PDF, so a calculation must come before any export; the reset handler
 * clears it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Microsoft.Win32;

namespace LinkBudgetToolApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        
        /// <summary>
        /// Holds the inputs of the last successful calculation. It is null before the first one and
        /// after a reset, which makes OnExport do nothing.
        /// </summary>
        SiteDataItem siteData;
        /// <summary>
        /// The working table rows. Button_Click changes these objects in place, so it clears and
        /// reloads the list before each run.
        /// </summary>
        ArrayList vhtList = new ArrayList();

        public MainWindow()
        {
            InitializeComponent();
            // Grid columns must exist before anything is bound, and the rows are loaded before any
            // calculation can use them.
            initializeLinkData();
            loadVHTData();

            //Initialize bandwidths
            var freq20 = new FreqBandwidth("20 MHz", 0);
            var freq40 = new FreqBandwidth("40 MHz", 1);
            var freq80 = new FreqBandwidth("80 MHz", 2);

            Bandwidth.Items.Add(freq20);
            Bandwidth.Items.Add(freq40);
            Bandwidth.Items.Add(freq80);


            //Initialize Models
            var aprC23 = new Model("APOR100 - C23", 24, 23);
            // modelIndex is what the handlers test, not the name. 0 is the "Select" placeholder
            // that validateUI rejects, and 4 is the zero-gain model whose gain and loss the user
            // types in by hand.
            aprC23.modelIndex = 1;

            var aprB18 = new Model("APOR100 - B18", 24, 18);
            aprB18.modelIndex = 2;

            var aprC18 = new Model("APOR100 - C18", 24, 18);
            aprC18.modelIndex = 3;

            var aprX00 = new Model("APOR100-X00", 24, 0);
            aprX00.modelIndex = 4;

            var select = new Model("Select", 0, 0);
            select.modelIndex = 0;
           

            // The same five Model instances go into both combo boxes, so site 1 and site 2 share
            // objects.
            SiteModel1.Items.Add(select);
            SiteModel1.Items.Add(aprC23);
            SiteModel1.Items.Add(aprB18);
            SiteModel1.Items.Add(aprC18);
            SiteModel1.Items.Add(aprX00);
            SiteModel2.Items.Add(select);
            SiteModel2.Items.Add(aprC23);
            SiteModel2.Items.Add(aprB18);
            SiteModel2.Items.Add(aprC18);
            SiteModel2.Items.Add(aprX00);

            SiteModel1.SelectedIndex = 0;
            SiteModel2.SelectedIndex = 0;
            Bandwidth.SelectedIndex = 0;

        }

        /// <summary>
        /// Builds the grid columns in code from three parallel arrays indexed together. The arrays
        /// must keep the same length and order, and each binding path must match a property on
        /// VHT11ac.
        /// </summary>
        private void initializeLinkData() {
            string[] colText = { "MCS", "Data Rate (Mbps)" , "Rec. Sense (dBm)" , "Margin", "Exp. RSSi (dBm)", "Fade Margin", "Exp. Throughput (Mbps)" };
            string[] colbinding = { "ModName", "DataRate", "MinRSSI", "SMargin", "ExpRSSI", "FadeMargin", "ExpThpt" };
            int[] colWidth = { 55, 92, 94, 65, 88, 83, 119 };

            for( int i=0 ; i< colbinding.Length ; i++ ){
                Style styleForContentCentering = new Style();
                styleForContentCentering.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));

                DataGridBoundColumn col = new DataGridTextColumn();
                col.Header = colText[i];
                col.CellStyle = styleForContentCentering;
                col.Binding = new Binding(colbinding[i]);
                col.Width = colWidth[i];
               linkData.Columns.Add(col);
            }
        }

        /// <summary>
        /// Builds the twenty fixed table rows through VHTTableAdapter, ten with indexes 0–9 and ten
        /// with 10–19, in order. Button_Click walks them in this order, so the grid shows them the
        /// same way.
        /// </summary>
        private void loadVHTData() {

            VHT11ac vht1 = VHTTableAdapter.createVhtac(0,"MCS", 7, 0, -89, 6);
            VHT11ac vht2 = VHTTableAdapter.createVhtac(1,"MCS", 14, 0, -87, 11);
            VHT11ac vht3 = VHTTableAdapter.createVhtac(2,"MCS", 21, 0, -86, 17);
            VHT11ac vht4 = VHTTableAdapter.createVhtac(3,"MCS", 28, 0, -82, 22);
            VHT11ac vht5 = VHTTableAdapter.createVhtac(4,"MCS", 43, 0, -80, 34);
            VHT11ac vht6 = VHTTableAdapter.createVhtac(5,"MCS", 57, 1, -76, 46);
            VHT11ac vht7 = VHTTableAdapter.createVhtac(6,"MCS", 65, 1, -74, 52);
            VHT11ac vht8 = VHTTableAdapter.createVhtac(7,"MCS", 72, 3, -73, 58);
            VHT11ac vht9 = VHTTableAdapter.createVhtac(8,"MCS", 86, 3, -69, 69);
            VHT11ac vht10 = VHTTableAdapter.createVhtac(9,"MCS", 96, 3, -67, 77);

            VHT11ac vht11 = VHTTableAdapter.createVhtac(10,"MCS", 14, 0, -89, 11);
            VHT11ac vht12 = VHTTableAdapter.createVhtac(11,"MCS", 28, 0, -87, 21);
            VHT11ac vht13 = VHTTableAdapter.createVhtac(12,"MCS", 43, 0, -86, 34);
            VHT11ac vht14 = VHTTableAdapter.createVhtac(13,"MCS", 57, 0, -84, 43);
            VHT11ac vht15 = VHTTableAdapter.createVhtac(14,"MCS", 86, 0, -82, 66);
            VHT11ac vht16 = VHTTableAdapter.createVhtac(15,"MCS", 115, 1, -77, 88);
            VHT11ac vht17 = VHTTableAdapter.createVhtac(16,"MCS", 130, 1, -76, 100);
            VHT11ac vht18 = VHTTableAdapter.createVhtac(17,"MCS", 144, 3, -72, 110);
            VHT11ac vht19 = VHTTableAdapter.createVhtac(18,"MCS", 173, 3, -69, 126);
            VHT11ac vht20 = VHTTableAdapter.createVhtac(19,"MCS", 192, 3, -67, 145);
            vhtList.Add(vht1);
            vhtList.Add(vht2);
            vhtList.Add(vht3);
            vhtList.Add(vht4);
            vhtList.Add(vht5);
            vhtList.Add(vht6);
            vhtList.Add(vht7);
            vhtList.Add(vht8);
            vhtList.Add(vht9);
            vhtList.Add(vht10);
            vhtList.Add(vht11);
            vhtList.Add(vht12);
            vhtList.Add(vht13);
            vhtList.Add(vht14);
            vhtList.Add(vht15);
            vhtList.Add(vht16);
            vhtList.Add(vht17);
            vhtList.Add(vht18);
            vhtList.Add(vht19);
            vhtList.Add(vht20);


        }

        /// <summary>
        /// Returns false on any parse failure, including the loss and fade-margin boxes, which are
        /// parsed only to check their format. It also returns false on a zero distance, frequency
        /// or antenna gain, or on the placeholder model at either site. Frequency is truncated to a
        /// whole number first, so "0.5" counts as zero.
        /// </summary>
        private bool validateUI() {
            
            try { 
            double dist = double.Parse(distance.Text);
            long freq = (long)double.Parse(frequency.Text);
            double gain1 = double.Parse(gainsite1.Text);
            double gain2 = double.Parse(gainsite2.Text);
            double loss1 = double.Parse(lossSite1.Text);
            double loss2 = double.Parse(lossSite2.Text);
            int fade = int.Parse(fadeMargin.Text);

            Model s1model = (Model)SiteModel1.SelectedItem;
            Model s2model = (Model)SiteModel2.SelectedItem;

                if (dist == 0 || freq == 0
                    || gain1 == 0 || gain2 == 0 || s1model.modelIndex==0 || s2model.modelIndex==0)
                {
                    return false;
                }
            
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            
            if (!validateUI()) {
                MessageBox.Show("Enter valid data.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The selections are cast without null checks; validateUI has already dereferenced
            // both models.
            statusBar.Content = "Calculating.....";
            Model s1model = (Model) SiteModel1.SelectedItem;
            Model s2model = (Model)SiteModel2.SelectedItem;
            FreqBandwidth selectedBandwidth = (FreqBandwidth)Bandwidth.SelectedItem;

            siteData = new SiteDataItem();
            siteData.SiteName1 = site1Name.Text;
            siteData.SiteName2 = site2Name.Text;
            siteData.AntennaGain1 = gainsite1.Text;
            siteData.AntennaGain2 = gainsite2.Text;
            siteData.CableLoss1 = lossSite1.Text;
            siteData.CableLoss2 = lossSite2.Text;
            siteData.ModelName1 = s1model.Name;
            siteData.ModelName2 = s2model.Name;
            siteData.SiteGPS1 = site1Lat.Text + "," + site1Long.Text;
            siteData.SiteGPS2 = site2Lat.Text + "," + site2Long.Text;
            siteData.distance = distance.Text;
            siteData.frequency = frequency.Text;
            siteData.bandwidth = selectedBandwidth.ToString();
            siteData.fadeMargin = fadeMargin.Text;

            export.Visibility = Visibility.Visible;
            linkData.Items.Clear();
            // The loop below overwrites MinRSSI, DataRate and ExpThpt on each row. Rebuilding the
            // list means every click starts from the table values instead of piling changes onto
            // the last run.
            vhtList.Clear();
            
            loadVHTData();

            int bandwidthModelInfluence = 0;
            if (selectedBandwidth!=null) {
                // Twice the bandwidth's getValue() is added to every row's MinRSSI further down,
                // so the wider bandwidth entries shift the sensitivity threshold.
                bandwidthModelInfluence = (selectedBandwidth.getValue() *2);
            }
            

            // Only site 1's transmit power is used; site 2's model supplies just its name and,
            // through the selection handler, its gain.
            double txPower = s1model.MaxTxPower;

           
            double distanceInLog = 20 * Math.Log10(double.Parse(distance.Text));
            double frequencyInLog = 20 * Math.Log10(double.Parse(frequency.Text));

            

           //A = 20 * log10(d) + 20 * log10(f) + 32.44−ag1−ag2
           double pathLoss =  distanceInLog + frequencyInLog + 32.44 - double.Parse(gainsite1.Text) - double.Parse(gainsite2.Text);
           double availablePower = txPower - pathLoss - double.Parse(lossSite1.Text) - double.Parse(lossSite2.Text);

           // The display rounds toward positive infinity, so -60.71 shows as -60. The unrounded
           // value is what feeds the loop.
           fsdl.Text = Math.Ceiling(availablePower).ToString();
           Console.WriteLine(availablePower.ToString());
            siteData.calcRSSI = fsdl.Text;
            int configuredFadeMargin = int.Parse(fadeMargin.Text);
            statusBar.Content = "Loading.....";
            foreach (VHT11ac vhtac in vhtList) {
                
                // The cast truncates toward zero, so -60.71 with a PowerDiff of 0 becomes -60.
                int calcPower = (int)(availablePower - vhtac.PowerDiff);
                vhtac.MinRSSI = vhtac.MinRSSI + bandwidthModelInfluence;
                    // Rows whose adjusted sensitivity is above the expected power are skipped
                    // entirely. For example, -89 <= -60 is kept, but a row needing -55 would not
                    // appear.
                    if (vhtac.MinRSSI <= calcPower) {
                    vhtac.BackColor = "white";
                    vhtac.ForeColor = "black";
                    vhtac.ExpRSSI = calcPower;
                    vhtac.SMargin = vhtac.MinRSSI + configuredFadeMargin;
                    // Works out to ExpRSSI − MinRSSI − configured fade margin. With ExpRSSI -60,
                    // MinRSSI -89 and fade 10, SMargin is -79 and FadeMargin is 19.
                    vhtac.FadeMargin = -(vhtac.SMargin - Math.Ceiling(vhtac.ExpRSSI));
                    int fm = (int)vhtac.FadeMargin;
                    
                    if (selectedBandwidth!=null) {
                        vhtac.DataRate = vhtac.DataRate * selectedBandwidth.getFrequencyValue();
                        vhtac.ExpThpt = vhtac.ExpThpt * selectedBandwidth.getFrequencyValue();
                    }
                    
                    // A configured fade margin of 0 leaves every shown row white. Otherwise a row
                    // is tinted when its remaining margin is at least the configured one, so 10 <=
                    // 19 tints the example row.
                    if (configuredFadeMargin!=0) {

                        if (configuredFadeMargin <= fm) {
                            vhtac.BackColor = "#1cd4c6";
                            vhtac.ForeColor = "white";
                        } else { vhtac.BackColor = "white"; }
                            
                       
                    }

                        linkData.Items.Add(vhtac);
                }

                statusBar.Content = "Completed";
            }

        }

        /// <summary>
        /// Resets the form and drops siteData, which hides export. The name and gain boxes are left
        /// empty, so validateUI fails until gains are entered or a model is picked again.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e) {
            export.Visibility = Visibility.Hidden;
            siteData = null;

            linkData.Items.Clear();

            site1Name.Text = "";
            site2Name.Text = "";
            site1Lat.Text = "";
            site2Lat.Text = "";
            site1Long.Text = "";
            site2Long.Text = "";
            gainsite1.Text = "";
            gainsite2.Text = "";

            vhtList.Clear();

            frequency.Text = "0";
            distance.Text = "0";
            lossSite1.Text = "0";
            lossSite2.Text = "0";
            fadeMargin.Text = "0";
            fsdl.Text = "0";

            SiteModel1.SelectedIndex=0;
            SiteModel2.SelectedIndex=0;

         

        }


        private void ShowHideControlsBasedOnModeSelection()
        {

        }

        /// <summary>
        /// Fills site 1's gain and loss from the chosen model. Model 4 instead shows and enables
        /// the boxes with zeros for manual entry, while the placeholder forces both boxes to "0".
        /// </summary>
        private void SiteOneModelChanged(Object sender, SelectionChangedEventArgs e) {
    
            Model selectedModel = (Model)SiteModel1.SelectedItem;

            if (selectedModel.modelIndex == 4)
            {
                antennaGain.Visibility = Visibility.Visible;
                lossSite1.Visibility = Visibility.Visible;
                lossSite1.Text = "0";
                gainsite1.Visibility = Visibility.Visible;
                gainsite1.Text = "0";
                cableLoss.Visibility = Visibility.Visible;

                lossSite1.IsEnabled = true;
                gainsite1.IsEnabled = true;

            }
            else
            {
                // Non-manual models assume a fixed 1.5 cable loss and the model's built-in antenna
                // gain.
                lossSite1.Text = "1.5";
                gainsite1.Text = selectedModel.AntennaGain + "";

                if (selectedModel.modelIndex == 0)
                {
                    lossSite1.Text = "0";
                    gainsite1.Text = "0";
                }

            }

        }

        /// <summary>
        /// Mirrors SiteOneModelChanged for site 2's boxes, but does not touch IsEnabled.
        /// </summary>
        private void SiteTwoSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {

            Model selectedModel = (Model)SiteModel2.SelectedItem;

            if (selectedModel.modelIndex == 4)
            {
                antennaGain.Visibility = Visibility.Visible;
                lossSite2.Visibility = Visibility.Visible;
                gainsite2.Visibility = Visibility.Visible;
                cableLoss.Visibility = Visibility.Visible;

                lossSite2.Text = "0";
                gainsite2.Text = "0";
            }
            else
            {
                lossSite2.Text = "1.5";
                gainsite2.Text = selectedModel.AntennaGain + "";

                if (selectedModel.modelIndex == 0)
                {
                    lossSite2.Text = "0";
                    gainsite2.Text = "0";
                }

            }

        }

        /// <summary>
        /// Runs only when all four coordinate boxes are non-blank after trimming; otherwise it
        /// clears the distance and unchecks calcDist. Hemisphere letters are turned into signs
        /// before parsing.
        /// </summary>
        private void OnCalculateDistance(object sender, RoutedEventArgs e) {

            string siteLat=site1Lat.Text.Trim();
            string siteLong = site1Long.Text.Trim();
            string remoteLat = site2Lat.Text.Trim();
            string remoteLong = site2Long.Text.Trim();


            if (siteLat.Length > 0 && siteLong.Length > 0 && remoteLat.Length > 0 && remoteLong.Length > 0)
            {
                siteLat = convertCardinalLat(siteLat);
                siteLong = convertCardinalLong(siteLong);
                remoteLat = convertCardinalLat(remoteLat);
                remoteLong = convertCardinalLong(remoteLong);
                distance.Text = CalculateDistance(siteLat, siteLong, remoteLat, remoteLong);
                calcDist.IsChecked = true;

            }
            else {
                calcDist.IsChecked = false;
                distance.Text = "";
            }

        }

        /// <summary>
        /// A trailing S or N (any case) is removed, and S adds a minus sign, so "12.5S" becomes
        /// "-12.5" and "12.5n" becomes "12.5". Because the string ends with that letter,
        /// LastIndexOf finds the final character. Input without a suffix is returned unchanged.
        /// </summary>
        private string convertCardinalLat(string lat) {

            if (lat.EndsWith("s") || lat.EndsWith("S"))
            {
                int lastIndex = lat.ToLower().LastIndexOf('s');
                return "-" + lat.Substring(0, lastIndex);
            }
            else if (lat.EndsWith("n") || lat.EndsWith("N"))
            {
                int lastIndex = lat.ToLower().LastIndexOf('n');
                return lat.Substring(0, lastIndex);
            }

            return lat;
        }

        /// <summary>
        /// Works the same way for longitude: a trailing W adds a minus sign and E is just removed,
        /// so "77.6W" becomes "-77.6".
        /// </summary>
        private string convertCardinalLong(string lon) {

            if (lon.EndsWith("w") || lon.EndsWith("W"))
            {
                int lastIndex = lon.ToLower().LastIndexOf('w');
                return "-" + lon.Substring(0, lastIndex);
            }
            else if (lon.EndsWith("e") || lon.EndsWith("E"))
            {
                int lastIndex = lon.ToLower().LastIndexOf('e');
                return  lon.Substring(0, lastIndex);
            }
            return lon;
        }

        /// <summary>
        /// Returns the great-circle distance in kilometres rounded to two decimals. Any parse
        /// failure returns "0", which validateUI then rejects as a zero distance.
        /// </summary>
        private string CalculateDistance(string localLat, string localLong, string remoteLat, string remoteLong)
        {

            try
            {


                double distance1 = Math.Round(this.Distance(double.Parse(localLat), double.Parse(localLong), double.Parse(remoteLat), double.Parse(remoteLong), 'K'),2);
                return distance1 + "";
            }
            catch (Exception) { }

            return "0";
        }

        private double Deg2Rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        private double Rad2Deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }



        /// <summary>
        /// Uses the spherical law of cosines on degree inputs. The central angle in degrees times
        /// 60 gives nautical miles, and times 1.1515 turns that into statute miles. 'K' converts to
        /// kilometres and 'N' back to nautical miles, while any other unit leaves statute miles.
        /// One degree of separation gives 60 × 1.1515 = 69.09 miles, or about 111.19 km.
        /// </summary>
        private double Distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            // Identical points return 0 directly, before the cosine sum, which can land just
            // outside Acos's [-1, 1] range through rounding.
            if ((lat1 == lat2) && (lon1 == lon2))
            {
                return 0;
            }
            else
            {
                double theta = lon1 - lon2;
                double dist = Math.Sin(Deg2Rad(lat1)) * Math.Sin(Deg2Rad(lat2)) + Math.Cos(Deg2Rad(lat1)) * Math.Cos(Deg2Rad(lat2)) * Math.Cos(Deg2Rad(theta));
                dist = Math.Acos(dist);
                dist = Rad2Deg(dist);
                dist = dist * 60 * 1.1515;
                if (unit == 'K')
                {
                    dist = dist * 1.609344;
                }
                else if (unit == 'N')
                {
                    dist = dist * 0.8684;
                }
                return (dist);
            }
        }

        private void OnUnCalculateDistance(object sender, RoutedEventArgs e) {
            
        }

        /// <summary>
        /// Copies the grid's rows, which are only the rows shown after the last calculation, into a
        /// typed list. Those rows are passed with the stored site inputs to PdfGenerator, and only
        /// when the user confirms a file name.
        /// </summary>
        private void OnExport(object sender, RoutedEventArgs e) {

            if (siteData != null) {
            List<VHT11ac> vhtList = new List<VHT11ac>();
                for (int i = 0; i < linkData.Items.Count; i++) {

                    var data = linkData.Items.GetItemAt(i);
                    vhtList.Add((VHT11ac)data);
                }
                var fileDialog = new SaveFileDialog();
                fileDialog.Filter = "PDF file (*.pdf)|*.pdf";
           
                if (fileDialog.ShowDialog() == true) {
                    statusBar.Content = "Exporting.............";
                    PdfGenerator.GeneratePDF(siteData, vhtList, fileDialog.FileName);
                    statusBar.Content = "File Saved.";
                    MessageBox.Show("File Saved to location - " + fileDialog.FileName, "Report", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
        }

        /// <summary>
        /// Flips calcDist's checked state on each call.
        /// </summary>
        private void OnCalcDistanceClic(object sender, RoutedEventArgs e) {
            if (calcDist.IsChecked == true)
            {
                calcDist.IsChecked = false;
            }
            else {
                calcDist.IsChecked = true;
            }
        }
    }

    /// <summary>
    /// A selectable radio model. ToString supplies the text shown in both combo boxes, and
    /// MaxTxPower and AntennaGain seed the budget and the site gain boxes.
    /// </summary>
    internal class Model
    {
        public int modelIndex;
        public string Name { get; set; }
        public int MaxTxPower { get; set; }
        public int AntennaGain { get; set; }

        public Model(string name, int maxTxPower, int antennaGain) {
            Name = name;
            MaxTxPower = maxTxPower;
            AntennaGain = antennaGain;
        }
        public override string ToString()
        {
            return Name;
        }

    }
}
