/*
 * Adds an empty constructor and an empty settings-saving handler to the partial Settings class.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Configuration;

namespace Evade.Properties
{
    internal sealed partial class Settings
    {

        public Settings()
        {
        }

        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
