/*
 * The contract through which the host menu program drives a plug-in: it names the plug-in, shows
 * its form, starts and stops a collection run and resets the run's tallies.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }
}
