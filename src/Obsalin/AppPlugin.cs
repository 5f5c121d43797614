/*
 * Binds one account to its two forms. The working form is built first so the template form can
 * receive it, and naming, starting, stopping and counter resets all go through these forms.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmAutoscout24At FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmPlugin = new FrmAutoscout24At(account, frmMenu);
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        /// <summary>
        /// Joins the account code and id around a separator produced by SERT.
        /// </summary>
        public string Name() => Account.Code + Module1.SERT("\uE440",1826022505) + Account.Id;
        public FrmTemplate PluginForm() => FrmTemplate;
        public void Stop() => FrmPlugin.Close();
        public void ResetCount() => FrmPlugin.ResetCount();

        /// <summary>
        /// FrmPlugin.Start runs on a worker thread, so the host's thread is free during the run and
        /// the task completes when the run ends.
        /// </summary>
        public async Task Start()
        {
            await Task.Run(() => FrmPlugin.Start());
        }
    }
}
