/*
 * Downloads a web page into the shared static Html string, rewrites URL-encoded, Base64 and
 * HTML-entity fragments in it, then tries a fixed sequence of regular expressions to recognise one
 * of many proxy-list page layouts. The first pattern that finds matches picks a formatter. That
 * formatter turns the matches, often together with further searches of Html, into ip:port lines
 * appended to the shared _sBuilder, and the URL is added to SuccessWebsites. If the download
 * fails, nothing matches, or an exception escapes, the URL goes to NoSuccessWebsites and NoSuccess
 * is incremented. Html and the result lists are static, so all instances share them, and each
 * formatter relies on Html still holding the page for the URL being processed.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Collections.Generic;

namespace IPProxyScraper
{
    /// <summary>
    /// Scrapes one URL per FindProxies call, and all instances feed the same static lists, counter
    /// and output builder.
    /// </summary>
    class Scrape
    {
        /// <summary>
        /// Receives unscraped websites.
        /// </summary>
        public static List<string> NoSuccessWebsites = new List<string>();
        /// <summary>
        /// Receives scraped websites.
        /// </summary>
        public static List<string> SuccessWebsites = new List<string>();
        /// <summary>
        /// Receives Html after downloading the website.
        /// </summary>
        static string Html { get; set; }
        /// <summary>
        /// Counts the URLs that FindProxies gave up on. It rises exactly when a URL is added to
        /// NoSuccessWebsites, so the two stay equal unless either is changed from outside.
        /// </summary>
        public static int NoSuccess { get; set; }

        /// <summary>
        /// Decodes the urlecoded website.
        /// </summary>
        private string UrlDecoder(string encodedData)
        {
            // Turns percent escapes back into characters, so "%31%32" becomes "12". FindProxies
            // uses it to expose text that pages hide behind long quoted runs of escapes.
            return HttpUtility.UrlDecode(encodedData);
        }

        /// <summary>
        /// Decodes the base64 encoded website
        /// </summary>
        private string Base64Decoder(string encodedData)
        {
            // Throws FormatException on text that is not valid Base64; inside FindProxies that
            // exception is caught and the URL is counted as no success.
            byte[] encodedDataAsBytes
                = System.Convert.FromBase64String(encodedData);
            // Encoding.Default turns the bytes into text, so the result for non-ASCII bytes
            // depends on the platform's default encoding.
            string returnValue =
               System.Text.Encoding.Default.GetString(encodedDataAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Decodes html <html/> character coding.
        /// </summary>
        private string HtmlDecoder(string encodedData)
        {
            // Resolves entities such as "&#49;" to "1", leaving other text unchanged.
            return WebUtility.HtmlDecode(encodedData);
        }

        /// <summary>
        /// Processes the website and find the proxy out there.
        /// </summary>
        public void FindProxies(string url)
        {
            // Any exception from decoding, regex timeouts or a formatter lands in the catch below,
            // which records the URL as a failure instead of letting it propagate.
            try
            {
                // GetHtml stores the page in the static Html; everything below reads and rewrites
                // that shared string.
                if (GetHtml(url))
                {
                    // Finds quoted strings made of ten or more %XX escapes, e.g. '%31%39%32...'.
                    // Only the text between the quotes is decoded, and every copy of it in Html is
                    // replaced, so later patterns see plain digits.
                    Regex regex = new Regex(@"('|"")(%\w{2}){10,}('|"")", RegexOptions.None, _timeOut);
                    MatchCollection ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        foreach (Match m in ms)
                        {
                            // Strips the surrounding quotes so that Replace targets the escaped
                            // payload itself and the quotes stay in the page.
                            string str = m.ToString().Replace("'", string.Empty).Replace("\"", string.Empty);
                            Html = Html.Replace(str, UrlDecoder(str));
                        }
                    }
                    // Finds Base64.decode("...") or Base64.decode('...') calls. The steps below
                    // replace only the argument with its decoded text, so the call wrapper stays
                    // and the later Base64.decode pattern picks up already-decoded addresses.
                    regex = new Regex("Base64.decode\\(('|\").*?('|\")", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        foreach (Match m in ms)
                        {
                            // Removes the function name, both quote kinds and the parentheses,
                            // leaving just the Base64 payload to decode.
                            string str = m.ToString().Replace("Base64.decode", string.Empty).Replace("\"", string.Empty).Replace("'", string.Empty).Replace("(",string.Empty).Replace(")", string.Empty);
                            Html = Html.Replace(str, Base64Decoder(str));
                        }
                    }
                    // Collapses runs of two-character numeric entities, e.g. "&#49;&#50;" into
                    // "12". This pattern is built without the one-second timeout the others use.
                    regex = new Regex("(&#\\w{2};?)+");
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        foreach (Match m in ms)
                        {
                            Html = Html.Replace(m.ToString(), HtmlDecoder(m.ToString()));
                        }
                    }

                    // Only for the one site whose URL is tested here, JSON-like PROXY_IP fields
                    // are tried first. If none are found, the generic patterns below still run for
                    // that URL.
                    if (url.Contains("http://gatherproxy.com/"))
                    {
                        regex = new Regex("PROXY_IP\":\"(\\d{1,3}\\.){3}\\d{1,3}", RegexOptions.None, _timeOut);
                        ms = regex.Matches(Html);
                        if (ms.Count != 0)
                        {
                            GatherProxyFilter(ms);
                            SuccessWebsites.Add(url);
                            return;
                        }
                    }
                    regex = new Regex("(\\d{1,3}\\.){3}\\d{1,3}(<(TD|td|li|LI|/TD|/td|/li|/LI)>)+?\\d{2,5}", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        DefaultInlineProxies(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    regex = new Regex(@"(\d{1,3}\.){3}\d{1,3}:\d{1,5}", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        DefaultClearTextProxies(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    regex = new Regex(@"\d{1,5}</td><td>(\d{1,3}\.){3}\d{1,3}", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        ReversedInlineProxies(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Only double-quoted Base64.decode calls reach this formatter; by now their
                    // arguments have been replaced with decoded addresses earlier in this method.
                    regex = new Regex("Base64.decode\\(\".*?\"", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        Base64Decoder(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Centered port cells signal the layout whose addresses sit inside
                    // IPDecode("...") calls, which UtfDecoder pairs with these ports.
                    regex = new Regex("<td align=\"center\">\\d{1,5}</td>", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        UtfDecoder(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    regex = new Regex(@"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}:\[\d{1,5}\]", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        AdvancedReversePortIp(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Matches an address, an optional tag, then a run of numeric entities and
                    // optional digits, i.e. entity-encoded ports that survived the earlier
                    // decoding pass.
                    regex = new Regex(@"(\d{1,3}\.){3}\d{1,3}(<.+?>)?(&#\w{1,2};?)+(\d{1,5})?", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        HtmlDecoder(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    regex = new Regex("proxy&host=(\\d{1,3}\\.){3}\\d{1,3}&port=\\d{1,5}", RegexOptions.IgnorePatternWhitespace);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        XroxyFilter(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Matches calls such as "(2,'1','2','3','4',8080);": a one-digit selector,
                    // four quoted octets and a port.
                    regex = new Regex(@"\(\d(\,\'\d{1,3}\'){4}\,\d{1,5}\);", RegexOptions.IgnorePatternWhitespace);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        AnonymouseinetFilter(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Matches link cells whose target ends in "List" or "list" followed by digits,
                    // which ProxyListyFilter reads as ports.
                    regex = new Regex("<td><a\\shref='.*(L|l)ist'>\\d+", RegexOptions.IgnorePatternWhitespace);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        ProxyListyFilter(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Matches addresses shown as the text of rel="nofollow" links.
                    regex = new Regex("rel=\"nofollow\">(\\d{1,3}\\.){3}\\d{1,3}</a>", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        ProxyListDotcoDotuk(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Matches an address cell followed by a script cell calling decode("...") with
                    // comma-separated numbers that encode the port.
                    regex = new Regex(@"&nbsp;(\d{1,3}\.){3}\d{1,3}</td><td>&nbsp;<script\stype=""text/javascript"">decode\("".*?""\);", RegexOptions.None, _timeOut);
                    ms = regex.Matches(Html);
                    if (ms.Count != 0)
                    {
                        AntiPalivoFilter(ms);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Looks for a run of 8 to 10 "letter=digit;" assignments. It applies only when
                    // the URL also contains the nntime.com text; NnTimeFilter searches for this
                    // run again on its own.
                    regex = new Regex("(\\w=\\d;){8,10}", RegexOptions.None, _timeOut);
                    Match m1 = regex.Match(Html);
                    if (m1.Length > 0 && url.Contains("nntime.com"))
                    {
                        NnTimeFilter();
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Last-resort layout: any line with tags around an address and any line with
                    // tags around a 2 to 5 digit number. Both must appear before the pairing in
                    // DefaultNewLineProxies runs.
                    regex = new Regex("<.+>(\\d{1,3}\\.){3}\\d{1,3}<.+>");
                    var ms1 = regex.Matches(Html);
                    regex = new Regex("<.+>\\d{2,5}<.+>");
                    var ms2 = regex.Matches(Html);
                    if (ms1.Count > 0 && ms2.Count > 0)
                    {
                        DefaultNewLineProxies(ms1);
                        SuccessWebsites.Add(url);
                        return;
                    }
                    // Reached when the download worked but none of the patterns above matched.
                    NoSuccess++;
                    NoSuccessWebsites.Add(url);
                }
                else
                {
                    // Download failed or returned a status other than OK.
                    NoSuccess++;
                    NoSuccessWebsites.Add(url);
                }
            }
            catch (Exception)
            {
                NoSuccess++;
                NoSuccessWebsites.Add(url);
            }
        }

        /// <summary>
        /// Creates a web request to reach the website.
        /// </summary>
        bool GetHtml(string url)
        {
            // flag becomes true only after a 200 response has been fully read into Html; any other
            // path returns false.
            bool flag = false;
            try
            {
                // WebRequest.Create picks the handler from the URL scheme. The cast below assumes
                // an HTTP response, and any failure is caught and reported as false.
                var httpRequest = WebRequest.Create(url);
                httpRequest.Credentials = CredentialCache.DefaultCredentials;

                // GetResponse throws WebException for HTTP error statuses, so the status check
                // below mainly handles other non-error codes such as 2xx values other than OK.
                using (var httpResponse = (HttpWebResponse)httpRequest.GetResponse())
                {
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        Stream dataStream = httpResponse.GetResponseStream();
                        StreamReader reader;
                        // When the server names a charset, that encoding is used. Otherwise
                        // StreamReader falls back to its default, UTF-8 with byte-order-mark
                        // detection.
                        if (httpResponse.CharacterSet == null)
                        {
                            reader = new StreamReader(dataStream);
                        }
                        else
                        {
                            reader = new StreamReader(dataStream, Encoding.GetEncoding(httpResponse.CharacterSet));
                        }
                        // Overwrites the shared Html that FindProxies and every formatter read.
                        Html = reader.ReadToEnd();
                        httpResponse.Close();
                        reader.Close();
                        flag = true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            if (flag)
                return true;

            return false;
        }

        /// <summary>
        /// <para>format Scraped data to compatible format.</para>
        /// <para>Unexpected format --> IP address:blabla-HTML-bla:Port number</para>
        /// </summary>
        void DefaultNewLineProxies(MatchCollection ms)
        {
            // Pairs addresses and ports by position, so the nth tag-wrapped address gets the nth
            // tag-wrapped number found in the page.
            List<string> ip = new List<string>();
            List<string> port = new List<string>();

            foreach (var m in ms)
            {
                // Skips address lines that mention host in lower, title or upper case, so they do
                // not take a port slot. Mixed casings such as "hOst" are not excluded.
                if (!m.ToString().Contains("host") && !m.ToString().Contains("Host") && !m.ToString().Contains("HOST"))
                {
                    Regex regex = new Regex("<\\D+>", RegexOptions.None);
                    MatchCollection tags = regex.Matches(m.ToString());
                    string s = m.ToString();
                    foreach (var y in tags)
                    {
                        s = s.Replace(y.ToString(), string.Empty);
                    }
                    ip.Add(s);
                }
            }
            // Repeats the port search from FindProxies, because only the address matches are
            // passed in.
            Regex regex1 = new Regex("<.+>\\d{2,5}<.+>", RegexOptions.None);
            MatchCollection ms1 = regex1.Matches(Html);

            foreach (var m in ms1)
            {
                Regex regex2 = new Regex("<\\D+>", RegexOptions.None, _timeOut);
                MatchCollection tags = regex2.Matches(m.ToString());
                string s = m.ToString();
                foreach (var y in tags)
                {
                    s = s.Replace(y.ToString(), string.Empty);
                }
                // The colon is added here, so an entry that trims down to nothing is just ":" with
                // length 1, and the check below drops it.
                port.Add(":" + s.Trim());
            }
            // Stops at the shorter list, so unmatched addresses or ports at the end are discarded.
            for (int j = 0; j < ip.Count && j < port.Count; j++)
                if (port[j].Length > 1)
                    _sBuilder.AppendFormat("{0}{1}\n", ip[j], port[j]);
            ip.Clear();
            port.Clear();
        }

        /// <summary>
        /// <para>format Scraped data to compatible format.</para>
        /// <para>Unexpected format --> IP address:blabla-HTML-bla:Port number</para>
        /// </summary>
        void DefaultInlineProxies(MatchCollection ms)
        {
            foreach (Match m in ms)
            {
                Regex regex = new Regex("(<.+?>)+", RegexOptions.None, _timeOut);
                Match m2 = regex.Match(m.ToString());
                // Replace swaps every copy of that tag run in the match, not only the first.
                string str = m.ToString().Replace(m2.ToString(), ":");
                _sBuilder.AppendLine(str);
            }
        }

        /// <summary>
        /// <para>does not need any formatting</para>
        /// <para>Expected Format--> Proxy address:Port number</para>
        /// </summary>
        void DefaultClearTextProxies(MatchCollection ms)
        {
            foreach (var m in ms)
            {
                _sBuilder.AppendLine(m.ToString());
            }
        }

        /// <summary>
        /// <para>does not need any formatting</para>
        /// <para>Expected Format--> Port number:Ip address</para>
        /// </summary>
        void ReversedInlineProxies(MatchCollection ms)
        {
            foreach (var m in ms)
            {
                string[] v = m.ToString().Replace("</td><td>", ":").Split(':');
                string port = v[0];
                string ip = v[1];
                _sBuilder.AppendLine(string.Format("{0}:{1}", ip, port));
            }
        }

        /// <summary>
        /// <para>format Scraped data to compatible format.</para>    
        /// <para>converts encoded ip to plane text.</para>       
        /// <para>Expected Format--> Regex->Base64.decode("9");</para>  
        /// <para>HTML tags are used in port number section.</para>         
        /// </summary>
        void Base64Decoder(MatchCollection ms)
        {
            // Ports come from plain "<td>digits</td>" cells anywhere in Html and addresses from
            // the passed decode matches, and they are paired by position.
            List<string> port = new List<string>();
            List<string> ip = new List<string>();

            Regex regex2 = new Regex(@"<td>\d{1,5}</td>", RegexOptions.None, _timeOut);
            MatchCollection portCells = regex2.Matches(Html);
            foreach (var m in portCells)
            {
                port.Add(m.ToString().Replace("<td>", string.Empty).Replace("</td>", string.Empty));
            }

            foreach (var m in ms)
            {
                // Strips the call prefix and quotes. Because FindProxies already replaced the
                // Base64 payload, what remains is the decoded address text.
                ip.Add(m.ToString().Replace("Base64.decode(\"", string.Empty).Replace("\"", string.Empty));
            }
            // The loop runs over the address count and reads port[j] at the same index. A shorter
            // port list raises an exception that FindProxies catches.
            for (int j = 0; j < ip.Count; j++)
                _sBuilder.AppendLine(string.Format("{0}:{1}", ip[j], port[j]));
            port.Clear();
            ip.Clear();
        }

        /// <summary>
        /// converts encoded ip to plane text.
        /// </summary>
        void UtfDecoder(MatchCollection ms)
        {
            // Ports from centered cells are paired by position with addresses pulled out of
            // IPDecode("...") arguments.
            List<string> port = new List<string>();

            foreach (var m in ms)
            {
                port.Add(m.ToString().Replace("<td align=\"center\">", string.Empty).Replace("</td>", string.Empty));
            }
            List<string> links = new List<string>();
            List<string> linksWithoutSite = new List<string>();
            List<string> ips = new List<string>();
            Regex regex = new Regex("IPDecode\\(\".*?\\\"\\)", RegexOptions.None, _timeOut);
            MatchCollection ipDecodeCalls = regex.Matches(Html);
            foreach (Match m in ipDecodeCalls)
            {
                // Keeps only the argument text of each IPDecode call. After the URL decoding in
                // FindProxies this is readable HTML such as a link containing the address.
                string result = m.ToString().Replace("IPDecode(\"", string.Empty).Replace("\")", string.Empty);
                links.Add(result);
            }

            foreach (var s in links)
            {
                // Drops the fixed link prefix, then the first dotted quad in what remains is taken
                // as the address.
                linksWithoutSite.Add(s.Replace("<a href=\"http://www.freeproxylists.net/", string.Empty));
            }
            Regex regex2 = new Regex("\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}", RegexOptions.None, _timeOut);
            foreach (string s in linksWithoutSite)
            {
                Match m = regex2.Match(s);
                // When no address is found, Match returns an empty match, so an empty string keeps
                // that slot aligned with its port.
                ips.Add(m.ToString());
            }
            // The loop runs over the port count and reads ips[j] at the same index, so each
            // centered port needs an IPDecode call at the same position.
            for (int j = 0; j < port.Count; j++)
                _sBuilder.AppendLine(string.Format("{0}:{1}", ips[j], port[j]));
            ips.Clear();
            linksWithoutSite.Clear();
            links.Clear();
            port.Clear();
        }

        /// <summary>
        /// <para>does not need any formatting</para>
        /// <para>Expected Format--> [port number]:IP address</para>  
        /// </summary>
        void AdvancedReversePortIp(MatchCollection ms)
        {
            foreach (Match m in ms)
            {
                _sBuilder.AppendLine(m.ToString().Replace("[", string.Empty).Replace("]", string.Empty));
            }
        }

        /// <summary>
        /// converts encoded ip to plane text.
        /// </summary>
        void HtmlDecoder(MatchCollection ms)
        {
            foreach (var m in ms)
            {
                string matchStr = m.ToString().Replace("#", string.Empty).Replace(":", string.Empty).Replace("&#58;", string.Empty);
                // Takes the text from the first '&' and splits it into "", "56", "48". The index
                // comes from the unmodified match, so it lines up only when no '#' or ':' comes
                // before that '&'.
                string[] str = matchStr.Substring(m.ToString().IndexOf('&')).Split('&');
                string p = ":";
                foreach (string e in str)
                {
                    if (!string.IsNullOrEmpty(e))
                    {
                        // Each number is a character code: 56 is '8' and 48 is '0', so p becomes
                        // ":80".
                        int z = Convert.ToInt32(e);
                        p += Convert.ToChar(z);
                    }
                }
                string s = m.ToString().Substring(0, m.ToString().IndexOf('&'));
                Regex regex = new Regex("(<.+?>)+", RegexOptions.None, _timeOut);
                MatchCollection ms2 = regex.Matches(m.ToString());
                foreach (var m1 in ms2)
                {
                    s = s.Replace(m1.ToString(), string.Empty);
                }
                _sBuilder.AppendFormat("{0}{1}\n", s, p);
            }
        }

        /// <summary>
        /// Clears scraped data from unnecessary HTML tags.
        /// </summary>
        void XroxyFilter(MatchCollection ms)
        {
            foreach (Match m in ms)
            {
                _sBuilder.AppendLine(m.ToString().Replace("proxy&host=", string.Empty).Replace("&port=", ":"));
            }
        }

        /// <summary>
        /// Clears scraped data from unnecessary characters.
        /// </summary>
        void AnonymouseinetFilter(MatchCollection ms)
        {
            foreach (Match m in ms)
            {
                // For "(2,'1','2','3','4',8080);" the split gives "(2", "'1'", "'2'", "'3'",
                // "'4'", "8080);", and the character after "(" is the selector.
                string[] str = m.ToString().Split(',');
                string p = m.ToString()[1].ToString();
                string part2 = str[1].Replace("'", string.Empty);
                string part3 = str[2].Replace("'", string.Empty);
                string part4 = str[3].Replace("'", string.Empty);
                string part5 = str[4].Replace("'", string.Empty);
                string part6 = str[5].Replace(");", string.Empty);
                string s;
                switch (Convert.ToInt32(p))
                {
                    case 1:
                        s = part2 + "." + part3 + "." + part4 + "." + part5 + ":" + part6;
                        _sBuilder.AppendLine(s);
                        break;
                    case 2:
                        s = part5 + "." + part2 + "." + part3 + "." + part4 + ":" + part6;
                        _sBuilder.AppendLine(s);
                        break;
                    case 3:
                        s = part4 + "." + part5 + "." + part2 + "." + part3 + ":" + part6;
                        _sBuilder.AppendLine(s);
                        break;
                    case 4:
                        s = part3 + "." + part4 + "." + part5 + "." + part2 + ":" + part6;
                        _sBuilder.AppendLine(s);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears scraped data from unnecessary HTML tags.
        /// </summary>
        void ProxyListyFilter(MatchCollection ms)
        {
            // Takes every dotted quad in the page as a candidate address, except the one that
            // follows the "verdana size=2>" marker, and pairs them by position with ports from the
            // link cells.
            Regex regex = new Regex(@"(\d{1,3}\.){3}\d{1,3}", RegexOptions.None, _timeOut);
            MatchCollection addresses = regex.Matches(Html);
            List<string> ip = new List<string>();
            List<string> port = new List<string>();
            Regex regex1 = new Regex(@"verdana\ssize=2>(\d{1,3}\.){3}\d{1,3}(:\d{1,5})?", RegexOptions.IgnorePatternWhitespace);
            Match m1 = regex1.Match(Html);
            // When the marker text carries ":port", s includes it and no bare address equals it,
            // so nothing is excluded.
            string s = m1.ToString().Replace("verdana size=2>", string.Empty);
            foreach (Match m in addresses)
            {
                if (m.ToString() != s)
                {
                    ip.Add(m.ToString());
                }
            }
            foreach (Match m in ms)
            {
                // Keeps the text from the last '>' and turns that '>' into ':', so "<td><a
                // href='xList'>8080" becomes ":8080".
                port.Add(m.ToString().Remove(0, m.ToString().LastIndexOf('>')).Replace(">", ":"));
            }
            // Stops at the shorter list, so surplus addresses or ports are ignored.
            for (int j = 0; j < ip.Count && j < port.Count; j++)
            {
                _sBuilder.AppendLine(ip[j] + port[j]);
            }

            port.Clear();
            ip.Clear();
        }

        /// <summary>
        /// Clears scraped data from unnecessary HTML tags.
        /// </summary>
        void ProxyListDotcoDotuk(MatchCollection ms)
        {
            var ips = new List<string>();
            foreach (Match m in ms)
            {
                // Strips the link attribute and closing tag, leaving the bare address from each
                // nofollow link.
                ips.Add(m.ToString().Replace("rel=\"nofollow\">", string.Empty).Replace("</a>", string.Empty));
            }

            // Ports are read from cells with class port_td and paired by position with the link
            // addresses.
            Regex regex1 = new Regex("class=\"port_td\">\\d{1,5}</td>", RegexOptions.None, _timeOut);
            var ms1 = regex1.Matches(Html);
            List<string> ports = new List<string>();
            foreach (Match m in ms1)
            {
                ports.Add(m.ToString().Replace("class=\"port_td\">", string.Empty).Replace("</td>", string.Empty));
            }
            // The loop runs over the address count and reads ports[j]. A port list shorter than
            // the address list raises an exception that FindProxies catches.
            for (int j = 0; j < ips.Count; j++)
                _sBuilder.AppendFormat("{0}:{1}\n", ips[j], ports[j]);
            ports.Clear();
            ips.Clear();
        }

        /// <summary>
        /// Clears scraped data from unnecessary HTML tags.
        /// </summary>
        void GatherProxyFilter(MatchCollection ms)
        {
            List<string> ips = new List<string>();
            foreach (Match m in ms)
            {
                // Removes the field name, so each entry is the bare address from a PROXY_IP value.
                ips.Add(m.ToString().Replace("PROXY_IP\":\"", string.Empty));
            }
            Regex regex1 = new Regex("PROXY_PORT\":\"\\d{1,5}", RegexOptions.None, _timeOut);
            MatchCollection ms1 = regex1.Matches(Html);
            List<string> strLst = new List<string>();
            foreach (Match m in ms1)
            {
                // Each PROXY_PORT value gets a leading ':', ready to be appended straight after
                // its address.
                strLst.Add(m.ToString().Replace("PROXY_PORT\":\"", string.Empty).Insert(0, ":"));
            }
            // The loop runs over the port count and reads ips[j], so each port entry needs an
            // address entry at the same position.
            for (int j = 0; j < strLst.Count; j++)
                _sBuilder.AppendFormat("{0}{1}\n", ips[j], strLst[j]);
            ips.Clear();
            strLst.Clear();
        }

        /// <summary>
        /// <para>format Scraped data to compatible format.</para>       
        /// <para>converts encoded ip to plane text.</para>       
        /// <para>Expected Format-->  encoded ip --> port number:blabla-HTML-bla:ip address</para>    
        /// </summary>
        void AntiPalivoFilter(MatchCollection ms)
        {
            List<string> strLst = new List<string>();
            foreach (var m in ms)
            {
                string Str = m.ToString().Replace("&nbsp;", string.Empty).Replace("</td><td>", string.Empty).Replace("<script type=\"text/javascript\">decode(\"", ":").Replace("\")", string.Empty).Replace(";", string.Empty);
                string ip = Str.Split(':')[0];
                string[] SubStr = Str.Split(':')[1].Split(',');
                string port = null;
                for (int i = 0; i < SubStr.Count(); i++)
                {
                    // Each number is one more than the character code it stands for: 57-1=56 gives
                    // '8' and 49-1=48 gives '0', so the example port is "8080".
                    port += Convert.ToChar(Convert.ToInt32(SubStr[i]) - 1);
                }
                strLst.Add(ip + ":" + port);
            }
            foreach (string val in strLst)

            {
                _sBuilder.AppendFormat("{0}\n", val);
            }
            strLst.Clear();
        }

        /// <summary>
        /// <para>format Scraped data to compatible format.</para>       
        /// <para>converts encoded ip to plane text.</para>       
        /// <para>Expected Format-->encoded ip --> ip:port</para>      
        /// </summary>
        void NnTimeFilter()
        {
            List<string> strLst = new List<string>();
            List<string> strLst1 = new List<string>();
            // Reads a run of "letter=digit;" assignments, e.g. "a=8;b=0;...". These map letters
            // used in the page's write(...) calls to port digits.
            Regex regex = new Regex("(\\w=\\d;){8,10}", RegexOptions.None, _timeOut);
            Match m1 = regex.Match(Html);
            string str = m1.ToString();
            // The run ends with ';', so the split gives one more entry than there are pairs. The
            // last entry is empty, and entry [9] is empty exactly when the run has nine pairs.
            string[] str1 = str.Split(';');
            if (str1[9] != string.Empty && str1[9] != null)
            {
                // In each "x=d" entry, [0] is the letter and [2] the digit it stands for.
                char a = str1[0][0];
                char a1 = str1[0][2];
                char d = str1[1][0];
                char d1 = str1[1][2];
                char t = str1[2][0];
                char t1 = str1[2][2];
                char q = str1[3][0];
                char q1 = str1[3][2];
                char f = str1[4][0];
                char f1 = str1[4][2];
                char b = str1[5][0];
                char b1 = str1[5][2];
                char j = str1[6][0];
                char j1 = str1[6][2];
                char c = str1[7][0];
                char c1 = str1[7][2];
                char k = str1[8][0];
                char k1 = str1[8][2];
                char h = str1[9][0];
                char h1 = str1[9][2];
                Regex regex1 = new Regex("write\\(((\":\")?\\+\\w){1,5}\\)", RegexOptions.None, _timeOut);
                MatchCollection ms = regex1.Matches(Html);
                foreach (Match m in ms)
                {
                    // Turns write(":"+a+b+c+b) into "abcb", which the chained Replace calls below
                    // map to digits, e.g. "8000".
                    string c2 = m.ToString().Replace("write(\":\"", string.Empty).Replace(")", string.Empty).Replace("+", string.Empty);
                    // Letters are replaced one after another, so a digit written by an earlier
                    // Replace is changed again if it equals a later pair's letter.
                    string r1 = c2.Replace(h, h1).Replace(k, k1).Replace(c, c1).Replace(j, j1).Replace(b, b1).Replace(f, f1).Replace(q, q1).Replace(t, t1).Replace(d, d1).Replace(a, a1);
                    strLst.Add(r1);
                }
            }
            else if (str1[8] != null && str1[9] == "")
            {
                // Same mapping for a nine-pair run, without the tenth pair.
                char a = str1[0][0];
                char a1 = str1[0][2];
                char d = str1[1][0];
                char d1 = str1[1][2];
                char t = str1[2][0];
                char t1 = str1[2][2];
                char q = str1[3][0];
                char q1 = str1[3][2];
                char f = str1[4][0];
                char f1 = str1[4][2];
                char b = str1[5][0];
                char b1 = str1[5][2];
                char j = str1[6][0];
                char j1 = str1[6][2];
                char c = str1[7][0];
                char c1 = str1[7][2];
                char k = str1[8][0];
                char k1 = str1[8][2];
                Regex regex1 = new Regex("write\\(((\":\")?\\+\\w){1,5}\\)", RegexOptions.None, _timeOut);
                MatchCollection ms = regex1.Matches(Html);
                foreach (Match m in ms)
                {
                    string c2 = m.ToString().Replace("write(\":\"", string.Empty).Replace(")", string.Empty).Replace("+", string.Empty);
                    string r1 = c2.Replace(k, k1).Replace(c, c1).Replace(j, j1).Replace(b, b1).Replace(f, f1).Replace(q, q1).Replace(t, t1).Replace(d, d1).Replace(a, a1);
                    strLst.Add(r1);
                }
            }
            if (strLst.Count >= 1)
            {
                Regex regex2 = new Regex("<td>(\\d{1,3}\\.){3}\\d{1,3}<", RegexOptions.None, _timeOut);
                MatchCollection ms = regex2.Matches(Html);
                foreach (Match m in ms)
                {
                    strLst1.Add(m.ToString().Replace("<td>", string.Empty).Replace("<", string.Empty));
                }
                for (int j = 0; j < strLst1.Count && j < strLst.Count; j++)
                    _sBuilder.AppendFormat("{0}:{1}\n", strLst1[j], strLst[j]);
                strLst1.Clear();
                strLst.Clear();
            }
        }


        /// <summary>
        /// Caps the time of each match on the regexes built with it at one second.
        /// RegexMatchTimeoutException is caught in FindProxies and the URL is recorded as a
        /// failure.
        /// </summary>
        readonly TimeSpan _timeOut = TimeSpan.FromSeconds(1);
        /// <summary>
        /// Static readonly, so it holds whatever Form1.SBuilder referred to when Scrape's static
        /// fields were initialised, and every formatter appends to that one builder.
        /// </summary>
        static readonly StringBuilder _sBuilder = Form1.SBuilder;
    }
}
