/*
 * Drives the plug-in through AppPlugin, as the host does, against the site stand-in of
 * stubs/Autoscout24 started in this process on a free port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    /// <summary>
    /// The tests share one local site and set a process-wide environment variable and a static
    /// flag, which is why the assembly turns off parallel test runs.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// The static initializer starts the site once, before the first test touches SiteUrl.
        /// </summary>
        private static readonly string SiteUrl = StartSite();

        private static string FreePort()
        {
            // Port 0 lets the system pick an unused port; the probe is stopped so the port can be
            // reused, and the unreachable-site test relies on nothing listening there.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
            probe.Stop();
            return port;
        }

        private static string StartSite()
        {
            string port = FreePort();
            Autoscout24.Program.Listen(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.json"));
            return "http://127.0.0.1:" + port;
        }

        private static AppPlugin NewPlugin(string keyword, int limit, string siteUrl = null)
        {
            // A test thread runs no message loop, so an await there must not resume on a WinForms context.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Start reads this variable on each run, so every plug-in must set it before it
            // starts.
            Environment.SetEnvironmentVariable("AUTOSCOUT24_URL", siteUrl ?? SiteUrl);
            AppPlugin plugin = new AppPlugin(new Account { Code = "acc", Id = 7 }, null);
            AppSession session = plugin.FrmPlugin.Session;
            session.SearchKeyword = keyword;
            session.TargetLimit = limit;
            AppSettings cfg = session.Cfg;
            // Zero intervals keep Wait from sleeping, so a run takes only as long as its requests.
            cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = 0;
            cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
            return plugin;
        }

        /// <summary>
        /// A null phone or city becomes an empty field, as in "name||city|url".
        /// </summary>
        private static string[] Leads(AppSession session) =>
            session.Results.Select(lead => lead.Name + "|" + lead.Phone + "|" + lead.City + "|" + lead.Url).ToArray();

        /// <summary>
        /// The three golf listings belong to two sellers, and one seller appears twice. That gives
        /// two inserts and one update, and with two listings per page the run ends on the empty
        /// page 3.
        /// </summary>
        [Fact]
        public async Task RunCollectsTheSellersOfTheSearchAndUpdatesARepeatSeller()
        {
            AppPlugin plugin = NewPlugin("golf", 10);
            AppSession session = plugin.FrmPlugin.Session;

            await plugin.Start();

            Assert.Equal(new[]
            {
                "Autohaus Berger|+43 1 2345678|Wien|https://www.autoscout24.at/angebote/vw-golf-variant-103",
                "Maria Huber||Graz|https://www.autoscout24.at/angebote/vw-golf-8-gti-102",
            }, Leads(session));
            Assert.Equal(new[] { 2, 1, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
            Assert.Equal(3, session.Page);
            Assert.False(session.IsProcessing);
        }

        /// <summary>
        /// One listing falls to the url filter and one seller has no phone, so the run ignores two
        /// and inserts one.
        /// </summary>
        [Fact]
        public async Task SellersWithoutPhoneAndFilteredUrlsAreIgnored()
        {
            AppPlugin plugin = NewPlugin("golf", 10);
            AppSession session = plugin.FrmPlugin.Session;
            session.Cfg.IsSaveOnlyHasPhone = true;
            session.Cfg.FilterUrls = ",golf-variant,";

            await plugin.Start();

            Assert.Equal(new[] { "Autohaus Berger|+43 1 2345678|Wien|https://www.autoscout24.at/angebote/vw-golf-7-tdi-101" }, Leads(session));
            Assert.Equal(new[] { 1, 0, 2 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
        }

        [Fact]
        public async Task TargetLimitEndsTheRun()
        {
            // An empty keyword matches every title, and a limit of 1 ends the run before the
            // second listing, still on page 1.
            AppPlugin plugin = NewPlugin("", 1);
            AppSession session = plugin.FrmPlugin.Session;

            await plugin.Start();

            Assert.Equal(new[] { "Autohaus Berger" }, session.Results.Select(lead => lead.Name));
            Assert.Equal(1, session.Page);
        }

        [Fact]
        public async Task UnreachableSiteEndsTheRunWithALogLine()
        {
            // A freshly probed port has no listener, so the first list request throws and the
            // catch in Start writes the only log line.
            AppPlugin plugin = NewPlugin("golf", 10, "http://127.0.0.1:" + FreePort());
            AppSession session = plugin.FrmPlugin.Session;

            await plugin.Start();

            Assert.Single(session.Logs);
            Assert.Empty(session.Results);
            Assert.False(session.IsProcessing);
        }

        [Fact]
        public async Task StopEndsARunInProgress()
        {
            AppPlugin plugin = NewPlugin("", 10);
            AppSession session = plugin.FrmPlugin.Session;
            // A one-second detail wait leaves time to call Stop after the first insert and before
            // the next seller is checked.
            session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 1;

            Task run = plugin.Start();
            // The loop also ends if the run finishes first, so the test cannot hang.
            while (session.JmlInsert == 0 && !run.IsCompleted)
                Thread.Sleep(10);
            plugin.Stop();
            await run;

            Assert.Equal(1, session.JmlInsert);
            Assert.False(session.IsProcessing);
        }

        [Fact]
        public void ResetCountZeroesTheTallies()
        {
            AppPlugin plugin = NewPlugin("", 10);
            AppSession session = plugin.FrmPlugin.Session;
            session.JmlInsert = session.JmlUpdate = session.JmlIgnored = 3;

            plugin.ResetCount();

            Assert.Equal(new[] { 0, 0, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
        }

        [Fact]
        public void NameJoinsCodeAndIdAroundOneSeparator()
        {
            // The test checks the code, the id and a single character between them, without fixing
            // which character that is.
            string name = NewPlugin("", 10).Name();

            Assert.StartsWith("acc", name);
            Assert.EndsWith("7", name);
            Assert.Equal("acc".Length + 1 + "7".Length, name.Length);
        }

        [Fact]
        public async Task PluginFormInputsFeedTheRun()
        {
            AppPlugin plugin = NewPlugin("", 10);
            FrmTemplate template = plugin.PluginForm();
            // Setting Text and Value raises the change events, which write the inputs into the
            // session before the run starts.
            template.Controls.Find("txtKeyword", true).Single().Text = "audi";
            template.Controls.Find("txtCategory", true).Single().Text = "cars";
            ((NumericUpDown)template.Controls.Find("numTargetLimit", true).Single()).Value = 1;

            await plugin.Start();

            AppSession session = plugin.FrmPlugin.Session;
            Assert.Equal(new object[] { "audi", "cars", 1 }, new object[] { session.SearchKeyword, session.Category, session.TargetLimit });
            Assert.Equal(new[] { "Moto Linz GmbH" }, session.Results.Select(lead => lead.Name));
        }
    }
}
