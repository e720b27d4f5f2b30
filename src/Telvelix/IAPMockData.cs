/*
 * Mock price data for one product. A serialized id and price point map to a decimal price that
 * depends on the current locale, which is then formatted as currency for that locale. Both public
 * methods read Locale.GetLocale on every call, so nothing is cached and results follow locale
 * changes. Formatting builds a specific culture from the full locale and retries with its first
 * two characters if that throws.
 */
using System;
using Modal;
using DraleTra;
using UnityEngine;

namespace Telvelix
{
    [System.Serializable]
    public class IAPMockData
    {
        /// <summary>
        /// Unity stores enum fields by integer value, so reordering these members or inserting one
        /// mid-list would make existing assets read a different price point.
        /// </summary>
        public enum PricePoint
        {
            Free,
            Dollar1,
            Dollar3,
            Dollar2,
            Dollar6,
            Dollar10,
            Dollar4,
            Dollar8,
            Dollar15
        }

        public string id;
        public PricePoint pricePoint;

        private decimal PriceFromPricePoint(PricePoint pricePoint, string locale)
        {
            switch (pricePoint)
            {
                case PricePoint.Free:
                    return new decimal(0);
                case PricePoint.Dollar1:
                    // Any locale starting with "sv" gets a whole-number price at ten times the
                    // tier; for example, Dollar1 returns 10. All other locales get the .99 price.
                    if (locale.StartsWith("sv")) return new decimal(10);
                    return new decimal(0.99f);
                case PricePoint.Dollar3:
                    if (locale.StartsWith("sv")) return new decimal(30);
                    return new decimal(2.99f);
                case PricePoint.Dollar2:
                    if (locale.StartsWith("sv")) return new decimal(20);
                    return new decimal(1.99f);
                case PricePoint.Dollar6:
                    if (locale.StartsWith("sv")) return new decimal(60);
                    return new decimal(5.99f);
                case PricePoint.Dollar10:
                    if (locale.StartsWith("sv")) return new decimal(100);
                    return new decimal(9.99f);
                case PricePoint.Dollar4:
                    if (locale.StartsWith("sv")) return new decimal(40);
                    return new decimal(3.99f);
                case PricePoint.Dollar8:
                    if (locale.StartsWith("sv")) return new decimal(80);
                    return new decimal(7.99f);
                case PricePoint.Dollar15:
                    if (locale.StartsWith("sv")) return new decimal(150);
                    return new decimal(14.99f);

                // Values outside the declared members, such as a cast integer, are priced at zero.
                default:
                    return new decimal(0);
            }
        }

        private static System.Globalization.CultureInfo GetFormattingLanguage()
        {
            try
            {
                return System.Globalization.CultureInfo
                    .CreateSpecificCulture(Locale.GetLocale());
            }
            catch (Exception)
            {
                // If this fallback also throws, or the locale is shorter than two characters, the
                // exception reaches the caller.
                return System.Globalization.CultureInfo
                    .CreateSpecificCulture(Locale.GetLocale().Substring(0, 2));
            }
        }

        public decimal GetLocalizedPrice()
        {
            return PriceFromPricePoint(pricePoint, Locale.GetLocale());
        }

        public string GetLocalizedPriceString()
        {
            return PriceFromPricePoint(pricePoint, Locale.GetLocale()).ToString("C", GetFormattingLanguage());
        }
    }
}
