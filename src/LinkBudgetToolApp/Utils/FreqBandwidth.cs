/*
 * Pairs a display label, returned by ToString, with an integer; getFrequencyValue doubles that
 * integer, except that zero maps to one.
 */
using System;

namespace LinkBudgetToolApp
{
    class FreqBandwidth
    {
        private String display;
        private int  value;
        public int getValue()
        {
            return value;
        }
        public int getFrequencyValue()
        {
            // Example: a value of 20 gives 40, but a value of 0 gives 1 rather than 0.
            if(value == 0)
            {
                return 1;
            }
            else
            {
            return value * 2;
            }
        }
        public FreqBandwidth(String d,int v) {
            display = d;
            value = v;
        }
        public override string ToString()
        {
            return display;
        }
    }
}
