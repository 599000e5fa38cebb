/*
 * Checks conversion into renminbi against the served quote page, the rate feed with its date, and
 * the parser that turns a quote page into name and rate pairs. Each lookup returns its rates as an
 * ordered list of currency keys and decimals.
 */
using System;
using System.Collections.Generic;
using Components.Business;
using Xunit;

namespace Components.Tests
{
    /// <summary>
    /// The two rate pages come from the stand-in in stubs/rates, reached through http_proxy.
    /// </summary>
    public class RatesTests
    {
        [Fact]
        public void GetRMB_ComputesFromTheQuotePageAndLeavesRenminbiAsItIs()
        {
            MoneyConvert convert = new MoneyConvert();
            // The expected value follows from the quote the served page gives for this currency.
            // Renminbi input passes through as the same amount.
            Assert.Equal(357.70m, convert.GetRMB("美元", 50m));
            Assert.Equal(50m, convert.GetRMB("人民币", 50m));
        }

        [Fact]
        public void GetCurrencyListFromWeb_ReadsTheFeedAndAddsTheEuro()
        {
            DateTime date;
            // The feed's own date comes back through the out parameter, separate from the rate
            // list.
            List<KeyValuePair<string, decimal>> rates = MoneyConvert.GetCurrencyListFromWeb(out date);
            Assert.Equal(new DateTime(2026, 12, 14), date);
            Assert.Contains(new KeyValuePair<string, decimal>("USD", 1.0832m), rates);
            // The euro is appended after the feed's rows at a rate of 1, so it is always the last
            // entry.
            Assert.Equal(new KeyValuePair<string, decimal>("EUR", 1m), rates[rates.Count - 1]);
        }

        [Fact]
        public void GetCurrencyListFromBOC_ListsEachCurrencyOfTheGivenPage()
        {
            DateTime date;
            // Each row has a th name, a newline, then td cells. Only the first cell counts, so the
            // first row gives 712.40 and never 706.60.
            string page = "<tr><th>美元</th>\n<td>712.40</td><td>706.60</td></tr><tr><th>欧元</th>\n<td>771.20</td></tr>";
            // The page text is passed in directly, so nothing is fetched; the second argument is
            // null.
            List<KeyValuePair<string, decimal>> rates = MoneyConvert.GetCurrencyListFromBOC(page, null, out date);
            Assert.Equal(new[] { new KeyValuePair<string, decimal>("美元", 712.40m), new KeyValuePair<string, decimal>("欧元", 771.20m) }, rates);
        }
    }
}
