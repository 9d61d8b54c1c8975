/*
 * Loads plug-in assemblies listed in Plugins.dat under the application path, creates an instance
 * of the first public concrete type in each that implements PhalanxAPI.IPlugin, and keeps one
 * record per listed file in a private list. LoadPlugins rebuilds that list by calling AddPlugin
 * for each entry, and AddPlugin adds a record even when loading or initialization fails, so Count
 * and index lookups include failed entries. The manager passes itself to each plug-in as its
 * IPhalanx host, answering data queries from configuration and settings and forwarding message
 * queries to a MsgParser. CloseAllPlugins and ClosePlugin dispose instances and drop their
 * records.
 */
using Phalanx.Properties;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;


namespace Phalanx
{
    /// <summary>
    /// One plug-in's instance, source path and state; Instance stays null when no matching type was
    /// found or loading failed before the instance was created.
    /// </summary>
    public class CPluginRecord
    {
        private PhalanxAPI.IPlugin privInstance = null;
        public PhalanxAPI.IPlugin Instance
        {
            get
            {
                return privInstance;
            }
            set
            {
                privInstance = value;
            }
        }

        private string privAssemblyPath = "";
        public string AssemblyPath
        {
            get
            {
                return privAssemblyPath;
            }
            set
            {
                privAssemblyPath = value;
            }
        }

        /// <summary>
        /// Set true only when Initialize returned STATE_NORMAL.
        /// </summary>
        public bool IsActive = false;
        /// <summary>
        /// Keeps -1 until Initialize returns, then holds its result.
        /// </summary>
        public int State = -1;

    }

    class PluginManager : PhalanxAPI.IPhalanx
    {
        private List<CPluginRecord> privPluginList = new List<CPluginRecord>();

        public int LoadPlugins()
        {
            int iErrCnt = 0;
            // Records from an earlier load are dropped here, so a second call rebuilds the list
            // instead of appending to it.
            privPluginList.Clear();

            List <string> sPluginList = new List<string>();
            Fnc.LoadTextFileToStringList(HlpMain.Config.AppPath + "Plugins.dat", ref sPluginList, true, false);

            foreach (string sDLLName in sPluginList)
            {
                if (!AddPlugin(sDLLName))
                    iErrCnt++;
            }

            // Counts failed files, not loaded ones: with three entries and one missing DLL this
            // returns 1 while Count is 3.
            return iErrCnt;
        }

        public int Count
        {
            get
            {
                return privPluginList.Count;
            }
        }

        public CPluginRecord GetPlugin(int iPlugIdx)
        {
            // Any index on an empty list, or outside 0..Count-1, yields null instead of throwing.
            if (iPlugIdx < 0 || iPlugIdx > privPluginList.Count - 1)
                return null;
            else
                return privPluginList[iPlugIdx];
        }

