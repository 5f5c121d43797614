/*
 * The form the host shows for the plug-in: the run's inputs, which it writes into the working
 * form's Session as they change, the settings, the run's tallies, and the working form itself.
 */
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// The inputs write straight into the working form's Session. Collect reads SearchKeyword,
    /// Category and TargetLimit again on each page, so an edit during a run takes effect from the
    /// next page on.
    /// </summary>
    public class FrmTemplate : Form
    {
        public readonly Account Account;
        public readonly dynamic FrmMenu;
        public readonly FrmAutoscout24At FrmPlugin;
        private readonly TextBox _txtKeyword = new TextBox { Name = "txtKeyword" };
        private readonly TextBox _txtCategory = new TextBox { Name = "txtCategory" };
        private readonly NumericUpDown _numTargetLimit = new NumericUpDown { Name = "numTargetLimit", Maximum = 100000 };
        private readonly Label _lblCount = new Label { AutoSize = true };
        private readonly Timer _timerCount = new Timer { Interval = 500 };

        public FrmTemplate(Account account, dynamic frmMenu, FrmAutoscout24At frmPlugin)
        {
            Account = account;
            FrmMenu = frmMenu;
            FrmPlugin = frmPlugin;
            AppSession session = frmPlugin.Session;
            // The controls take their start values before the handlers are attached, so this does
            // not write back into the session. A TargetLimit outside 0 to 100000 makes the Value
            // assignment throw.
            _txtKeyword.Text = session.SearchKeyword;
            _txtCategory.Text = session.Category;
            _numTargetLimit.Value = session.TargetLimit;
            _txtKeyword.TextChanged += (sender, e) => session.SearchKeyword = _txtKeyword.Text;
            _txtCategory.TextChanged += (sender, e) => session.Category = _txtCategory.Text;
            _numTargetLimit.ValueChanged += (sender, e) => session.TargetLimit = (int)_numTargetLimit.Value;
            // The timer polls every 500 ms on the UI thread, since the run changes the tallies
            // from its own thread and nothing notifies the form.
            _timerCount.Tick += (sender, e) => _lblCount.Text =
                "Insert " + session.JmlInsert + "   Update " + session.JmlUpdate + "   Ignored " + session.JmlIgnored;
            _timerCount.Start();

            FlowLayoutPanel inputs = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            inputs.Controls.AddRange(new Control[]
            {
                new Label { Text = "Keyword", AutoSize = true }, _txtKeyword,
                new Label { Text = "Category", AutoSize = true }, _txtCategory,
                new Label { Text = "Limit", AutoSize = true }, _numTargetLimit, _lblCount,
            });
            // The settings object is edited in place, so a change applies the next time the run
            // reads that setting.
            PropertyGrid gridSettings = new PropertyGrid { Dock = DockStyle.Right, Width = 280, SelectedObject = session.Cfg };
            frmPlugin.TopLevel = false;
            frmPlugin.FormBorderStyle = FormBorderStyle.None;
            frmPlugin.Dock = DockStyle.Fill;
            frmPlugin.Visible = true;
            Text = session.Name;
            // The Fill form is added first so the Right settings grid and the Top inputs, added
            // later, dock before it.
            Controls.Add(frmPlugin);
            Controls.Add(gridSettings);
            Controls.Add(inputs);
        }
    }
}
