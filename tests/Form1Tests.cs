/*
 * Runs Form1 end to end: serves two proxy pages from a local PageServer, types their URLs and one
 * unreachable address into the websites box, clicks Scrape, then checks the proxies box and the
 * result label. Controls are looked up by their designer Name strings, so renaming a control
 * breaks this test.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace IPProxyScraper.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// A click on Scrape shows the proxies of both kinds of page and names the website that could not be reached.
        /// </summary>
        [Fact]
        public void ScrapeShowsProxiesAndWebsitesNotScraped()
        {
            // The first page lists ip:port lines, the second puts ip and port in separate table
            // cells.
            var pages = new Dictionary<string, string>
            {
                { "/plain", "<pre>\n192.0.2.10:8080\n198.51.100.7:80\n</pre>" },
                { "/table", "<table><tr><td>203.0.113.5</td><td>3128</td></tr>\n<tr><td>203.0.113.6</td><td>8000</td></tr></table>" }
            };
            using (var server = new PageServer(pages))
            using (var form = new Form1())
            {
                form.Show();
                // Loopback port 1 is expected to fail, so it must be named in the result label.
                string unreachable = "http://127.0.0.1:1/";
                form.Controls["websitesTextBox"].Text = server.Url + "plain\n" + server.Url + "table\n" + unreachable;

                ((Button)form.Controls["scrapeButton"]).PerformClick();

                // Proxies come in page order, then URL order, because the click scrapes the lines
                // in turn.
                Assert.Equal(new[] { "192.0.2.10:8080", "198.51.100.7:80", "203.0.113.5:3128", "203.0.113.6:8000" },
                    ((TextBox)form.Controls["proxiesTextBox"]).Lines);
                string result = form.Controls["resultLabel"].Text;
                Assert.Contains(unreachable, result);
                // Both served URLs start with server.Url, so neither may be listed as not scraped.
                Assert.DoesNotContain(server.Url, result);
            }
        }
    }
}