        /// <summary>
        /// Holt ein Plugin anhand seiner eindeutigen ID oder NULL falls es nicht gefunden wurde
        /// </summary>
        /// <param name="sUniqueID"></param>
        /// <returns></returns>
        public CPluginRecord GetPlugin(string sUniqueID)
        {
            foreach (CPluginRecord item in privPluginList)
            {
                // Records whose load failed have no instance and cannot report an ID.
                if (item.Instance == null)
                    continue;

                // If two plug-ins report the same ID, the first in list order wins.
                if (item.Instance.GetPluginDataString(PluginUtils.Plugin.UniqueID).Equals(sUniqueID, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }

        public CPluginRecord GetPluginByPath(string sFileName)
        {
            foreach (CPluginRecord item in privPluginList)
            {
                // Compares the path string as it was stored, so a relative and a full path to the
                // same file do not match.
                if (item.AssemblyPath.Equals(sFileName, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }



        /// <summary>
        /// Beendet alle Plugins und entfernt sie aus der Liste
        /// </summary>
		public void CloseAllPlugins()
		{
			// The empty catch also covers records with a null Instance, whose Dispose call throws
			// and is skipped; the list is cleared either way.
			foreach (CPluginRecord p in privPluginList)
			{
				try
				{
					p.Instance.Dispose();
					p.Instance = null;
				}
                catch { }
			}
            privPluginList.Clear();
		}

        /// <summary>
        /// A null record is ignored; otherwise the record is removed even when Dispose throws.
        /// </summary>
        public void ClosePlugin(CPluginRecord PlugRec)
		{
			// Nichts zu tun
			if (PlugRec == null)
				return;

			// und entfernen
			try
			{
				PlugRec.Instance.Dispose();
				PlugRec.Instance = null;
			}
			catch { }
            privPluginList.Remove(PlugRec);
		}


		public bool AddPlugin(string sFileName)
		{
			Assembly a;
			Type i;
			// Stays false when the assembly has no matching type, so such a file counts as an
			// error in LoadPlugins.
			bool bRetVal = false;
			string sInitErrMsg = "";
			// The record is created first and added in finally, so every call adds exactly one
			// entry, whatever the outcome.
			CPluginRecord PlugRec = new CPluginRecord();
			PlugRec.AssemblyPath = sFileName;

			try
			{
                a = Assembly.LoadFrom(sFileName);
                Type[] types = a.GetTypes();

                foreach (Type t in types)
                {
                    // Klasse
                    if (!t.IsPublic || t.IsAbstract)
                        continue;

                    // Inteface
                    i = t.GetInterface("PhalanxAPI.IPlugin", true);
                    if (i != null)
                    {
                        // Instanz erstellen und Initialisierung starten
                        PlugRec.Instance = (PhalanxAPI.IPlugin)Activator.CreateInstance(a.GetType(t.ToString()));
                        // The host is set before Initialize so the plug-in can already query
                        // GetPhalanxData during initialization.
                        PlugRec.Instance.Phalanx = this;

                        sInitErrMsg = "";
                        // ...und initialisieren
                        PlugRec.State = PlugRec.Instance.Initialize(ref sInitErrMsg);
                        // OK
                        if (PlugRec.State == PhalanxAPI.PluginState.STATE_NORMAL)
                        {
                            PlugRec.IsActive = true;
                            bRetVal = true;
                        }
                        else
                        {
                            bRetVal = false;
                        }
                        sInitErrMsg = sInitErrMsg.Trim();
                        if (sInitErrMsg.Length > 0)
                            HlpMain.SvrLog.WriteLine(sInitErrMsg.Trim());

                        // Only the first matching type is used; further plug-in types in the same
                        // assembly are ignored.
                        break;
                    }
                }
			}
			catch (Exception err)
			{
				// When Initialize throws, Instance stays set but IsActive remains false.
				bRetVal = false;
				HlpMain.SvrLog.WriteLine("ERROR: Plug-in \"" + sFileName + "\" can't be loaded (" + err.Message + ").");
			}
			finally
			{
				privPluginList.Add(PlugRec);
				PlugRec = null;

				i = null;
				a = null;
			}
			return bRetVal;
		}

		// IPhalanx
		public string GetPhalanxDataString(int DataId)
		{
			// Unknown IDs return the InvalidString value instead of throwing.
			switch (DataId)
			{
				case PluginUtils.Phalanx.Version: return HlpMain.Config.AppVersion;
				case PluginUtils.Phalanx.Path: return HlpMain.Config.AppPath;
				case PluginUtils.Phalanx.UserDataPath: return HlpMain.Config.UserDataPath;
                case PluginUtils.Phalanx.Language: return HlpMain.Settings.Language;
				default: return PluginUtils.DefResult.InvalidString;
			}
		}
		// IPhalanx
		public long GetPhalanxDataLong(int DataId)
		{
			// No long data is offered; every ID yields InvalidLong.
			return PluginUtils.DefResult.InvalidLong;
		}
		// IPhalanx
		public bool GetPhalanxDataBool(int DataId)
		{
			return false;
		}
		// IPhalanx
		public string GetMsgDataString(object Parser, string DataId)
		{
            // Parser must be a MsgParser; any other object makes this cast throw
            // InvalidCastException.
            MsgParser p = (MsgParser)Parser;
            return p.GetDataStr(DataId);
		}
		// IPhalanx
		public long GetMsgDataLong(object Parser, string DataId)
		{
			MsgParser p = (MsgParser)Parser;
			return p.GetDataLong(DataId);
		}
    }
}
