/*
 * Fetches exchange-rate data and regulation text over HTTP and turns it into decimals or console
 * output. Rates come from two kinds of source: a bank HTML rate page, read with regular
 * expressions that pair a <th> heading with the <td> cells after it, and a daily euro
 * reference-rate XML feed, read with XmlReader. GetWebContent is the shared download helper for
 * the bank page and the regulation XML dump. The class keeps no instance state. Several methods
 * assign ServicePointManager.SecurityProtocol, a process-wide setting, so whichever method ran
 * last decides the protocol used for later requests anywhere in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Components.Business
{
    public class MoneyConvert
    {
        /// <summary>
        /// 从合规网（加拿大）获取 所有税务清单
        /// </summary>
        private const string BaseUrl = "https://laws-lois.justice.gc.ca/eng/regulations/SOR-2017-233/FullText.html";

        public decimal ConvertYHOO(decimal amount, string fromCurrency, string toCurrency)
        {
            WebClient webclient = new WebClient();

            string url = string.Format("https://www.xe.com/currencyconverter/convert/?Amount={2}&From={0}&To={1}", fromCurrency.ToUpper(), toCurrency.ToUpper(), amount);
            Byte[] pageData = webclient.DownloadData(url);

            return 0;
        }

        private void PrintXeConversion()
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            string from = "cad";
            string to = "cny";
            decimal amount = 100;

            string url = string.Format("https://www.xe.com/currencyconverter/convert/?Amount={2}&From={0}&To={1}", from.ToUpper(), to.ToUpper(), amount);

            WebClient webclient = new WebClient();
            string s = webclient.DownloadString(url);

            Console.WriteLine(s);
        }

        /// <summary>
        /// 当前币种值转为人民币值
        /// </summary>
        /// <param name="name">中文币种名称</param>
        /// <param name="money">转换币种</param>
        /// <returns></returns>
        public decimal GetRMB(string name, decimal money)
        {
            // Only an exact match on the renminbi name skips the lookup and returns the amount
            // unrounded. Any other name, including null or a name that is not on the page, goes to
            // the network.
            if (name != "人民币")
            {
                //获取中行数据
                string currencyHtml = GetWebContent("http://www.boc.cn/sourcedb/whpj/");

                // The page is cut so that it starts at the first place the name occurs, which
                // makes the regex find the row at or after that point. If the name is missing,
                // IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                currencyHtml = currencyHtml.Substring(currencyHtml.IndexOf(name), currencyHtml.Length - currencyHtml.IndexOf(name));

                //包含国家币种台头
                Regex reg = new Regex(@"<th>(?<item>.*?)</th>[\s\S]+?<td>(?<value>.*?)</td>[\s\S]+?<td>(?<value1>.*?)</td>[\s\S]+?<td>(?<value2>.*?)</td>");
                // Only the first match is used. item is the <th> text, and value, value1 and
                // value2 are the first, second and third <td> cells after it. If nothing matches,
                // value2 is an empty string and the parse below throws.
                Match match = reg.Match(currencyHtml);

                // The page quotes RMB per 100 units. Worked example: value2 = 500 and money = 50
                // gives 500 / 100 * 50 = 250. An empty or non-numeric cell throws FormatException.
                // Decimal.Parse uses the current culture.
                money = System.Decimal.Parse(match.Groups["value2"].Value) / 100 * money;

                // The rounding uses decimal's default midpoint rule, banker's rounding, so 12.345
                // becomes 12.34 and 12.355 becomes 12.36.
                return Math.Round(money, 2);

            }
            else
            {
                return money;
            }
        }

        /// <summary>
        /// Runs the same lookup and arithmetic as GetRMB with a fixed currency name and an amount
        /// of 100, then writes the heading, the first cell, the third cell and the rounded result
        /// to the console.
        /// </summary>
        private void PrintBocConversion()
        {
            string name = "澳大利亚元"; //选择名称
            decimal money = 100;    //转换币种

            //获取中行数据
            string currencyHtml = GetWebContent("http://www.boc.cn/sourcedb/whpj/");

            currencyHtml = currencyHtml.Substring(currencyHtml.IndexOf(name), currencyHtml.Length - currencyHtml.IndexOf(name));

            Regex reg = new Regex(@"<th>(?<item>.*?)</th>[\s\S]+?<td>(?<value>.*?)</td>[\s\S]+?<td>(?<value1>.*?)</td>[\s\S]+?<td>(?<value2>.*?)</td>");
            Match match = reg.Match(currencyHtml);

            // With amount fixed at 100, the division by 100 cancels out, so the result equals the
            // parsed value2 cell.
            money = System.Decimal.Parse(match.Groups["value2"].Value) / 100 * money;

            Decimal smoney = Math.Round(money, 2);

            Console.WriteLine(match.Groups["item"].Value);
            Console.WriteLine(match.Groups["value"].Value);
            Console.WriteLine(match.Groups["value2"].Value);
            Console.WriteLine(smoney);

        }

        /// <summary>
        /// Downloads the raw bytes and always decodes them as UTF-8, whatever charset the server
        /// declares. The WebClient is disposed when the call returns or throws, and download errors
        /// are not caught here.
        /// </summary>
        private string GetWebContent(string url)
        {
            using (System.Net.WebClient Client = new System.Net.WebClient())
            {
                byte[] buffer = Client.DownloadData(url);
                return System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Prints the full regulation XML document as one string, using the same UTF-8 download as
        /// the rate page.
        /// </summary>
        private void PrintLawsXml()
        {
            string url = @"https://laws-lois.justice.gc.ca/eng/XML/SOR-2017-233.xml";
            Console.WriteLine(GetWebContent(url));

        }

        /// <summary>
        /// Turns already downloaded rate-page HTML into (heading, first cell) pairs. The XmlPath
        /// parameter is not read. currencyDate is always the local time of the call, not a date
        /// taken from the page.
        /// </summary>
        public static List<KeyValuePair<string, decimal>> GetCurrencyListFromBOC(string htmlString, string XmlPath, out DateTime currencyDate)
        {
            try
            {
                List<KeyValuePair<string, decimal>> currencyList = new List<KeyValuePair<string, decimal>>();

                //仅限国家币种台头
                Regex reg = new Regex("<th>(?<item>.*?)</th>[\\s\\S]+?<td>(?<value>.*?)</td>");

                // Each match pairs a <th> with the next <td>. Input with no such pair gives an
                // empty list, not null.
                MatchCollection mc = reg.Matches(htmlString);

                foreach (Match m in mc)
                {
                    Console.WriteLine(m.Groups["item"].Value);
                    Console.WriteLine(m.Groups["value"].Value);
                    // The cell is parsed with the invariant culture, so "512.34" parses the same
                    // way on any machine. One blank or non-numeric cell throws, and the catch
                    // below then throws away every pair already collected.
                    currencyList.Add(new KeyValuePair<string, decimal>(m.Groups["item"].Value, decimal.Parse(m.Groups["value"].Value, CultureInfo.InvariantCulture)));
                }

                currencyDate = DateTime.Now;
                return currencyList;
            }
            catch
            {
                // Any exception, including one from a null htmlString, ends in a null return.
                // Callers must therefore check for null as well as for an empty list.
                currencyDate = DateTime.Now;
                return null;
            }
        }

        /// <summary>
        /// Writes every heading and its first three following cells to the console, using the same
        /// four-group pattern as GetRMB.
        /// </summary>
        private void PrintBocRates()
        {
            //包含国家币种台头

            string htmlString = GetWebContent("http://www.boc.cn/sourcedb/whpj/");

            Regex reg = new Regex(@"<th>(?<item>.*?)</th>[\s\S]+?<td>(?<value>.*?)</td>[\s\S]+?<td>(?<value1>.*?)</td>[\s\S]+?<td>(?<value2>.*?)</td>");

            MatchCollection mc = reg.Matches(htmlString);

            foreach (Match m in mc)
            {
                Console.WriteLine(m.Groups["item"].Value);
                Console.WriteLine(m.Groups["value"].Value);
                Console.WriteLine(m.Groups["value1"].Value);
                Console.WriteLine(m.Groups["value2"].Value);
            }
        }

        /// <summary>
        /// 默认获取欧央行对当天汇率
        /// </summary>
        /// <returns></returns>
        public static List<KeyValuePair<string, decimal>> GetCurrencyListFromWeb(out DateTime currencyDate)
        {
            // Reads the daily euro reference-rate feed straight from its URL and returns (currency
            // code, rate) pairs. currencyDate is set from the feed's own time attribute.
            List<KeyValuePair<string, decimal>> currencyList = new List<KeyValuePair<string, decimal>>();
            string time = string.Empty;

            using (XmlReader reader = XmlReader.Create("http://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml"))
            {
                // This stops on the outer Cube element. The loop's first Read moves past it, so
                // the outer element is never added as a rate.
                reader.ReadToFollowing("Cube");//Cube是报文的第三层节点

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // The Cube that carries a time attribute only supplies the date. Every
                        // other element is treated as a rate entry. An element without a rate
                        // attribute would pass null to decimal.Parse, which throws
                        // ArgumentNullException.
                        if (reader.GetAttribute("time") != null)
                        {
                            time = reader.GetAttribute("time");
                        }
                        else
                            currencyList.Add(new KeyValuePair<string, decimal>(reader.GetAttribute("currency"), decimal.Parse(reader.GetAttribute("rate"), CultureInfo.InvariantCulture)));
                    }
                }
                // The date is parsed with the current culture. If no element had a time attribute,
                // time is still empty and DateTime.Parse throws FormatException.
                currencyDate = DateTime.Parse(time);
            }


            // Feed rates are expressed per euro, so the euro itself is added last with a rate of
            // 1, which keeps the base currency in the list.
            currencyList.Add(new KeyValuePair<string, decimal>("EUR", 1));  //加入本神币
            return currencyList;                
        }


        /// <summary>
        /// Walks the regulation XML as Regulation, then Schedule, then List, then each list item,
        /// and prints the InnerText of every Text child at that level.
        /// </summary>
        private void LawsList()
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string url = @"https://laws-lois.justice.gc.ca/eng/XML/SOR-2017-233.xml";
            XmlDocument document = new XmlDocument();
            // With no resolver, the document loads without fetching external resources that it
            // references, such as a DTD.
            document.XmlResolver = null;
            document.Load(url);

            // SelectSingleNode on the document matches only a root element named Regulation. Any
            // other root gives null, and the next line throws NullReferenceException.
            XmlNode Regulation = document.SelectSingleNode("Regulation");
            XmlNodeList nodes = Regulation.ChildNodes;
            foreach (XmlNode node in nodes)
            {
                if ("Schedule".Equals(node.Name))
                {
                    XmlElement ele = (XmlElement)node;
                    XmlNodeList children = ele.ChildNodes;
                    foreach (XmlNode child in children)
                    {
                        if ("List".Equals(child.Name))
                        {
                            XmlElement eles = (XmlElement)child;
                            XmlNodeList schList = eles.ChildNodes;

                            foreach (XmlNode List in schList)
                            {
                                // Each child of a List is cast to XmlElement. A comment or
                                // processing instruction at this level would throw
                                // InvalidCastException.
                                XmlElement item = (XmlElement)List;
                                XmlNodeList itemList = item.ChildNodes;

                                foreach (XmlNode itemNode in itemList)
                                {
                                    if ("Text".Equals(itemNode.Name))
                                    {
                                        Console.WriteLine(itemNode.InnerText);
                                    }
                                }


                            }
                        }
                    }


                }
            }

        }


        /// <summary>
        /// Downloads a page as UTF-8 text using the caller's default Windows credentials.
        /// </summary>
        private string GetContentFromUrl(string url)
        {

            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                WebClient wc = new WebClient();
                wc.Credentials = CredentialCache.DefaultCredentials; //若需验证网站则用此语句
                Byte[] pageData = wc.DownloadData(url); //从指定网站下载数据
                string pageHtml = System.Text.Encoding.UTF8.GetString(pageData); //如果获取网站页面内容时出现乱码，请使用这行代码
                return pageHtml;
            }
            catch (WebException webEx)
            {
                // On a WebException the exception's message is returned in place of page content,
                // so a caller receives a string in both cases. Other exception types are not
                // caught.
                return webEx.Message;
            }

        }


    }
}
