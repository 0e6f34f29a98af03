using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace IPProxyScraper.Tests
{
    public class ScrapeTests
    {
        /// <summary>
        /// A page for each format that FindProxies reads, some with other text beside the list, with the proxies 192.0.2.1:80
        /// and 192.0.2.2:443 unless it names others; the query names the site where the address chooses the branch.
        /// </summary>
        public static IEnumerable<object[]> Pages()
        {
            // The port cell comes before the ip cell here, yet each proxy must still come out as
            // ip:port.
            yield return new object[] { "", "<tr><td>80</td><td>192.0.2.1</td></tr>\n<tr><td>443</td><td>192.0.2.2</td></tr>" };
            yield return new object[] { "", "<li>192.0.2.1:[80]</li>\n<li>192.0.2.2:[443]</li>" };
            // The ip appears only base64-encoded inside a script, beside a status cell that adds
            // nothing.
            yield return new object[] { "", "<tr><td><script>document.write(Base64.decode(\"" + Base64("192.0.2.1") + "\"))</script></td><td>80</td><td><span class=\"ok\">yes</span></td></tr>\n"
                + "<tr><td><script>document.write(Base64.decode(\"" + Base64("192.0.2.2") + "\"))</script></td><td>443</td><td><span class=\"ok\">yes</span></td></tr>" };
            yield return new object[] { "", "<script>document.write(unescape('" + UrlEncoded("192.0.2.1:80") + "'));</script>\n"
                + "<script>document.write(unescape('" + UrlEncoded("192.0.2.2:443") + "'));</script>" };
            // The encoded link holds the ip in both its href and its text, yet each proxy must
            // appear once.
            yield return new object[] { "", "<tr><td><script>IPDecode(\"" + UrlEncoded("<a href=\"http://www.freeproxylists.net/192.0.2.1.html\">192.0.2.1</a>") + "\")</script></td><td align=\"center\">80</td></tr>"
                + "<tr><td><script>IPDecode(\"" + UrlEncoded("<a href=\"http://www.freeproxylists.net/192.0.2.2.html\">192.0.2.2</a>") + "\")</script></td><td align=\"center\">443</td></tr>" };
            yield return new object[] { "", "<td>192.0.2.1&#58;&#56;&#48;</td>\n<td>192.0.2.2&#58;&#52;&#52;&#51;</td>" };
            // Same references as above, but without semicolons and without a colon.
            yield return new object[] { "", "<td>192.0.2.1&#56&#48</td>\n<td>192.0.2.2&#52&#52&#51</td>" };
            yield return new object[] { "", "<a href=\"proxy&host=192.0.2.1&port=80\">1</a>\n<a href=\"proxy&host=192.0.2.2&port=443\">2</a>" };
            // The second entry gives the ip parts out of order; it must still yield 192.0.2.2.
            yield return new object[] { "", "<script>(1,'192','0','2','1',80);\n(3,'2','2','192','0',443);</script>" };
            // The address at the end has no port and must not become a proxy.
            yield return new object[] { "", "<tr><td>192.0.2.1</td><td><a href='/port/80-List'>80</a></td></tr>\n<tr><td>192.0.2.2</td><td><a href='/port/443-List'>443</a></td></tr>\n<p>Served by 198.51.100.1</p>" };
            yield return new object[] { "", "<td><a href=\"/ip\" rel=\"nofollow\">192.0.2.1</a></td><td class=\"port_td\">80</td>\n"
                + "<td><a href=\"/ip\" rel=\"nofollow\">192.0.2.2</a></td><td class=\"port_td\">443</td>" };
            yield return new object[] { "", "<td>&nbsp;192.0.2.1</td><td>&nbsp;<script type=\"text/javascript\">decode(\"57,49\");</script></td><td><script>show(\"up\");</script></td>\n"
                + "<td>&nbsp;192.0.2.2</td><td>&nbsp;<script type=\"text/javascript\">decode(\"53,53,52\");</script></td>" };
            // The query names the site because the address chooses the branch; the letters stand
            // for digits, so a+b writes 80 and c+c+d writes 443.
            yield return new object[] { "?http://nntime.com/", "<script>a=8;b=0;c=4;d=3;e=2;f=1;g=5;h=6;i=7;j=9;</script>\n"
                + "<tr><td>192.0.2.1<script>document.write(\":\"+a+b)</script></td></tr>\n<tr><td>192.0.2.2<script>document.write(\":\"+c+c+d)</script></td></tr>\n<tr><td>198.51.100.1</td><td>offline</td></tr>" };
            yield return new object[] { "?http://gatherproxy.com/", "gp.insertPrx({\"PROXY_IP\":\"192.0.2.1\",\"PROXY_PORT\":\"80\"});\n"
                + "gp.insertPrx({\"PROXY_IP\":\"192.0.2.2\",\"PROXY_PORT\":\"443\"});" };
            // Ip and port sit on separate lines and must be paired across them; the port differs
            // from the default.
            yield return new object[] { "", "<span>192.0.2.1</span>\n<span>8080</span>\n<span>192.0.2.2</span>\n<span>443</span>\n<p>Served by <b>198.51.100.1</b></p>",
                "192.0.2.1:8080 192.0.2.2:443" };
        }

        /// <summary>
        /// Each page format gives its two proxies, each ip with its own port, and the website counts as scraped.
        /// </summary>
        [Theory]
        [MemberData(nameof(Pages))]
        public void FindProxiesReadsEachPageFormat(string query, string page, string proxies = "192.0.2.1:80 192.0.2.2:443")
        {
            string url;
            string[] found = FindProxies(query, page, out url);

            Assert.Equal(proxies.Split(' '), found);
            Assert.Equal(new[] { url }, Scrape.SuccessWebsites);
        }

        /// <summary>
        /// A page with no proxies adds nothing and counts among the websites not scraped.
        /// </summary>
        [Fact]
        public void FindProxiesCountsPageWithoutProxiesAsNotScraped()
        {
            string url;
            string[] proxies = FindProxies("", "<html><body>No proxies today.</body></html>", out url);

            Assert.Empty(proxies);
            Assert.Empty(Scrape.SuccessWebsites);
            Assert.Equal(1, Scrape.NoSuccess);
            Assert.Equal(new[] { url }, Scrape.NoSuccessWebsites);
        }

        /// <summary>
        /// Serves the page on 127.0.0.1, scrapes it with FindProxies from a clean start and returns the ip:port lines found.
        /// </summary>
        static string[] FindProxies(string query, string page, out string url)
        {
            // Counters and lists are static, so each case clears them to see only its own page.
            Form1.SBuilder.Clear();
            Scrape.SuccessWebsites.Clear();
            Scrape.NoSuccessWebsites.Clear();
            Scrape.NoSuccess = 0;
            using (var server = new PageServer(new Dictionary<string, string> { { "/", page } }))
            {
                url = server.Url + query;
                // Scraping happens before the server is disposed, while the page can still be
                // fetched.
                new Scrape().FindProxies(url);
            }
            return Form1.SBuilder.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Encodes the text as base64, the way the pages write their ips.
        /// </summary>
        static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Url-encodes every character of the text, the way the pages write their proxies.
        /// </summary>
        static string UrlEncoded(string text)
        {
            // X2 writes two hex digits, so ':' becomes %3A.
            return string.Concat(text.Select(c => "%" + ((int)c).ToString("X2")));
        }
    }
}
