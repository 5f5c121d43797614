/*
 * The working form of the plug-in. Start runs one collection: it walks the site's search pages,
 * fetches each listing's seller profile and keeps the sellers as leads in Session, with a log line
 * for each step. The form shows the leads and the log as the run goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    /// <summary>
    /// Start does the whole run on its calling thread, including every Wait, so a caller that runs
    /// it on the UI thread freezes the window until the run ends. RefreshView posts each view
    /// update through BeginInvoke, so the grid and the log list change on the UI thread whichever
    /// thread runs Start.
    /// </summary>
    public class FrmAutoscout24At : Form
    {
        public readonly Account Account;
        public readonly dynamic FrmMenu;
        public readonly AppSession Session;
        private readonly DataGridView _gridResults = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly ListBox _listLogs = new ListBox { Dock = DockStyle.Bottom, Height = 150 };
        private readonly Random _random = new Random();
        private bool _isClosed;

        public FrmAutoscout24At(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmMenu = frmMenu;
            // Each instance builds its own Session, with fresh settings, from the account code and
            // a site name, and the run reads all its inputs and tallies from it.
            Session = new AppSession(account.Code, "Autoscout24.at", new AppSettings());
            Text = Session.Name;
            // The Fill grid is added before the bottom-docked list because docking lays out
            // later-added controls first. That way the list gets its 150 pixels and the grid takes
            // the rest.
            Controls.Add(_gridResults);
            Controls.Add(_listLogs);
        }

        /// <summary>
        /// Close sends a shown form through OnFormClosed, and only disposes one that was never
        /// shown, so a run checks both before each request.
        /// </summary>
        private bool IsStopped => _isClosed || IsDisposed;

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // This flag ends Collect at its next IsStopped check, which comes before the next page
            // or the next seller, not in the middle of a request or a Wait.
            _isClosed = true;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Only WebException is turned into a log line; any other exception leaves Start after the
        /// finally block has cleared IsProcessing.
        /// </summary>
        public void Start()
        {
            Session.IsProcessing = true;
            Session.Page = 1;
            try
            {
                // The AUTOSCOUT24_URL environment variable, when set, replaces the base url; the
                // tests use it to aim a run at their local site.
                Collect(Environment.GetEnvironmentVariable("AUTOSCOUT24_URL") ?? "https://www.autoscout24.at");
            }
            catch (WebException ex)
            {
                AddLog("Run ended, the site could not be reached or answered with an error: " + ex.Message);
            }
            finally
            {
                Session.IsProcessing = false;
                RefreshView();
            }
        }

        /// <summary>
        /// Only the three tallies are zeroed. Results, ListIds and Logs stay, so a later run still
        /// counts a known seller as an update, while JmlInsert starts again from zero against
        /// TargetLimit.
        /// </summary>
        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
        }

        /// <summary>
        /// The loop ends on stop, on an empty page, or when JmlInsert reaches TargetLimit. For
        /// example, with three matching listings and two per page, pages 1 and 2 are read, page 3
        /// comes back empty, and Page stays at 3.
        /// </summary>
        private void Collect(string baseUrl)
        {
            using (WebClient web = new WebClient { Encoding = Encoding.UTF8 })
            {
                while (!IsStopped)
                {
                    string listUrl = baseUrl + "/lst?search=" + Uri.EscapeDataString(Session.SearchKeyword)
                        + "&category=" + Uri.EscapeDataString(Session.Category) + "&page=" + Session.Page;
                    // DownloadString throws WebException on a status that is not a success, such
                    // as 404, and Start turns that into the run's last log line.
                    Session.Targets = JObject.Parse(web.DownloadString(listUrl))["data"].ToObject<List<LeadTarget>>();
                    AddLog("Page " + Session.Page + ": " + Session.Targets.Count + " listings");
                    if (Session.Targets.Count == 0)
                        return;
                    Wait(Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
                    foreach (LeadTarget target in Session.Targets)
                    {
                        // The limit is checked before each seller. With TargetLimit 1, the first
                        // insert stops the run at the second listing, and with 0 no seller is
                        // fetched at all.
                        if (IsStopped || Session.JmlInsert >= Session.TargetLimit)
                            return;
                        CollectSeller(web, baseUrl, target);
                    }
                    // This second check keeps a run that reached its limit on the page's last
                    // seller from requesting the next page.
                    if (Session.JmlInsert >= Session.TargetLimit)
                        return;
                    Session.Page++;
                    Wait(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                }
            }
        }

        private void CollectSeller(WebClient web, string baseUrl, LeadTarget target)
        {
            // Empty entries are skipped, so ",golf-variant," acts as the single filter
            // "golf-variant". The match is a case-sensitive substring test on the listing url.
            if (Session.Cfg.FilterUrls.Split(',').Any(filter => filter != "" && target.url.Contains(filter)))
            {
                Session.JmlIgnored++;
                AddLog("Ignored by FilterUrls: " + target.url);
                return;
            }
            OlxUserData seller = JsonConvert.DeserializeObject<OlxUser>(web.DownloadString(baseUrl + "/api/v1/users/" + target.user_id)).data;
            string id = seller.id.ToString();
            // A seller dropped for lacking a phone still costs one profile request and the detail
            // wait below.
            if (string.IsNullOrEmpty(seller.phone) && Session.Cfg.IsSaveOnlyHasPhone)
            {
                Session.JmlIgnored++;
                AddLog("Ignored without a phone: " + seller.name);
            }
            else
            {
                // ListIds answers whether the id is known and Results holds the lead. Both are
                // added to together below, which keeps Find from returning null here.
                bool isNew = !Session.ListIds.Contains(id);
                Lead lead = isNew ? new Lead { Id = id } : Session.Results.Find(item => item.Id == id);
                // An update overwrites every field, so Url ends up as the listing the seller was
                // last found through. City is null when the profile has no showroom address.
                lead.Name = seller.name;
                lead.Phone = seller.phone;
                lead.City = seller.showroom_address?.city;
                lead.Url = target.url;
                if (isNew)
                {
                    Session.Results.Add(lead);
                    Session.ListIds.Add(id);
                    Session.JmlInsert++;
                }
                else
                {
                    Session.JmlUpdate++;
                }
                AddLog((isNew ? "New lead: " : "Updated lead: ") + seller.name);
            }
            Wait(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
        }

        private void Wait(int minSeconds, int maxSeconds)
        {
            // Random.Next excludes its upper bound, so the +1 makes maxSeconds reachable. For
            // example, 2 and 4 sleep 2, 3 or 4 seconds, and 0 and 0 sleep not at all.
            Thread.Sleep(_random.Next(minSeconds, maxSeconds + 1) * 1000);
        }

        private void AddLog(string message)
        {
            Session.Logs.Add(new Log { Time = DateTime.Now, Message = message });
            RefreshView();
        }

        private void RefreshView()
        {
            // A form whose handle was never created, such as one that is never shown, takes no
            // BeginInvoke, so its updates are skipped.
            if (!IsHandleCreated || IsDisposed)
                return;
            // The arrays are copied on the running thread, so the UI thread binds snapshots that
            // the run cannot change under it. A new array on each call also makes the controls
            // rebind.
            Lead[] leads = Session.Results.ToArray();
            string[] lines = Session.Logs.Select(log => log.Time.ToString("HH:mm:ss") + "  " + log.Message).ToArray();
            BeginInvoke((Action)(() =>
            {
                _gridResults.DataSource = leads;
                _listLogs.DataSource = lines;
            }));
        }
    }
}
