/*
 * Example host: does the menu program's part for one account and no more. Its menu form loads the
 * plug-in, shows the plug-in's form and drives a run with the Start, Stop and Reset buttons.
 */
using System;
using System.Windows.Forms;
using Obsalin;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form menu = new Form { Width = 1100, Height = 700 };
            AppPlugin plugin = new AppPlugin(new Account { Code = "demo", Id = 1 }, menu);
            menu.Text = plugin.Name();

            Button start = new Button { Text = "Start" };
            Button stop = new Button { Text = "Stop" };
            Button reset = new Button { Text = "Reset" };
            start.Click += async (sender, e) => await plugin.Start();
            stop.Click += (sender, e) => plugin.Stop();
            reset.Click += (sender, e) => plugin.ResetCount();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { start, stop, reset });

            FrmTemplate pluginForm = plugin.PluginForm();
            pluginForm.TopLevel = false;
            pluginForm.FormBorderStyle = FormBorderStyle.None;
            pluginForm.Dock = DockStyle.Fill;
            pluginForm.Visible = true;
            menu.Controls.Add(pluginForm);
            menu.Controls.Add(buttons);
            Application.Run(menu);
        }
    }
}
