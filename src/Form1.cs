using System;
using System.Text;
using System.Windows.Forms;

namespace IPProxyScraper
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Receives every scraped proxy, one ip:port a line.
        /// </summary>
        public static StringBuilder SBuilder = new StringBuilder();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scrapes each listed website and shows the proxies found and the websites not scraped.
        /// </summary>
        private void scrapeButton_Click(object sender, EventArgs e)
        {
            // Scrape keeps its counts and lists in static members, so each click clears them first
            // or they would add to the last run.
            SBuilder.Clear();
            Scrape.SuccessWebsites.Clear();
            Scrape.NoSuccessWebsites.Clear();
            Scrape.NoSuccess = 0;
            tickPictureBox.Visible = false;
            Scrape scrape = new Scrape();
            foreach (string url in websitesTextBox.Lines)
            {
                // Blank lines, such as one after a final newline, are not scraped.
                if (url.Length > 0)
                {
                    scrape.FindProxies(url);
                }
            }
            proxiesTextBox.Lines = SBuilder.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            resultLabel.Text = string.Format("Scraped websites: {0}\nNot scraped: {1}\n{2}", Scrape.SuccessWebsites.Count, Scrape.NoSuccess, string.Join("\n", Scrape.NoSuccessWebsites));
            tickPictureBox.Visible = true;
        }
    }
}
