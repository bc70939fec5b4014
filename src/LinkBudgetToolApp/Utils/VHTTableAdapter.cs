/*
 * Factory that builds VHT11ac rows from table values.
 */
namespace LinkBudgetToolApp
{
    class VHTTableAdapter
    {
        /// <summary>
        /// Sets six fields; ExpRSSI, FadeMargin, SMargin and both colours keep their defaults of 0
        /// or null until the caller fills them.
        /// </summary>
        public static VHT11ac createVhtac(int index, string modName, double dataRate, double powerDiff, double minRSSI, double expThpt)
        {
            return new VHT11ac() {
                ModIndex = index,
                ModName = modName,
                DataRate = dataRate,
                MinRSSI = minRSSI,
                PowerDiff = powerDiff,
                ExpThpt = expThpt
            };
        }
    }
}
