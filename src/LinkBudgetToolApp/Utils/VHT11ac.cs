/*
 * Holds one modulation row of a link-budget result: index, name, data rate, receive sensitivity,
 * expected RSSI and throughput, margins and display colours. Each is a plain get/set property over
 * a private field, except ModName, whose getter adds the index.
 */
using System;

namespace LinkBudgetToolApp
{
    class VHT11ac
    {
        private int modIndex;

        public int ModIndex
        {
            get { return modIndex; }
            set { modIndex = value; }
        }
        private String modName;
        public String ModName
        {
            // Reads back the stored name with "-" and the index appended, so name "X" with index 7
            // reads "X-7"; setting ModName and reading it back gives a different string.
            get { return modName + "-" + modIndex; }
            set { modName = value; }
        }
        private double dataRate;
        public double DataRate
        {
            get { return dataRate; }
            set { dataRate = value; }
        }
        private double minRSSI;
        public double MinRSSI
        {
            get { return minRSSI; }
            set { minRSSI = value; }
        }
        private double expRSSI;
        public double ExpRSSI
        {
            get { return expRSSI; }
            set { expRSSI = value; }
        }
        private double expThpt;
        public double ExpThpt
        {
            get { return expThpt; }
            set { expThpt = value; }
        }
        private double powerDiff;
        private double fadeMargin;
        public double FadeMargin
        {
            get { return fadeMargin; }
            set { fadeMargin = value; }
        }
        public double PowerDiff
        {
            get { return powerDiff; }
            set { powerDiff = value; }
        }
        private double sMargin;
        public double SMargin
        {
            get { return sMargin; }
            set { sMargin = value; }
        }
        /// <summary>
        /// PdfGenerator fills the row teal unless this is exactly "white"; null is filled too.
        /// </summary>
        private string backColor;
        public string BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }
        private string foreColor;
        public string ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }
    }
}
