/*
 * Fills the plugin list view with one row per entry of the global plugin collection, showing name,
 * version, state text and assembly path. It then selects the row whose path equals the given file
 * name, or the first row when the name is empty.
 */
using System;
using System.IO;           //  access to files
using System.Web;
using System.Windows.Forms;
using PhalanxAPI;

namespace Phalanx
{
	public partial class formSettings : System.Windows.Forms.Form
	{

		private void RefreshPluginsList (string sSelectFileName)
		{
			lvPlugins.Items.Clear ();
			CPluginRecord plug;
			System.Windows.Forms.ListViewItem lvi;
			int i;
			for (i = 0;i < HlpMain.Plugins.Count;++i) {
				plug = HlpMain.Plugins.GetPlugin (i);
				lvi = new System.Windows.Forms.ListViewItem ();
				// A negative state gets placeholder texts, so the plugin instance is never asked
				// for its name or version.
				if (plug.State < 0) {
					lvi.Text = Lang.GetStr ("Settings.lvPlugins.InvalidPlugin","Fehlerhaftes Plugin");
					lvi.SubItems.Add (Lang.GetStr ("Settings.lvPlugins.InvalidVersion","???"));
					lvi.SubItems.Add (Lang.GetStr ("Settings.lvPlugins.InvalidState","Unbekannt"));
				} else {
					lvi.Text = plug.Instance.GetPluginDataString (PluginUtils.PlugInfo.Name);
					lvi.SubItems.Add (plug.Instance.GetPluginDataString (PluginUtils.PlugInfo.Version));
					switch (plug.State) {
						case PluginState.STATE_NORMAL: //  Ok
							lvi.SubItems.Add (Lang.GetStr ("Settings.lvPlugins.State.OK","Ok"));
							break;
						case 1: //  Fehler
							lvi.SubItems.Add (Lang.GetStr ("Settings.lvPlugins.State.Error","Fehler"));
							break;
						default:
							lvi.SubItems.Add (Lang.GetStr ("Settings.lvPlugins.State.Unknown","Unbekannt"));
							break;
					}
				}
				// The path always lands in the fourth column (sub-item index 3), which the
				// selection loop below compares against.
				lvi.SubItems.Add (plug.AssemblyPath);
				lvPlugins.Items.Add (lvi);
			}
			//  Plugin mit dem angegebenen Dateinamen auswaehlen:
			if (sSelectFileName.Length >0) {
				for (i = 0;i < lvPlugins.Items.Count;++i) {
					// The comparison is exact and case-sensitive; if no row matches, nothing is
					// selected.
					if (lvPlugins.Items[i].SubItems[3].Text == sSelectFileName) {
						lvPlugins.EnsureVisible (i);
						lvPlugins.Items[i].Selected = true;
						lvPlugins.Items[i].Focused = true;
						break;
					}
				}
			} else {
				//  Zumindest das erste Item auswaehlen:
				if (lvPlugins.Items.Count > 0) {
					lvPlugins.Items[0].Selected = true;
					lvPlugins.Items[0].Focused = true;
				}
			}
		}
	}
}
