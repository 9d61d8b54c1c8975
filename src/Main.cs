using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Phalanx
{
  /// <summary>
  /// Main functions and objects.
  /// </summary>
  class HlpMain
  {
    #region Configuration

    /// <summary>
    /// Every path field ends with a directory separator, and file names are appended to them
    /// directly.
    /// </summary>
    public class CConfig
    {
      public string AppExeFile = "";
      public string AppPath = "";
      public string AppVersion = "";
      public string UserDataPath = "";
      public string LogFilePath = "";
      public string RuleSetsPath = "";
      public string BayesPath = "";
      public string BayesUndoPath = "";
      public bool IsDebug = false;
    }
    public static CConfig Config = new CConfig();

    #endregion

    #region Settings

    /// <summary>
    /// IPAddress is adjusted against AllowFromIPs in LoadSettings. The two lists are read only when
    /// LicPro is set.
    /// </summary>
    public class CPop3Server
    {
      public int Port = 110;
      public string IPAddress = "127.0.0.1";
      public List<String> IPAddressList = new List<String>();
      public bool AllowFromIPs = false;
      public List<String> AllowFromIPList = new List<String>();
      public bool RequestHeaderBeforeMessage = false;

    }

    public class CPop3Client
    {
      public bool UseAPOP = true;

    }

    /// <summary>
    /// Once a log reaches MaxLogSizeKB it is backed up and rewritten. MaxLogCount caps the rotated
    /// files kept, and -1 keeps all of them.
    /// </summary>
    public class CLogServer
    {
      public int MaxLogSizeKB = 1024;
      public int MaxLogCount = 5;
      public bool Incoming = true;
      public bool Outgoing = true;
      public bool Init = true;

    }

    public class CLogClient
    {
      public int MaxLogSizeKB = 1024;
      public int MaxLogCount = 3;
      public bool Incoming = true;
      public bool Outgoing = true;

    }

    public class CLogMessage
    {
      public int MaxLogSizeKB = 1024;
      public int MaxLogCount = 10;

    }

    public class CLogging
    {
      public CLogServer Server = new CLogServer();
      public CLogClient Client = new CLogClient();
      public CLogMessage Message = new CLogMessage();
      public bool WriteTimesAsUtc = true;

    }

    public class CAntiSpam
    {
      public int HamScore = 30;
      public int SpamScore = 70;
      public int MinScore = -300;
      public int MaxScore = 300;

    }

    public class CHeaders
    {
      public bool AddSpamCheckerVer = true;
      public bool AddMatchedRules = true;
      public bool AddScore = true;
      public bool AddSpamMark = true;
      public bool AddIgnore = true;
      public bool AddDelete = true;
      public bool AddSubjStart = false;
      public string AddSubjStartText = "";
      public bool AddSubjEnd = false;
      public string AddSubjEndText = "";
      public bool AddSubjDelete = false;
      public bool AddSubjIgnore = false;

    }

    public class CFilterWhite
    {
      public string Lists = "";
      public bool WatchForChanges = false;

    }

    public class CFilterMailing
    {
      public string Lists = "";
      public bool WatchForChanges = false;

    }

    public class CFilterBlack
    {
      public string Lists = "";
      public bool WatchForChanges = false;
      public int MsgMark = 0;

    }

    public class CFilterDNSBL
    {
      public bool ExtLog = true;
      public bool MatchAll = false;
      public bool MinMaxScoreEnabled = true;
      public int MinScore = 40;
      public int MaxScore = 100;
      public bool HeaderCheck = false;

    }

    public class CFilterURLBL
    {
      public bool ExtLog = true;
      public bool MatchAll = false;
      public bool MinMaxScoreEnabled = true;
      public int MinScore = 40;
      public int MaxScore = 100;

    }

    public class CFilterBayes
    {
      public bool ExtLog = true;
      public int MaxWords = 30;
      public int MinPriority = 10;
      public int MinWords = 5;
      public int MinWordCount = 5;
      public bool LearnSpam = true;
      public bool LearnHam = true;
      public bool LearnMaxScore = true;
      public bool LearnSpamScore = true;
      public int LearnSpamScoreValue = 70;
      public bool LearnHamScore = true;
      public int LearnHamScoreValue = 30;
      public bool LearnSpamFromTo = false;
      public int LearnSpamFrom = 60;
      public int LearnSpamTo = 85;
      public bool LearnHamFromTo = false;
      public int LearnHamFrom = 15;
      public int LearnHamTo = 40;
      public bool UndoLearnedOnly = true;
      public int UndoCount = 500;
      public string LearnLastSpamDir = "";
      public string LearnLastHamDir = "";

    }

    public class CFilter
    {
      public bool Enabled = true;
      public string FilterOrder = "";
      public CFilterWhite White = new CFilterWhite();
      public CFilterBlack Black = new CFilterBlack();
      public CFilterMailing Mailing = new CFilterMailing();
      public CFilterDNSBL DNSBL = new CFilterDNSBL();
      public CFilterURLBL URLBL = new CFilterURLBL();
      public CFilterBayes Bayes = new CFilterBayes();

    }

    public class CSettings
    {
      public bool StartMinimized = false;
      public bool ExitNoWarnMsg = false;
      public string LastOptionCategory = "";
      public string Language = ""; // use default language
      public CPop3Server Pop3Server = new CPop3Server();
      public CPop3Client Pop3Client = new CPop3Client();
      public CLogging Logging = new CLogging();
      public CAntiSpam AntiSpam = new CAntiSpam();
      public CHeaders Headers = new CHeaders();
      public CFilter Filter = new CFilter();
    }
    public static CSettings Settings = new CSettings();
    /// <summary>
    /// Edited settings are staged in TempSettings and copied into Settings by CheckIdleStatus once
    /// RefreshSettingsPending is set and no connection is open.
    /// </summary>
    public static CSettings TempSettings = new CSettings();

    #endregion

    #region Statistics

    public class CStatMessages
    {
      public Int64 Total = 0;
      public Int64 Spam = 0;
      public Int64 Ham = 0;
      public Int64 Ignored = 0;
      public Int64 Deleted = 0;

    }
    public class CStatHeaders
    {
      public Int64 Total = 0;
      public Int64 Spam = 0;
      public Int64 Ham = 0;
      public Int64 Ignored = 0;
      public Int64 Deleted = 0;

    }
    public class CStatBayes
    {
      public Int64 Checked = 0;
      public Int64 AutoLearnedSpam = 0;
      public Int64 AutoLearnedHam = 0;

    }
    public class CStatistics
    {
      public CStatMessages Messages = new CStatMessages();
      public CStatHeaders Headers = new CStatHeaders();
      public CStatBayes Bayes = new CStatBayes();
      public DateTime LastReset = new DateTime(0);

    }
    public static CStatistics Statistics = new CStatistics();
    public static object LockStatistics = "";

    #endregion

    #region Logger

    public static Logger SvrLog = new Logger('S');
    public static Logger PopLog = new Logger('C');
    public static Logger MsgLog = new Logger('M');

    #endregion

    #region BW Lists

    public static CRules Rules = new CRules();
    public static CRuleSets RuleSets = new CRuleSets();
    public static TPoolSvr ThreadPoolServer = new TPoolSvr();
    public static List<string> WhiteList = new List<string>();
    public static List<string> MailingList = new List<string>();
    public static List<string> BlackList = new List<string>();
    private static MultiFSWatcher WhiteMFSW = new MultiFSWatcher();
    private static MultiFSWatcher MailingMFSW = new MultiFSWatcher();
    private static MultiFSWatcher BlackMFSW = new MultiFSWatcher();
    /// <summary>
    /// These flags are set by the file watcher handlers and consumed by RefreshData. Each
    /// Refresh*lists method clears its own flag, even after a failure.
    /// </summary>
    public static bool RefreshWhitelistsPending = false;
    public static bool RefreshMailinglistsPending = false;
    public static bool RefreshBlacklistsPending = false;

    #endregion

    #region Bayes

    public static List<CBLServer> DNSBL = new List<CBLServer>();
    public static List<CBLServer> URLBL = new List<CBLServer>();
    /// <summary>
    /// These values lie outside the int range, so scores that may carry them are held as long.
    /// Score_Spam is also the score given to blocklist servers that have none.
    /// </summary>
    public const long Score_BayesNone = -4294967294;
    public const long Score_Spam = 4294967295;
    public const long Score_Ham = -4294967295;
    public static CBayesDB BayesDB = new CBayesDB();
    /// <summary>
    /// Staged data is merged into BayesDB by CheckIdleStatus when RefreshBayesDBPending is set.
    /// </summary>
    public static CBayesDB TempBayesDB = new CBayesDB();
    public static object LockBayesDB = "";
    public static object LockBayesUndoDB = "";

    #endregion

    #region Shared Data

    public static string[] CmdLineArgs = null;
    public static PluginManager Plugins = new PluginManager();
    public static bool RefreshDataPending = false;
    public static bool RefreshSettingsPending = false;
    public static bool RefreshBayesDBPending = false;
    public delegate void SetStatusDelegate(byte btLabelId, string sText, int iIcon);
    public static event SetStatusDelegate SetStatus;
    public static bool LicPro = false;
    public static string LicData = "";
    #endregion

    #region Data Functions

    /// <summary>
    /// Initialized the application.
    /// </summary>
    public static bool PhalanxInit()
    {
      try
      {
        // init the table for crc32 calculations
        Fnc.InitCrc32();

        try
        {
          // set paths
          Config.AppExeFile = Assembly.GetExecutingAssembly().Location;
          FileInfo fiAppFile = new FileInfo(Config.AppExeFile);
          FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Config.AppExeFile);

          // An executable named Phalanx.exe in the working directory takes precedence over the
          // folder of the running assembly. Every later path is built from AppPath.
          if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Phalanx.exe"))
          {
            Config.AppPath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
          }
          else
          {
            Config.AppPath = fiAppFile.DirectoryName + Path.DirectorySeparatorChar;
          }

          Config.AppVersion = fvi.ProductVersion;
        }
        catch
        {
          MessageBox.Show("Error while initializing the application.", "Phalanx",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        // This depends on AppPath, so it must follow the path setup above.
        Lang.LanguagePath = Config.AppPath + "Language" + Path.DirectorySeparatorChar;
        //for debug
		Config.IsDebug = Fnc.OptionExists(CmdLineArgs, "DEBUG");

        #region License

        // check license
        CyreriaLic ogl = new CyreriaLic();
        // This must run before LoadSettings, which reads the listen addresses and allow lists only
        // when LicPro is set.
        LicData = ogl.CheckLicense("Phalanx", Config.AppPath);
        LicPro = LicData.Length > 0;
        
        #endregion
        #region Load and create Config File

        // load config file
        LoadConfig(false);

        if (!File.Exists(Config.AppPath + "Phalanx.cfg"))
        {
          // create config file
          formConfig frmConfig = new formConfig();
          DialogResult res = frmConfig.ShowDialog();
          // abort if config failed
          if (res != DialogResult.OK)
          {
            Application.ExitThread();
            return false;
          }
          frmConfig.Dispose();
          LoadConfig(true);
        }

        #endregion

        #region Logging

        // start logging
        if (!SvrLog.Start(Config.LogFilePath + "Server.log"))
        {
          MessageBox.Show("Logging to \"Server.log\" not possible.", "Logging not possible",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
        if (!PopLog.Start(Config.LogFilePath + "Client.log"))
        {
          MessageBox.Show("Logging to \"Client.log\" not possible.", "Logging not possible",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
        if (!MsgLog.Start(Config.LogFilePath + "Message.log"))
        {
          MessageBox.Show("Logging to \"Message.log\" not possible.", "Logging not possible",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        // write info to log
        SvrLog.WriteLine("", false);
        SvrLog.WriteLine("Phalanx " + Config.AppVersion + " started.");

        #endregion

        #region Load Settings and Stats

        // load settings
        LoadSettings();

        // load used language
        Lang.LoadLanguage(Settings.Language);

        // inform loggers if the log time should use host local time or UTC
        SvrLog.WriteTimesAsUtc = Settings.Logging.WriteTimesAsUtc;
        PopLog.WriteTimesAsUtc = Settings.Logging.WriteTimesAsUtc;
        MsgLog.WriteTimesAsUtc = Settings.Logging.WriteTimesAsUtc;

        // load statistics
        LoadStatistics();

        #endregion

        // load subdomains for LINK evaluation
        if (!Fnc.LoadSubDomainList(Config.AppPath + "SubDomains.lst"))
        {
          SvrLog.WriteLine("ERROR: The file \"SubDomains.lst\" can't be loaded.");
        }

        #region Plugins

        // load plugins
        int iPluginsFailed = Plugins.LoadPlugins();
        // LoadPlugins returns -1 when no plugins were found, which is not an error. A positive
        // value is the number of plugins that failed.
        if (iPluginsFailed == -1)
        {
          // no error, no plugins found
        }
        else if (iPluginsFailed > 0)
        {
          SvrLog.WriteLine("ERROR: " + Plugins.Count + " plug-ins loaded, " + iPluginsFailed + " plug-ins failed.");
        }
        else if (Plugins.Count > 0)
        {
          SvrLog.WriteLine("Init: " + Plugins.Count + " plug-ins loaded successfully.");
        }
        #endregion

        #region Bayes

        // load bayes db
        if (!BayesDB.LoadDB(Config.BayesPath + "Bayes.wdb"))
        {
          SvrLog.WriteLine("ERROR: The Bayes database can't be loaded.");
          return false;
        }
        else
        {
          // Entry 0 of BayesData carries the spam and ham totals, so the word count is Count - 1.
          SvrLog.WriteLine("Init: Bayes database loaded successfully (W=" + (BayesDB.BayesData.Count - 1) + ", S=" + BayesDB.BayesData[0].InSpam + ", H=" + BayesDB.BayesData[0].InHam + ").");
        }

        #endregion

        // refresh config
        if (!RefreshData()) return false;

        #region Server

        // start POP3 server
        try
        {
          ThreadPoolServer.Start();
        }
        catch
        {
          MessageBox.Show(Lang.GetStr("Main.MsgSvrStartErrText", "Der Phalanx POP3-Server kann nicht gestartet werden."),
            Lang.GetStr("Main.MsgSvrStartErrTitle", "Phalanx"));
          SvrLog.WriteLine("ERROR: Phalanx POP3 server can't be started.");
          return false;
        }

        #endregion

        Application.DoEvents();
        // No client can be connected yet, so the idle check runs now. It handles log backup and
        // Bayes undo cleanup, ignoring the file count.
        CheckIdleStatus(true, true, true);
      }
      catch (Exception e)
      {
        SvrLog.WriteLine("ERROR: PhalanxInit failed (" + e.Message + " [" + e.StackTrace.Trim() + "])");
        return false;
      }

      return true;
    }

    /// <summary>
    /// Cleans up the application.
    /// </summary>
    public static bool PhalanxCleanup()
    {
      // terminate plugins
      Plugins.CloseAllPlugins();

      // stop POP3 server
      ThreadPoolServer.Stop();

      // check idle status
      CheckIdleStatus(true, true, true);

      // The Bayes database is saved only after plugins and server are stopped, so it does not
      // change during the save.
      if (!BayesDB.SaveDB(Config.BayesPath + "Bayes.wdb"))
      {
        SvrLog.WriteLine("ERROR: The Bayes database can't be saved.");
      }
      else
      {
        SvrLog.WriteLine("Final: Bayes database saved successfully (W=" + (BayesDB.BayesData.Count - 1) + ", S=" + BayesDB.BayesData[0].InSpam + ", H=" + BayesDB.BayesData[0].InHam + ").");
      }

      SaveSettings();
      SaveStatistics();

      // dispose external watchers
      WhiteMFSW.Dispose();
      MailingMFSW.Dispose();
      BlackMFSW.Dispose();

      // clear rules
      Rules.Clear();

      // The loggers are closed last so that every step above can still write to them.
      SvrLog.WriteLine("Phalanx terminated.");

      // close loggers
      SvrLog.Close();
      PopLog.Close();
      MsgLog.Close();

      return true;
    }

    /// <summary>
    /// Loads the config file and sets paths for user and application data.
    /// </summary>
    public static bool LoadConfig(bool bEnsurePathExists)
    {
      bool bResult = true;

      #region Read File
      XmlAppSettings XmlCFG = new XmlAppSettings();
      // If the file can't be read, the paths are still computed from the default, and only the
      // return value reports the problem.
      if (!XmlCFG.LoadFromFile(Config.AppPath + "Phalanx.cfg"))
        bResult = false;
      #endregion

      #region Process Data

      // Every derived path relies on UserDataPath ending with a separator. The default is
      // "%APPDATA%\Phalanx\", which gives Logs, RuleSets and Bayes folders below it, and
      // MessageStore inside Bayes.
      Config.UserDataPath = Fnc.AddPathSlash(Fnc.ExpandEnvVars(
        XmlCFG.GetValueString("Locations.UserDataPath", "%APPDATA%" + Path.DirectorySeparatorChar + "Phalanx" + Path.DirectorySeparatorChar)));

      // set log path
      Config.LogFilePath = Config.UserDataPath + "Logs" + Path.DirectorySeparatorChar;

      // set rule sets path
      Config.RuleSetsPath = Config.UserDataPath + "RuleSets" + Path.DirectorySeparatorChar;

      // set Bayes path
      Config.BayesPath = Config.UserDataPath + "Bayes" + Path.DirectorySeparatorChar;

      // set Bayes undo path
      Config.BayesUndoPath = Config.BayesPath + "MessageStore" + Path.DirectorySeparatorChar;

      #endregion

      #region Ensure Path Exists
      if (bEnsurePathExists)
      {
        // create data path on demand
        Fnc.EnsurePathExists(Config.UserDataPath);

        // create log path on demand
        Fnc.EnsurePathExists(Config.LogFilePath);

        // create rule sets path on demand
        Fnc.EnsurePathExists(Config.RuleSetsPath);

        // create ruleset path on demand
        Fnc.EnsurePathExists(Config.BayesPath);

        // create ruleset path on demand
        Fnc.EnsurePathExists(Config.BayesUndoPath);
      }
      #endregion

      return bResult;
    }
    public static bool SaveConfig()
    {
      XmlAppSettings XmlCFG = new XmlAppSettings();
      XmlCFG.CreateRootNode("Configuration");

      string sUserDataPath = Config.UserDataPath;
      // Example: with AppPath "C:\App\" and UserDataPath "C:\App\Data\", the stored value is
      // "%PHALANX_APPPATH%\Data\". The prefix test ignores case.
      if (sUserDataPath.StartsWith(Config.AppPath, StringComparison.OrdinalIgnoreCase))
        sUserDataPath = "%PHALANX_APPPATH%" + Path.DirectorySeparatorChar + sUserDataPath.Substring(Config.AppPath.Length);

      XmlCFG.SetValue("Locations.UserDataPath", sUserDataPath);

      return XmlCFG.SaveToFile(Config.AppPath + "Phalanx.cfg");
    }

    /// <summary>
    /// Loads the applications settings.
    /// </summary>
    static bool LoadSettings()
    {
      XmlAppSettings XmlCFG = new XmlAppSettings();
      // The load result is not checked. Each value below supplies its own default, and these
      // defaults replace the field initializers. For example, UseAPOP and AddSpamCheckerVer
      // default to false here.
      XmlCFG.LoadFromFile(Config.UserDataPath + "Phalanx.ini");

      #region General

      Settings.LastOptionCategory = XmlCFG.GetValueString("Main.LastOptionCategory", "");
      Settings.StartMinimized = XmlCFG.GetValueBool("Main.StartMinimized", false);
      Settings.ExitNoWarnMsg = XmlCFG.GetValueBool("Main.ExitNoWarnMsg", false);

      // language
      Settings.Language = XmlCFG.GetValueString("Main.Language", Settings.Language);

      #endregion

      #region POP3 Server

      Settings.Pop3Server.Port = XmlCFG.GetValueInt("Pop3Server.Port", 110);

      // Without LicPro the server is bound to loopback and the allow list is off. The two address
      // lists keep whatever values they held before this call.
      if (LicPro)
      {
        Settings.Pop3Server.IPAddress = XmlCFG.GetValueString("Pop3Server.IPAddress", "127.0.0.1");
        Settings.Pop3Server.IPAddressList = XmlCFG.GetValueListOfStrings("Pop3Server.IPAddressList", new string[] { "127.0.0.1", "0.0.0.0" });
        Settings.Pop3Server.AllowFromIPs = XmlCFG.GetValueBool("Pop3Server.AllowFromIPs", false);
        Settings.Pop3Server.AllowFromIPList = XmlCFG.GetValueListOfStrings("Pop3Server.AllowFromIPList", new string[] { "127.0.0.1" });
      }
      else
      {
        Settings.Pop3Server.IPAddress = "127.0.0.1";
        Settings.Pop3Server.AllowFromIPs = false;
      }

      if (Settings.Pop3Server.AllowFromIPs)
      {
        if (string.IsNullOrEmpty(Settings.Pop3Server.IPAddress) || Settings.Pop3Server.IPAddress == "127.0.0.1")
          Settings.Pop3Server.IPAddress = "0.0.0.0";
      }
      else
      {
        if (string.IsNullOrEmpty(Settings.Pop3Server.IPAddress) || Settings.Pop3Server.IPAddress == "0.0.0.0")
          Settings.Pop3Server.IPAddress = "127.0.0.1";
      }

      Settings.Pop3Server.RequestHeaderBeforeMessage = XmlCFG.GetValueBool("Pop3Server.RequestHeaderBeforeMessage", false);

      #endregion

      #region POP3 Client

      Settings.Pop3Client.UseAPOP = XmlCFG.GetValueBool("Pop3Client.UseAPOP", false);

      #endregion

      #region Logs

      Settings.Logging.WriteTimesAsUtc = XmlCFG.GetValueBool("Logging.WriteTimesAsUtc", true);

      Settings.Logging.Server.MaxLogSizeKB = XmlCFG.GetValueInt("Logging.Server.MaxLogSizeKB", 1024);
      Settings.Logging.Server.MaxLogCount = XmlCFG.GetValueInt("Logging.Server.MaxLogCount", 5);
      Settings.Logging.Server.Incoming = XmlCFG.GetValueBool("Logging.Server.Incoming", true);
      Settings.Logging.Server.Outgoing = XmlCFG.GetValueBool("Logging.Server.Outgoing", true);
      Settings.Logging.Server.Init = XmlCFG.GetValueBool("Logging.Server.Init", true);

      Settings.Logging.Client.MaxLogSizeKB = XmlCFG.GetValueInt("Logging.Client.MaxLogSizeKB", 1024);
      Settings.Logging.Client.MaxLogCount = XmlCFG.GetValueInt("Logging.Client.MaxLogCount", 3);
      Settings.Logging.Client.Incoming = XmlCFG.GetValueBool("Logging.Client.Incoming", true);
      Settings.Logging.Client.Outgoing = XmlCFG.GetValueBool("Logging.Client.Outgoing", true);

      Settings.Logging.Message.MaxLogSizeKB = XmlCFG.GetValueInt("Logging.Message.MaxLogSizeKB", 1024);
      Settings.Logging.Message.MaxLogCount = XmlCFG.GetValueInt("Logging.Message.MaxLogCount", 10);

      #endregion

      #region AntiSpam

      Settings.AntiSpam.SpamScore = XmlCFG.GetValueInt("AntiSpam.SpamScore", 70);
      Settings.AntiSpam.HamScore = XmlCFG.GetValueInt("AntiSpam.HamScore", 30);
      Settings.AntiSpam.MaxScore = XmlCFG.GetValueInt("AntiSpam.MaxScore", 300);
      Settings.AntiSpam.MinScore = XmlCFG.GetValueInt("AntiSpam.MinScore", -300);

      #endregion

      #region Headers

      Settings.Headers.AddDelete = XmlCFG.GetValueBool("Headers.AddDelete", true);
      Settings.Headers.AddIgnore = XmlCFG.GetValueBool("Headers.AddIgnore", true);
      Settings.Headers.AddMatchedRules = XmlCFG.GetValueBool("Headers.AddMatchedRules", true);
      Settings.Headers.AddScore = XmlCFG.GetValueBool("Headers.AddScore", true);
      Settings.Headers.AddSpamCheckerVer = XmlCFG.GetValueBool("Headers.AddSpamCheckerVer", false);
      Settings.Headers.AddSpamMark = XmlCFG.GetValueBool("Headers.AddSpamMark", true);

      Settings.Headers.AddSubjStart = XmlCFG.GetValueBool("Headers.AddSubjStart", false);
      Settings.Headers.AddSubjStartText = XmlCFG.GetValueString("Headers.AddSubjStartText", "*** SPAM *** ");
      Settings.Headers.AddSubjEnd = XmlCFG.GetValueBool("Headers.AddSubjEnd", false);
      Settings.Headers.AddSubjEndText = XmlCFG.GetValueString("Headers.AddSubjEndText", " [SPAM]");
      Settings.Headers.AddSubjDelete = XmlCFG.GetValueBool("Headers.AddSubjDelete", false);
      Settings.Headers.AddSubjIgnore = XmlCFG.GetValueBool("Headers.AddSubjIgnore", false);

      #endregion

      #region Filter

      Settings.Filter.Enabled = XmlCFG.GetValueBool("Filter.Enabled", true);
      Settings.Filter.FilterOrder = XmlCFG.GetValueString("Filter.FilterOrder", "1:WHITE 1:MAILING 1:BLACK 1:BAYES 0:RULESDAT 1:RULES 1:URLBL 1:DNSBL");

      Settings.Filter.White.Lists = XmlCFG.GetValueString("Filter.White.Lists", "");
      Settings.Filter.White.WatchForChanges = XmlCFG.GetValueBool("Filter.White.WatchForChanges", false);

      Settings.Filter.Black.Lists = XmlCFG.GetValueString("Filter.Black.Lists", "");
      Settings.Filter.Black.WatchForChanges = XmlCFG.GetValueBool("Filter.Black.WatchForChanges", false);
      Settings.Filter.Black.MsgMark = XmlCFG.GetValueInt("Filter.Black.MsgMark", 0);

      Settings.Filter.Mailing.Lists = XmlCFG.GetValueString("Filter.Mailing.Lists", "");
      Settings.Filter.Mailing.WatchForChanges = XmlCFG.GetValueBool("Filter.Mailing.WatchForChanges", false);

      Settings.Filter.DNSBL.ExtLog = XmlCFG.GetValueBool("Filter.DNSBL.ExtLog", true);
      Settings.Filter.DNSBL.MatchAll = XmlCFG.GetValueBool("Filter.DNSBL.MatchAll", false);
      Settings.Filter.DNSBL.MinMaxScoreEnabled = XmlCFG.GetValueBool("Filter.DNSBL.MinMaxScoreEnabled", true);
      Settings.Filter.DNSBL.MinScore = XmlCFG.GetValueInt("Filter.DNSBL.MinScore", 40);
      Settings.Filter.DNSBL.MaxScore = XmlCFG.GetValueInt("Filter.DNSBL.MaxScore", 100);
      Settings.Filter.DNSBL.HeaderCheck = XmlCFG.GetValueBool("Filter.DNSBL.HeaderCheck", false);

      Settings.Filter.URLBL.ExtLog = XmlCFG.GetValueBool("Filter.URLBL.ExtLog", true);
      Settings.Filter.URLBL.MatchAll = XmlCFG.GetValueBool("Filter.URLBL.MatchAll", false);
      Settings.Filter.URLBL.MinMaxScoreEnabled = XmlCFG.GetValueBool("Filter.URLBL.MinMaxScoreEnabled", true);
      Settings.Filter.URLBL.MinScore = XmlCFG.GetValueInt("Filter.URLBL.MinScore", 40);
      Settings.Filter.URLBL.MaxScore = XmlCFG.GetValueInt("Filter.URLBL.MaxScore", 100);

      Settings.Filter.Bayes.ExtLog = XmlCFG.GetValueBool("Filter.Bayes.ExtLog", true);
      Settings.Filter.Bayes.MaxWords = XmlCFG.GetValueInt("Filter.Bayes.MaxWords", 30);
      Settings.Filter.Bayes.MinPriority = XmlCFG.GetValueInt("Filter.Bayes.MinPriority", 10);
      Settings.Filter.Bayes.MinWords = XmlCFG.GetValueInt("Filter.Bayes.MinWords", 5);
      Settings.Filter.Bayes.MinWordCount = XmlCFG.GetValueInt("Filter.Bayes.MinWordCount", 5);
      Settings.Filter.Bayes.LearnSpam = XmlCFG.GetValueBool("Filter.Bayes.LearnSpam", true);
      Settings.Filter.Bayes.LearnHam = XmlCFG.GetValueBool("Filter.Bayes.LearnHam", true);

      Settings.Filter.Bayes.LearnMaxScore = XmlCFG.GetValueBool("Filter.Bayes.LearnMaxScore", true);

      Settings.Filter.Bayes.LearnSpamScore = XmlCFG.GetValueBool("Filter.Bayes.LearnSpamScore", true);
      Settings.Filter.Bayes.LearnSpamScoreValue = XmlCFG.GetValueInt("Filter.Bayes.LearnSpamScoreValue", 70);

      Settings.Filter.Bayes.LearnHamScore = XmlCFG.GetValueBool("Filter.Bayes.LearnHamScore", true);
      Settings.Filter.Bayes.LearnHamScoreValue = XmlCFG.GetValueInt("Filter.Bayes.LearnHamScoreValue", 30);

      Settings.Filter.Bayes.LearnSpamFromTo = XmlCFG.GetValueBool("Filter.Bayes.LearnSpamFromTo", false);
      Settings.Filter.Bayes.LearnSpamFrom = XmlCFG.GetValueInt("Filter.Bayes.LearnSpamFrom", 60);
      Settings.Filter.Bayes.LearnSpamTo = XmlCFG.GetValueInt("Filter.Bayes.LearnSpamTo", 85);

      Settings.Filter.Bayes.LearnHamFromTo = XmlCFG.GetValueBool("Filter.Bayes.LearnHamFromTo", false);
      Settings.Filter.Bayes.LearnHamFrom = XmlCFG.GetValueInt("Filter.Bayes.LearnHamFrom", 15);
      Settings.Filter.Bayes.LearnHamTo = XmlCFG.GetValueInt("Filter.Bayes.LearnHamTo", 40);

      Settings.Filter.Bayes.LearnLastSpamDir = XmlCFG.GetValueString("Filter.Bayes.LearnLastSpamDir", "");
      Settings.Filter.Bayes.LearnLastHamDir = XmlCFG.GetValueString("Filter.Bayes.LearnLastHamDir", "");
      Settings.Filter.Bayes.UndoLearnedOnly = XmlCFG.GetValueBool("Filter.Bayes.UndoLearnedOnly", true);
      Settings.Filter.Bayes.UndoCount = XmlCFG.GetValueInt("Filter.Bayes.UndoCount", 500);

      #endregion

      return true;
    }

    /// <summary>
    /// Saves the applications settings.
    /// </summary>
    static bool SaveSettings()
    {
      XmlAppSettings XmlCFG = new XmlAppSettings();
      XmlCFG.CreateRootNode("Settings");

      #region General

      XmlCFG.SetValue("Main.LastOptionCategory", Settings.LastOptionCategory);
      XmlCFG.SetValue("Main.StartMinimized", Settings.StartMinimized);
      XmlCFG.SetValue("Main.ExitNoWarnMsg", Settings.ExitNoWarnMsg);

      // language
      XmlCFG.SetValue("Main.Language", Settings.Language);

      #endregion

      #region POP3 Server

      XmlCFG.SetValue("Pop3Server.Port", Settings.Pop3Server.Port);
      XmlCFG.SetValue("Pop3Server.IPAddress", Settings.Pop3Server.IPAddress);
      XmlCFG.SetValue("Pop3Server.IPAddressList", Settings.Pop3Server.IPAddressList);
      XmlCFG.SetValue("Pop3Server.AllowFromIPs", Settings.Pop3Server.AllowFromIPs);
      XmlCFG.SetValue("Pop3Server.AllowFromIPList", Settings.Pop3Server.AllowFromIPList);

      XmlCFG.SetValue("Pop3Server.RequestHeaderBeforeMessage", Settings.Pop3Server.RequestHeaderBeforeMessage);

      #endregion

      #region POP3 Client

      XmlCFG.SetValue("Pop3Client.UseAPOP", Settings.Pop3Client.UseAPOP);

      #endregion

      #region Logs

      XmlCFG.SetValue("Logging.WriteTimesAsUtc", Settings.Logging.WriteTimesAsUtc);

      XmlCFG.SetValue("Logging.Server.MaxLogSizeKB", Settings.Logging.Server.MaxLogSizeKB);
      XmlCFG.SetValue("Logging.Server.MaxLogCount", Settings.Logging.Server.MaxLogCount);
      XmlCFG.SetValue("Logging.Server.Incoming", Settings.Logging.Server.Incoming);
      XmlCFG.SetValue("Logging.Server.Outgoing", Settings.Logging.Server.Outgoing);
      XmlCFG.SetValue("Logging.Server.Init", Settings.Logging.Server.Init);

      XmlCFG.SetValue("Logging.Client.MaxLogSizeKB", Settings.Logging.Client.MaxLogSizeKB);
      XmlCFG.SetValue("Logging.Client.MaxLogCount", Settings.Logging.Client.MaxLogCount);
      XmlCFG.SetValue("Logging.Client.Incoming", Settings.Logging.Client.Incoming);
      XmlCFG.SetValue("Logging.Client.Outgoing", Settings.Logging.Client.Outgoing);

      XmlCFG.SetValue("Logging.Message.MaxLogSizeKB", Settings.Logging.Message.MaxLogSizeKB);
      XmlCFG.SetValue("Logging.Message.MaxLogCount", Settings.Logging.Message.MaxLogCount);

      #endregion

      #region AntiSpam

      XmlCFG.SetValue("AntiSpam.SpamScore", Settings.AntiSpam.SpamScore);
      XmlCFG.SetValue("AntiSpam.HamScore", Settings.AntiSpam.HamScore);
      XmlCFG.SetValue("AntiSpam.MaxScore", Settings.AntiSpam.MaxScore);
      XmlCFG.SetValue("AntiSpam.MinScore", Settings.AntiSpam.MinScore);

      #endregion

      #region Headers

      XmlCFG.SetValue("Headers.AddDelete", Settings.Headers.AddDelete);
      XmlCFG.SetValue("Headers.AddIgnore", Settings.Headers.AddIgnore);
      XmlCFG.SetValue("Headers.AddMatchedRules", Settings.Headers.AddMatchedRules);
      XmlCFG.SetValue("Headers.AddScore", Settings.Headers.AddScore);
      XmlCFG.SetValue("Headers.AddSpamCheckerVer", Settings.Headers.AddSpamCheckerVer);
      XmlCFG.SetValue("Headers.AddSpamMark", Settings.Headers.AddSpamMark);

      XmlCFG.SetValue("Headers.AddSubjStart", Settings.Headers.AddSubjStart);
      XmlCFG.SetValue("Headers.AddSubjStartText", Settings.Headers.AddSubjStartText);
      XmlCFG.SetValue("Headers.AddSubjEnd", Settings.Headers.AddSubjEnd);
      XmlCFG.SetValue("Headers.AddSubjEndText", Settings.Headers.AddSubjEndText);
      XmlCFG.SetValue("Headers.AddSubjDelete", Settings.Headers.AddSubjDelete);
      XmlCFG.SetValue("Headers.AddSubjIgnore", Settings.Headers.AddSubjIgnore);

      #endregion

      #region Filter

      XmlCFG.SetValue("Filter.Enabled", Settings.Filter.Enabled);
      XmlCFG.SetValue("Filter.FilterOrder", Settings.Filter.FilterOrder);

      XmlCFG.SetValue("Filter.White.Lists", Settings.Filter.White.Lists);
      XmlCFG.SetValue("Filter.White.WatchForChanges", Settings.Filter.White.WatchForChanges);

      XmlCFG.SetValue("Filter.Black.Lists", Settings.Filter.Black.Lists);
      XmlCFG.SetValue("Filter.Black.WatchForChanges", Settings.Filter.Black.WatchForChanges);
      XmlCFG.SetValue("Filter.Black.MsgMark", Settings.Filter.Black.MsgMark);

      XmlCFG.SetValue("Filter.Mailing.Lists", Settings.Filter.Mailing.Lists);
      XmlCFG.SetValue("Filter.Mailing.WatchForChanges", Settings.Filter.Mailing.WatchForChanges);

      XmlCFG.SetValue("Filter.DNSBL.ExtLog", Settings.Filter.DNSBL.ExtLog);
      XmlCFG.SetValue("Filter.DNSBL.MatchAll", Settings.Filter.DNSBL.MatchAll);
      XmlCFG.SetValue("Filter.DNSBL.MinMaxScoreEnabled", Settings.Filter.DNSBL.MinMaxScoreEnabled);
      XmlCFG.SetValue("Filter.DNSBL.MinScore", Settings.Filter.DNSBL.MinScore);
      XmlCFG.SetValue("Filter.DNSBL.MaxScore", Settings.Filter.DNSBL.MaxScore);
      XmlCFG.SetValue("Filter.DNSBL.HeaderCheck", Settings.Filter.DNSBL.HeaderCheck);

      XmlCFG.SetValue("Filter.URLBL.ExtLog", Settings.Filter.URLBL.ExtLog);
      XmlCFG.SetValue("Filter.URLBL.MatchAll", Settings.Filter.URLBL.MatchAll);
      XmlCFG.SetValue("Filter.URLBL.MinMaxScoreEnabled", Settings.Filter.URLBL.MinMaxScoreEnabled);
      XmlCFG.SetValue("Filter.URLBL.MinScore", Settings.Filter.URLBL.MinScore);
      XmlCFG.SetValue("Filter.URLBL.MaxScore", Settings.Filter.URLBL.MaxScore);

      XmlCFG.SetValue("Filter.Bayes.ExtLog", Settings.Filter.Bayes.ExtLog);
      XmlCFG.SetValue("Filter.Bayes.MaxWords", Settings.Filter.Bayes.MaxWords);
      XmlCFG.SetValue("Filter.Bayes.MinPriority", Settings.Filter.Bayes.MinPriority);
      XmlCFG.SetValue("Filter.Bayes.MinWords", Settings.Filter.Bayes.MinWords);
      XmlCFG.SetValue("Filter.Bayes.MinWordCount", Settings.Filter.Bayes.MinWordCount);
      XmlCFG.SetValue("Filter.Bayes.LearnSpam", Settings.Filter.Bayes.LearnSpam);
      XmlCFG.SetValue("Filter.Bayes.LearnHam", Settings.Filter.Bayes.LearnHam);

      XmlCFG.SetValue("Filter.Bayes.LearnMaxScore", Settings.Filter.Bayes.LearnMaxScore);

      XmlCFG.SetValue("Filter.Bayes.LearnSpamScore", Settings.Filter.Bayes.LearnSpamScore);
      XmlCFG.SetValue("Filter.Bayes.LearnSpamScoreValue", Settings.Filter.Bayes.LearnSpamScoreValue);

      XmlCFG.SetValue("Filter.Bayes.LearnHamScore", Settings.Filter.Bayes.LearnHamScore);
      XmlCFG.SetValue("Filter.Bayes.LearnHamScoreValue", Settings.Filter.Bayes.LearnHamScoreValue);

      XmlCFG.SetValue("Filter.Bayes.LearnSpamFromTo", Settings.Filter.Bayes.LearnSpamFromTo);
      XmlCFG.SetValue("Filter.Bayes.LearnSpamFrom", Settings.Filter.Bayes.LearnSpamFrom);
      XmlCFG.SetValue("Filter.Bayes.LearnSpamTo", Settings.Filter.Bayes.LearnSpamTo);

      XmlCFG.SetValue("Filter.Bayes.LearnHamFromTo", Settings.Filter.Bayes.LearnHamFromTo);
      XmlCFG.SetValue("Filter.Bayes.LearnHamFrom", Settings.Filter.Bayes.LearnHamFrom);
      XmlCFG.SetValue("Filter.Bayes.LearnHamTo", Settings.Filter.Bayes.LearnHamTo);

      XmlCFG.SetValue("Filter.Bayes.LearnLastSpamDir", Settings.Filter.Bayes.LearnLastSpamDir);
      XmlCFG.SetValue("Filter.Bayes.LearnLastHamDir", Settings.Filter.Bayes.LearnLastHamDir);
      XmlCFG.SetValue("Filter.Bayes.UndoLearnedOnly", Settings.Filter.Bayes.UndoLearnedOnly);
      XmlCFG.SetValue("Filter.Bayes.UndoCount", Settings.Filter.Bayes.UndoCount);

      #endregion

      return XmlCFG.SaveToFile(Config.UserDataPath + "Phalanx.ini");
    }

    /// <summary>
    /// Loads the applications statistics.
    /// </summary>
    public static bool LoadStatistics()
    {
      XmlAppSettings XmlCFG = new XmlAppSettings();
      XmlCFG.LoadFromFile(Config.UserDataPath + "Statistics.xml");

      Statistics.Messages.Total = XmlCFG.GetValueInt("Messages.Total", 0);
      Statistics.Messages.Spam = XmlCFG.GetValueInt("Messages.Spam", 0);
      Statistics.Messages.Ham = XmlCFG.GetValueInt("Messages.Ham", 0);
      Statistics.Messages.Ignored = XmlCFG.GetValueInt("Messages.Ignored", 0);
      Statistics.Messages.Deleted = XmlCFG.GetValueInt("Messages.Deleted", 0);

      Statistics.Headers.Total = XmlCFG.GetValueInt("Headers.Total", 0);
      Statistics.Headers.Spam = XmlCFG.GetValueInt("Headers.Spam", 0);
      Statistics.Headers.Ham = XmlCFG.GetValueInt("Headers.Ham", 0);
      Statistics.Headers.Ignored = XmlCFG.GetValueInt("Headers.Ignored", 0);
      Statistics.Headers.Deleted = XmlCFG.GetValueInt("Headers.Deleted", 0);

      Statistics.Bayes.Checked = XmlCFG.GetValueInt("Bayes.Checked", 0);
      Statistics.Bayes.AutoLearnedSpam = XmlCFG.GetValueInt("Bayes.AutoLearnedSpam", 0);
      Statistics.Bayes.AutoLearnedHam = XmlCFG.GetValueInt("Bayes.AutoLearnedHam", 0);

      // A missing key yields 0, which FromFileTimeUtc turns into 1601-01-01 UTC. SaveStatistics
      // then leaves the key out again, so this default survives a save and reload.
      Statistics.LastReset = DateTime.FromFileTimeUtc(XmlCFG.GetValueLong("LastReset", 0L));

      return true;
    }

    /// <summary>
    /// Saves the applications statistics.
    /// </summary>
    public static bool SaveStatistics()
    {
      XmlAppSettings XmlCFG = new XmlAppSettings();
      XmlCFG.CreateRootNode("Statistics");

      XmlCFG.SetValue("Messages.Total", Statistics.Messages.Total);
      XmlCFG.SetValue("Messages.Spam", Statistics.Messages.Spam);
      XmlCFG.SetValue("Messages.Ham", Statistics.Messages.Ham);
      XmlCFG.SetValue("Messages.Ignored", Statistics.Messages.Ignored);
      XmlCFG.SetValue("Messages.Deleted", Statistics.Messages.Deleted);

      XmlCFG.SetValue("Headers.Total", Statistics.Headers.Total);
      XmlCFG.SetValue("Headers.Spam", Statistics.Headers.Spam);
      XmlCFG.SetValue("Headers.Ham", Statistics.Headers.Ham);
      XmlCFG.SetValue("Headers.Ignored", Statistics.Headers.Ignored);
      XmlCFG.SetValue("Headers.Deleted", Statistics.Headers.Deleted);

      XmlCFG.SetValue("Bayes.Checked", Statistics.Bayes.Checked);
      XmlCFG.SetValue("Bayes.AutoLearnedSpam", Statistics.Bayes.AutoLearnedSpam);
      XmlCFG.SetValue("Bayes.AutoLearnedHam", Statistics.Bayes.AutoLearnedHam);

      // A never-reset value is either new DateTime(0), which is year 1, or the 1601 epoch that
      // LoadStatistics produces from 0. ToFileTimeUtc throws for dates before 1601, and a 1601
      // value carries no information, so only a real reset time is written.
      if (Statistics.LastReset.Year > 1601)
      {
        XmlCFG.SetValue("LastReset", Statistics.LastReset.ToFileTimeUtc());
      }

      return XmlCFG.SaveToFile(Config.UserDataPath + "Statistics.xml");
    }

    /// <summary>
    /// Resets the statistics.
    /// </summary>
    public static void ResetStatistics()
    {
      // The lock stops counters being updated during the reset. LastReset is taken in UTC to match
      // the UTC file time used when saving.
      Monitor.Enter(LockStatistics);
      #region Reset

      Statistics.Messages.Total = 0;
      Statistics.Messages.Spam = 0;
      Statistics.Messages.Ham = 0;
      Statistics.Messages.Ignored = 0;
      Statistics.Messages.Deleted = 0;

      Statistics.Headers.Total = 0;
      Statistics.Headers.Spam = 0;
      Statistics.Headers.Ham = 0;
      Statistics.Headers.Ignored = 0;
      Statistics.Headers.Deleted = 0;

      Statistics.Bayes.Checked = 0;
      Statistics.Bayes.AutoLearnedSpam = 0;
      Statistics.Bayes.AutoLearnedHam = 0;

      Statistics.LastReset = DateTime.UtcNow;

      #endregion
      Monitor.Exit(LockStatistics);
    }

    /// <summary>
    /// Copys the applications settings.
    /// </summary>
    public static void CopySettings(CSettings FromSettings, ref CSettings ToSettings)
    {
      ToSettings.LastOptionCategory = FromSettings.LastOptionCategory;
      ToSettings.StartMinimized = FromSettings.StartMinimized;
      ToSettings.ExitNoWarnMsg = FromSettings.ExitNoWarnMsg;
      ToSettings.Language = FromSettings.Language;

      ToSettings.Pop3Server.Port = FromSettings.Pop3Server.Port;
      ToSettings.Pop3Server.IPAddress = FromSettings.Pop3Server.IPAddress;
      // Both list fields are assigned by reference, so after the copy the two settings objects
      // share the same list instances.
      ToSettings.Pop3Server.IPAddressList = FromSettings.Pop3Server.IPAddressList;
      ToSettings.Pop3Server.AllowFromIPs = FromSettings.Pop3Server.AllowFromIPs;
      ToSettings.Pop3Server.AllowFromIPList = FromSettings.Pop3Server.AllowFromIPList;
      ToSettings.Pop3Server.RequestHeaderBeforeMessage = FromSettings.Pop3Server.RequestHeaderBeforeMessage;

      ToSettings.Pop3Client.UseAPOP = FromSettings.Pop3Client.UseAPOP;

      ToSettings.Logging.WriteTimesAsUtc = FromSettings.Logging.WriteTimesAsUtc;
      ToSettings.Logging.Server.MaxLogSizeKB = FromSettings.Logging.Server.MaxLogSizeKB;
      ToSettings.Logging.Server.MaxLogCount = FromSettings.Logging.Server.MaxLogCount;
      ToSettings.Logging.Server.Incoming = FromSettings.Logging.Server.Incoming;
      ToSettings.Logging.Server.Outgoing = FromSettings.Logging.Server.Outgoing;
      ToSettings.Logging.Server.Init = FromSettings.Logging.Server.Init;

      ToSettings.Logging.Client.MaxLogSizeKB = FromSettings.Logging.Client.MaxLogSizeKB;
      ToSettings.Logging.Client.MaxLogCount = FromSettings.Logging.Client.MaxLogCount;
      ToSettings.Logging.Client.Incoming = FromSettings.Logging.Client.Incoming;
      ToSettings.Logging.Client.Outgoing = FromSettings.Logging.Client.Outgoing;

      ToSettings.Logging.Message.MaxLogSizeKB = FromSettings.Logging.Message.MaxLogSizeKB;
      ToSettings.Logging.Message.MaxLogCount = FromSettings.Logging.Message.MaxLogCount;

      ToSettings.AntiSpam.SpamScore = FromSettings.AntiSpam.SpamScore;
      ToSettings.AntiSpam.HamScore = FromSettings.AntiSpam.HamScore;
      ToSettings.AntiSpam.MaxScore = FromSettings.AntiSpam.MaxScore;
      ToSettings.AntiSpam.MinScore = FromSettings.AntiSpam.MinScore;

      ToSettings.Headers.AddDelete = FromSettings.Headers.AddDelete;
      ToSettings.Headers.AddIgnore = FromSettings.Headers.AddIgnore;
      ToSettings.Headers.AddMatchedRules = FromSettings.Headers.AddMatchedRules;
      ToSettings.Headers.AddScore = FromSettings.Headers.AddScore;
      ToSettings.Headers.AddSpamCheckerVer = FromSettings.Headers.AddSpamCheckerVer;
      ToSettings.Headers.AddSpamMark = FromSettings.Headers.AddSpamMark;
      ToSettings.Headers.AddSubjStart = FromSettings.Headers.AddSubjStart;
      ToSettings.Headers.AddSubjStartText = FromSettings.Headers.AddSubjStartText;
      ToSettings.Headers.AddSubjEnd = FromSettings.Headers.AddSubjEnd;
      ToSettings.Headers.AddSubjEndText = FromSettings.Headers.AddSubjEndText;
      ToSettings.Headers.AddSubjDelete = FromSettings.Headers.AddSubjDelete;
      ToSettings.Headers.AddSubjIgnore = FromSettings.Headers.AddSubjIgnore;

      ToSettings.Filter.Enabled = FromSettings.Filter.Enabled;
      ToSettings.Filter.FilterOrder = FromSettings.Filter.FilterOrder;
      ToSettings.Filter.White.Lists = FromSettings.Filter.White.Lists;
      ToSettings.Filter.White.WatchForChanges = FromSettings.Filter.White.WatchForChanges;
      ToSettings.Filter.Black.Lists = FromSettings.Filter.Black.Lists;
      ToSettings.Filter.Black.WatchForChanges = FromSettings.Filter.Black.WatchForChanges;
      ToSettings.Filter.Black.MsgMark = FromSettings.Filter.Black.MsgMark;
      ToSettings.Filter.Mailing.Lists = FromSettings.Filter.Mailing.Lists;
      ToSettings.Filter.Mailing.WatchForChanges = FromSettings.Filter.Mailing.WatchForChanges;
      ToSettings.Filter.DNSBL.ExtLog = FromSettings.Filter.DNSBL.ExtLog;
      ToSettings.Filter.DNSBL.MatchAll = FromSettings.Filter.DNSBL.MatchAll;
      ToSettings.Filter.DNSBL.MinMaxScoreEnabled = FromSettings.Filter.DNSBL.MinMaxScoreEnabled;
      ToSettings.Filter.DNSBL.MinScore = FromSettings.Filter.DNSBL.MinScore;
      ToSettings.Filter.DNSBL.MaxScore = FromSettings.Filter.DNSBL.MaxScore;
      ToSettings.Filter.DNSBL.HeaderCheck = FromSettings.Filter.DNSBL.HeaderCheck;
      ToSettings.Filter.URLBL.ExtLog = FromSettings.Filter.URLBL.ExtLog;
      ToSettings.Filter.URLBL.MatchAll = FromSettings.Filter.URLBL.MatchAll;
      ToSettings.Filter.URLBL.MinMaxScoreEnabled = FromSettings.Filter.URLBL.MinMaxScoreEnabled;
      ToSettings.Filter.URLBL.MinScore = FromSettings.Filter.URLBL.MinScore;
      ToSettings.Filter.URLBL.MaxScore = FromSettings.Filter.URLBL.MaxScore;
      ToSettings.Filter.Bayes.ExtLog = FromSettings.Filter.Bayes.ExtLog;
      ToSettings.Filter.Bayes.MaxWords = FromSettings.Filter.Bayes.MaxWords;
      ToSettings.Filter.Bayes.MinPriority = FromSettings.Filter.Bayes.MinPriority;
      ToSettings.Filter.Bayes.MinWords = FromSettings.Filter.Bayes.MinWords;
      ToSettings.Filter.Bayes.MinWordCount = FromSettings.Filter.Bayes.MinWordCount;
      ToSettings.Filter.Bayes.LearnSpam = FromSettings.Filter.Bayes.LearnSpam;
      ToSettings.Filter.Bayes.LearnHam = FromSettings.Filter.Bayes.LearnHam;

      ToSettings.Filter.Bayes.LearnMaxScore = FromSettings.Filter.Bayes.LearnMaxScore;

      ToSettings.Filter.Bayes.LearnSpamScore = FromSettings.Filter.Bayes.LearnSpamScore;
      ToSettings.Filter.Bayes.LearnSpamScoreValue = FromSettings.Filter.Bayes.LearnSpamScoreValue;

      ToSettings.Filter.Bayes.LearnHamScore = FromSettings.Filter.Bayes.LearnHamScore;
      ToSettings.Filter.Bayes.LearnHamScoreValue = FromSettings.Filter.Bayes.LearnHamScoreValue;

      ToSettings.Filter.Bayes.LearnSpamFromTo = FromSettings.Filter.Bayes.LearnSpamFromTo;
      ToSettings.Filter.Bayes.LearnSpamFrom = FromSettings.Filter.Bayes.LearnSpamFrom;
      ToSettings.Filter.Bayes.LearnSpamTo = FromSettings.Filter.Bayes.LearnSpamTo;

      ToSettings.Filter.Bayes.LearnHamFromTo = FromSettings.Filter.Bayes.LearnHamFromTo;
      ToSettings.Filter.Bayes.LearnHamFrom = FromSettings.Filter.Bayes.LearnHamFrom;
      ToSettings.Filter.Bayes.LearnHamTo = FromSettings.Filter.Bayes.LearnHamTo;

      ToSettings.Filter.Bayes.UndoLearnedOnly = FromSettings.Filter.Bayes.UndoLearnedOnly;
      ToSettings.Filter.Bayes.UndoCount = FromSettings.Filter.Bayes.UndoCount;
    }

    /// <summary>
    /// Appends the entries of one list file to BWList without clearing it first, so the caller
    /// decides whether lists accumulate. Returns false only for a missing, unopenable or unreadable
    /// file. sErrorMessage is empty on success.
    /// </summary>
    public static bool AppendToBWList(string sFileName, ref List<string> BWList, out string sErrorMessage)
    {
      sErrorMessage = "";

      if (!File.Exists(sFileName))
      {
        sErrorMessage = "File \"" + sFileName + "\" not found.";
        return false;
      }

      StreamReader srFile;
      try
      {
        srFile = new StreamReader(sFileName);
      }
      catch
      {
        sErrorMessage = "File \"" + sFileName + "\" can't be opened.";
        return false;
      }

      try
      {
        string sCurLine;
        Int64 liLineCount = 0;
        while (!srFile.EndOfStream)
        {
          // Entries are trimmed and lowercased before any marker is added. Only the lines inside a
          // block comment skip the lowercasing, and those lines are discarded anyway.
          sCurLine = srFile.ReadLine().Trim().ToLower();
          liLineCount++;

          // ignore empty lines
          if (sCurLine.Length == 0) continue;

          // ignore comment lines
          if (sCurLine.StartsWith("//")) continue;
          if (sCurLine.StartsWith("#")) continue;
          if (sCurLine.StartsWith("'")) continue;

          // ignore multiline comment
          if (sCurLine.StartsWith("/*"))
          {
            if (sCurLine.Length > 2 && sCurLine.EndsWith("*/")) continue;
            while (!srFile.EndOfStream)
            {
              sCurLine = srFile.ReadLine().Trim();
              if (sCurLine.EndsWith("*/")) break;
            }
            continue;
          }

          // check for double quotes
          if (sCurLine.StartsWith("\"") && sCurLine.EndsWith("\""))
          {
            // remove double quotes from front and end
            sCurLine = sCurLine.Remove(0, 1);
            sCurLine = sCurLine.Remove(sCurLine.Length - 1, 1);

            if (sCurLine.StartsWith("*"))
              sCurLine = sCurLine.Remove(0, 1);   // remove wildcard
            else
              sCurLine = "\"" + sCurLine;         // bad file data: insert missing double quote

            if (sCurLine.EndsWith("*"))
              sCurLine = sCurLine.Remove(sCurLine.Length - 1, 1);   // remove wildcard
            else
              sCurLine += "\"";                   // bad file data: insert missing double quote

            // Lines that start with '#' are skipped as comments above, so a stored entry beginning
            // with '#' can only come from a quoted line.
            sCurLine = "#" + sCurLine;            // add char to distinguish later between normal & subject-rule
          }

          else
          {
            // remove angle brackets from front and end (and ev. from back to front)
            if (sCurLine.StartsWith("<")) sCurLine = sCurLine.Remove(0, 1);
            if (sCurLine.EndsWith(">")) sCurLine = sCurLine.Remove(sCurLine.Length - 1, 1);

            // fix special cases where '*' and '@' are used in front ord back of behind an address
            if (sCurLine.StartsWith("@")) sCurLine = "*" + sCurLine;
            if (sCurLine.EndsWith("@")) sCurLine += "*";

            // check for wildcard
            if (sCurLine.StartsWith("*"))
              sCurLine = sCurLine.Remove(0, 1);  // remove wildcard
            else
              sCurLine = "<" + sCurLine;         // bad file data: insert missing ex-bracket

            if (sCurLine.EndsWith("*"))
              sCurLine = sCurLine.Remove(sCurLine.Length - 1, 1);  // remove wildcard
            else
              sCurLine += ">";                   // bad file data: insert missing close-bracket
          }

          BWList.Add(sCurLine);
        }
      }
      catch
      {
        sErrorMessage = "The file \"" + sFileName + "\" can't be readed correctly.";
        return false;
      }
      finally
      {
        srFile.Close();
      }

      return true;
    }

    public static bool AppendAddrListToBWList(string sFileName, ref List<string> BWList, out string sErrorMessage)
    {
      sErrorMessage = "";

      if (!File.Exists(sFileName))
      {
        sErrorMessage = "File \"" + sFileName + "\" not found.";
        return false;
      }

      string[] sAdrrList;

      // convert file format to address list
      if (sFileName.EndsWith(".ldif", StringComparison.OrdinalIgnoreCase))
        sAdrrList = ExtractAddrsFromLDIF(sFileName).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
      else if (sFileName.EndsWith("_extr.txt", StringComparison.OrdinalIgnoreCase))
        sAdrrList = ExtractAddrsFromAddrList(sFileName).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
      else
        return HlpMain.AppendToBWList(sFileName, ref BWList, out sErrorMessage);

      // add address list to B/W list
      foreach (string sCurAddr in sAdrrList)
      {
        BWList.Add("<" + sCurAddr + ">");
      }

      return true;
    }

    public static bool LoadBLServerList(string sFileName, ref List<CBLServer> ServerList, out string sErrorMessage)
    {
      sErrorMessage = "";
      // The list is cleared before the file is checked, so a missing or unreadable file leaves it
      // empty, or holding only the lines read before the error.
      ServerList.Clear();

      if (!File.Exists(sFileName))
      {
        sErrorMessage = "File \"" + sFileName + "\" not found.";
        return false;
      }

      StreamReader srFile;
      try
      {
        srFile = new StreamReader(sFileName);
      }
      catch
      {
        sErrorMessage = "File \"" + sFileName + "\" can't be opened.";
        return false;
      }

      try
      {
        string[] sData;
        CBLServer NewServer;
        while (!srFile.EndOfStream)
        {
          string sCurLine = srFile.ReadLine().Trim();

          // ignore empty lines
          if (sCurLine.Length == 0) continue;

          // The format is active:server[:timeout[:score]]. Empty fields are dropped, so "1::500"
          // shifts 500 into the server position. Fields beyond the fourth end up in a fifth part
          // that is ignored. Example: "1:bl.example:500:50" gives Active=true, Timeout=500 and
          // Score=50.
          sData = sCurLine.Split(new char[] { ':' }, 5, StringSplitOptions.RemoveEmptyEntries);
          if (sData.Length < 2) continue; // bad file data; should't happen

          NewServer = new CBLServer();
          // Only the exact text "1" activates a server. Any other value leaves it inactive.
          NewServer.Active = sData[0] == "1";
          NewServer.Server = sData[1];
          if (sData.Length > 2)
            NewServer.Timeout = Fnc.StrToIntDef(sData[2], 250);
          else
            NewServer.Timeout = 250;
          if (sData.Length > 3)
            NewServer.Score = Fnc.StrToLongDef(sData[3], HlpMain.Score_Spam);
          else
            NewServer.Score = HlpMain.Score_Spam;
          ServerList.Add(NewServer);
        }
      }
      catch
      {
        sErrorMessage = "The file \"" + sFileName + "\" can't be readed correctly.";
        return false;
      }
      finally
      {
        srFile.Close();
      }

      return true;
    }

    /// <summary>
    /// Reloads objects from files.
    /// </summary>
    public static bool RefreshData()
    {
      string sErrorMessage;
      bool bFailed = false;

      // A watcher event sets only its own list flag. When any such flag is set, only the flagged
      // lists are reloaded, and rule sets, blocklist servers and rules stay as they are. At
      // startup all flags are false, so everything is loaded.
      bool bSingleLists = RefreshWhitelistsPending | RefreshMailinglistsPending | RefreshBlacklistsPending;

      #region RuleSets

      if (!bSingleLists)
      {
        RuleSets.Clear();
        if (!RuleSets.EnumRuleSets(Config.RuleSetsPath))
        {
          bFailed = true;
        }
      }

      #endregion

      #region Whitelists

      if (!bSingleLists || HlpMain.RefreshWhitelistsPending)
      {
        // The Refresh*lists methods return true on failure, the opposite of RefreshData, hence the
        // explicit comparison with true.
        if (RefreshWhitelists() == true)
          bFailed = true;
      }

      #endregion

      #region Mailinglists

      if (!bSingleLists || HlpMain.RefreshMailinglistsPending)
      {
        if (RefreshMailinglists() == true)
          bFailed = true;
      }

      #endregion

      #region Blacklists

      if (!bSingleLists || HlpMain.RefreshBlacklistsPending)
      {
        if (RefreshBlacklists() == true)
          bFailed = true;
      }

      #endregion

      #region DNSBL and URLBL

      if (!bSingleLists)
      {
        if (!LoadBLServerList(Config.UserDataPath + "DnsblServer.lst", ref DNSBL, out sErrorMessage))
        {
          SvrLog.WriteLine("ERROR: " + sErrorMessage);
          bFailed = true;
        }
        else
        {
          SvrLog.WriteLine("Init: DNSBL server list loaded successfully (S=" + DNSBL.Count + ").");
        }

        if (!LoadBLServerList(Config.UserDataPath + "UrlblServer.lst", ref URLBL, out sErrorMessage))
        {
          SvrLog.WriteLine("ERROR: " + sErrorMessage);
          bFailed = true;
        }
        else
        {
          SvrLog.WriteLine("Init: URLBL server list loaded successfully (S=" + URLBL.Count + ").");
        }
      }

      #endregion

      #region Rulesets

      if (!bSingleLists)
      {
        if (!Rules.CreateFilters(out sErrorMessage))
        {
          SvrLog.WriteLine("ERROR: " + sErrorMessage);
          bFailed = true;
        }
        else
        {
          // CreateFilters can succeed and still return a message. Such a message is logged as an
          // error but does not count as a failure.
          if (sErrorMessage == "")
          {
            SvrLog.WriteLine("Init: Internal Ruleset created successfully (R=" + Rules.Count() + ").");
          }
          else
          {
            SvrLog.WriteLine("ERROR: " + sErrorMessage);
          }
        }
      }

      #endregion

      return !bFailed;
    }

    /// <summary>
    /// Reload whitelists
    /// </summary>
    public static bool RefreshWhitelists()
    {
      string sErrorMessage;
      bool bFailed = false;

      #region Whitelist

      WhiteList.Clear();
      if (!AppendToBWList(Config.UserDataPath + "Whitelist.txt", ref WhiteList, out sErrorMessage))
      {
        SvrLog.WriteLine("ERROR: " + sErrorMessage);
        bFailed = true;
      }
      else
      {
        if (sErrorMessage == "")
        {
          SvrLog.WriteLine("Init: Whitelist loaded successfully (A=" + WhiteList.Count + ").");
        }
        else
        {
          SvrLog.WriteLine("ERROR: " + sErrorMessage);
        }
      }

      #endregion

      #region External Whitelists

      // Watchers are rebuilt on every refresh. A file is watched only when it loaded without error
      // and watching is enabled.
      WhiteMFSW.Clear();

      string[] sWLists = Settings.Filter.White.Lists.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
      if (sWLists.Length > 0)
      {
        string sCurLine;
        string sFilePath;
        foreach (string strSection in sWLists)
        {
          sCurLine = strSection;
          // Each entry has '|'-separated fields. Only entries whose first field is "1" are loaded,
          // and the second field is the file path.
          if (Fnc.StrPart(sCurLine, "|", 1) != "1") continue;   // 1 | R | FilePath | xDays | Filterindex ...
          sFilePath = Fnc.StrPart(sCurLine, "|", 2);
          if (!AppendAddrListToBWList(sFilePath, ref WhiteList, out sErrorMessage))
          {
            SvrLog.WriteLine("ERROR: " + sErrorMessage);
            bFailed = true;
            continue;
          }

          if (Settings.Filter.White.WatchForChanges)
            WhiteMFSW.Add(Fnc.GetFilePath(sFilePath), Fnc.GetFileName(sFilePath),
                          NotifyFilters.Size | NotifyFilters.LastWrite, new FileSystemEventHandler(ExternalWhitelistChanged));
        }

        SvrLog.WriteLine("Init: External whitelists added successfully (A=" + WhiteList.Count + ").");
      }

      #endregion

      RefreshWhitelistsPending = false;

      return bFailed;
    }

    /// <summary>
    /// External whitelist updated - set flags for RefreshData run
    /// </summary>
    private static void ExternalWhitelistChanged(object source, FileSystemEventArgs e)
    {
      // Only the flags are set here. The reload itself happens in CheckIdleStatus, and it is
      // deferred while connections are open.
      RefreshWhitelistsPending = true;
      RefreshDataPending = true;
      CheckIdleStatus(false, false, false);
    }

    /// <summary>
    /// Reload mailinglists
    /// </summary>
    public static bool RefreshMailinglists()
    {
      string sErrorMessage;
      bool bFailed = false;

      #region Mailinglist

      MailingList.Clear();
      if (!AppendToBWList(Config.UserDataPath + "MailingList.txt", ref MailingList, out sErrorMessage))
      {
        SvrLog.WriteLine("ERROR: " + sErrorMessage);
        bFailed = true;
      }
      else
      {
        if (sErrorMessage == "")
        {
          SvrLog.WriteLine("Init: Mailinglist loaded successfully (A=" + MailingList.Count + ").");
        }
        else
        {
          SvrLog.WriteLine("ERROR: " + sErrorMessage);
        }
      }

      #endregion

      #region External Mailinglists

      MailingMFSW.Clear();

      string[] sMLists = Settings.Filter.Mailing.Lists.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

      if (sMLists.Length > 0)
      {
        string sCurLine;
        string sFilePath;
        foreach (string strSection in sMLists)
        {
          sCurLine = strSection;
          if (Fnc.StrPart(sCurLine, "|", 1) != "1") continue;   // 1 | R | FilePath | xDays | Filterindex ...
          sFilePath = Fnc.StrPart(sCurLine, "|", 2);
          if (!AppendAddrListToBWList(sFilePath, ref MailingList, out sErrorMessage))
          {
            SvrLog.WriteLine("ERROR: " + sErrorMessage);
            bFailed = true;
            continue;
          }

          if (Settings.Filter.Mailing.WatchForChanges)
            MailingMFSW.Add(Fnc.GetFilePath(sFilePath), Fnc.GetFileName(sFilePath),
                          NotifyFilters.Size | NotifyFilters.LastWrite, new FileSystemEventHandler(ExternalMailinglistChanged));
        }

        SvrLog.WriteLine("Init: External mailinglists added successfully (A=" + MailingList.Count + ").");
      }

      #endregion

      RefreshMailinglistsPending = false;
      return bFailed;
    }

    /// <summary>
    /// External mailinglist updated - set flags for RefreshData run
    /// </summary>
    private static void ExternalMailinglistChanged(object source, FileSystemEventArgs e)
    {
      RefreshMailinglistsPending = true;
      RefreshDataPending = true;
      CheckIdleStatus(false, false, false);
    }

    /// <summary>
    /// Reload blacklists
    /// </summary>
    public static bool RefreshBlacklists()
    {
      string sErrorMessage;
      bool bFailed = false;

      #region Blacklist

      BlackList.Clear();
      if (!AppendToBWList(Config.UserDataPath + "Blacklist.txt", ref BlackList, out sErrorMessage))
      {
        SvrLog.WriteLine("ERROR: " + sErrorMessage);
        bFailed = true;
      }
      else
      {
        if (sErrorMessage == "")
        {
          SvrLog.WriteLine("Init: Blacklist loaded successfully (A=" + BlackList.Count + ").");
        }
        else
        {
          SvrLog.WriteLine("ERROR: " + sErrorMessage);
        }
      }

      #region External Blacklists

      BlackMFSW.Clear();

      string[] sBLists = Settings.Filter.Black.Lists.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
      if (sBLists.Length > 0)
      {
        string sCurLine;
        string sFilePath;
        foreach (string strSection in sBLists)
        {
          sCurLine = strSection;
          if (Fnc.StrPart(sCurLine, "|", 1) != "1") continue;   // 1 | R | FilePath | xDays | Filterindex ...
          sFilePath = Fnc.StrPart(sCurLine, "|", 2);
          if (!AppendAddrListToBWList(sFilePath, ref BlackList, out sErrorMessage))
          {
            SvrLog.WriteLine("ERROR: " + sErrorMessage);
            bFailed = true;
            continue;
          }

          if (Settings.Filter.Black.WatchForChanges)
            BlackMFSW.Add(Fnc.GetFilePath(sFilePath), Fnc.GetFileName(sFilePath),
                          NotifyFilters.Size | NotifyFilters.LastWrite, new FileSystemEventHandler(ExternalBlacklistChanged));
        }

        SvrLog.WriteLine("Init: External blacklists added successfully (A=" + BlackList.Count + ").");
      }

      #endregion

      #endregion

      RefreshBlacklistsPending = false;
      return bFailed;
    }

    /// <summary>
    /// External blacklist updated - set flags for RefreshData run
    /// </summary>
    private static void ExternalBlacklistChanged(object source, FileSystemEventArgs e)
    {
      RefreshBlacklistsPending = true;
      RefreshDataPending = true;
      CheckIdleStatus(false, false, false);
    }

    /// <summary>
    /// Checks if the application has to update its ressources in idle status.
    /// </summary>
    public static void CheckIdleStatus(bool bLogBackupCheck, bool bBayesUndoClean, bool bBayesUndoIgnoreFileCount)
    {
      // No work is done while any connection is open, and the pending flags stay set for a later
      // call. Callers therefore can't rely on a refresh having happened when this returns.
      if (Connection.GetConnectionCount() > 0) return;
      // IdleCheckInProgress is reset in the finally block, so the early returns below clear it as
      // well.
      ThreadPoolServer.IdleCheckInProgress = true;
      try
      {
        if (bLogBackupCheck)
        {
          #region Log Backups

          if (!LogBackupCheck())
          {
            ThreadPoolServer.Stop();
            // A failed log backup or pruning stops the POP3 server. The status shown is the only
            // notice of the failure.
            SetStatus(2, Lang.GetStr("Main.slStatus.LogBackupErr", "Die Protokolle konnten nicht gesichert werden."), StateIcon.Error);
            return;
          }

          #endregion
        }

        if (bBayesUndoClean)
        {
          #region Bayes Undo Clean

          CBayesCheck.BayesUndoCleanMessageStore(false, bBayesUndoIgnoreFileCount);
          SetStatus(101, "", StateIcon.None);

          #endregion
        }

        if (RefreshSettingsPending)
        {
          #region Settings

          // Port is the only setting compared here. A different port requires the listener to be
          // stopped before the copy and started afterwards.
          if (Settings.Pop3Server.Port != TempSettings.Pop3Server.Port)
          {
            // the POP3 server needs to be restarted
            ThreadPoolServer.Stop();
            CopySettings(TempSettings, ref Settings);
            UpdateSettings();
            SvrLog.WriteLine("Update: Settings have been updated successfully.");
            RefreshSettingsPending = false;
            ThreadPoolServer.Start();
          }
          else
          {
            // everything is set for the POP3 server
            CopySettings(TempSettings, ref Settings);
            UpdateSettings();
            SvrLog.WriteLine("Update: Settings have been updated successfully.");
            RefreshSettingsPending = false;
          }

          #endregion
        }

        if (RefreshDataPending)
        {
          #region RulesDat, Whitelists etc.

          // update data from files
          SetStatus(2, Lang.GetStr("Main.slStatus.FilterRefresh", "Filter werden neu geladen..."), StateIcon.Info);
          SvrLog.WriteLine("Update: Reloading filters...");
          Application.DoEvents();

          if (!RefreshData())
          {
            ThreadPoolServer.Stop();
            SetStatus(2, Lang.GetStr("Main.slStatus.FilterRefreshErr", "Fehler in der Filter-Konfiguration."), StateIcon.Error);
            // The flag is cleared even after a failure, so the refresh is not retried on every
            // idle check. The server stays stopped until a later refresh succeeds.
            RefreshDataPending = false;
            return;
          }
          // The server is started after every successful reload, including the partial reloads
          // triggered by watcher events.
          ThreadPoolServer.Start();
          RefreshDataPending = false;
          SvrLog.WriteLine("Update: Filters have been reloaded successfully.");
          SetStatus(2, Lang.GetStr("Main.slStatus.Ready", "Bereit."), StateIcon.OK);

          #endregion
        }

        if (RefreshBayesDBPending)
        {
          #region Update Bayes DB

          // update bayes db
          SetStatus(2, Lang.GetStr("Main.slStatus.BayesRefresh", "Bayes-Datenbank wird aktualisiert..."), StateIcon.Info);
          SvrLog.WriteLine("Update: Updating Bayes database...");
          Application.DoEvents();

          if (!BayesDB.UpdateDB(ref TempBayesDB))
          {
            SvrLog.WriteLine("ERROR: Bayes database can't be updated.");
            // The pending flag is cleared on failure as well, so the staged TempBayesDB is not
            // applied again automatically.
            RefreshBayesDBPending = false;
            return;
          }

          RefreshBayesDBPending = false;
          SvrLog.WriteLine("Update: Bayes database updated sucessfully (W=" + (BayesDB.BayesData.Count - 1) + ", S=" + BayesDB.BayesData[0].InSpam + ", H=" + BayesDB.BayesData[0].InHam + ").");
          SetStatus(102, "", StateIcon.None);
          SetStatus(2, Lang.GetStr("Main.slStatus.Ready", "Bereit."), StateIcon.OK);

          #endregion
        }
      }
      finally
      {
        ThreadPoolServer.IdleCheckInProgress = false;
      }
    }

    /// <summary>
    /// Update settings
    /// </summary>
    static void UpdateSettings()
    {
      SvrLog.WriteTimesAsUtc = Settings.Logging.WriteTimesAsUtc;
      PopLog.WriteTimesAsUtc = Settings.Logging.WriteTimesAsUtc;
      MsgLog.WriteTimesAsUtc = Settings.Logging.WriteTimesAsUtc;
    }

    /// <summary>
    /// Checks if logs should be backed up.
    /// </summary>
    private static bool LogBackupCheck()
    {
      // Without a log directory there is nothing to back up, and this counts as success.
      if (!Directory.Exists(Config.LogFilePath)) return true;

      #region Backup and Rewrite current logs
      // A backup is triggered once Length/1024 reaches the limit. Example: with MaxLogSizeKB=1024,
      // a log of 1,048,575 bytes gives 1023 and is kept, while 1,048,576 bytes gives 1024 and is
      // backed up.
      if (!(SvrLog.Length / 1024 < Settings.Logging.Server.MaxLogSizeKB))
      {
        if (!SvrLog.BackupAndRewrite()) return false;
      }
      if (!(PopLog.Length / 1024 < Settings.Logging.Client.MaxLogSizeKB))
      {
        if (!PopLog.BackupAndRewrite()) return false;
      }
      if (!(MsgLog.Length / 1024 < Settings.Logging.Message.MaxLogSizeKB))
      {
        if (!MsgLog.BackupAndRewrite()) return false;
      }
      #endregion

      SetStatus(2, Lang.GetStr("Main.slStatus.LogBackup", "Protokolle werden gesichert..."), StateIcon.Info);

      #region Backup Files in LogPath
      string[] sFiles;

      #region SvrLog
      // A MaxLogCount of -1 keeps every rotated file. A count of 0 deletes all files matching the
      // pattern.
      if (Settings.Logging.Server.MaxLogCount > -1)
      {
        sFiles = Fnc.GetFiles(Config.LogFilePath, "Server_*.log", SearchOption.TopDirectoryOnly);
        Array.Sort(sFiles);
        if (sFiles.Length > Settings.Logging.Server.MaxLogCount)
        {
          // The first (Length - MaxLogCount) names in sorted order are deleted. Example: 7 files
          // with MaxLogCount=5 deletes the first 2.
          for (int iCurFile = 0; iCurFile < (sFiles.Length - Settings.Logging.Server.MaxLogCount); iCurFile++)
          {
            // One failed delete stops the whole check with false, and CheckIdleStatus then stops
            // the server.
            try { File.Delete(sFiles[iCurFile]); }
            catch { return false; }
          }
        }
      }
      #endregion

      #region PopLog
      if (Settings.Logging.Client.MaxLogCount > -1)
      {
        sFiles = Fnc.GetFiles(Config.LogFilePath, "Client_*.log", SearchOption.TopDirectoryOnly);
        Array.Sort(sFiles);
        if (sFiles.Length > Settings.Logging.Client.MaxLogCount)
        {
          for (int iCurFile = 0; iCurFile < (sFiles.Length - Settings.Logging.Client.MaxLogCount); iCurFile++)
          {
            try { File.Delete(sFiles[iCurFile]); }
            catch { return false; }
          }
        }
      }
      #endregion

      #region MsgLog
      if (Settings.Logging.Message.MaxLogCount > -1)
      {
        sFiles = Fnc.GetFiles(Config.LogFilePath, "Message_*.log", SearchOption.TopDirectoryOnly);
        Array.Sort(sFiles);
        if (sFiles.Length > Settings.Logging.Message.MaxLogCount)
        {
          for (int iCurFile = 0; iCurFile < (sFiles.Length - Settings.Logging.Message.MaxLogCount); iCurFile++)
          {
            try { File.Delete(sFiles[iCurFile]); }
            catch { return false; }
          }
        }
      }
      #endregion

      #endregion

      SetStatus(2, Lang.GetStr("Main.slStatus.Ready", "Bereit."), StateIcon.OK);
      return true;
    }

    /// <summary>
    /// Converts a header name or instruction to a displayable name.
    /// </summary>
    public static string HeaderNameToDisplayName(string sHeaderName)
    {
      // Matching ignores case and surrounding blanks. Unknown names are returned unchanged.
      string sCheck = sHeaderName.Trim().ToUpper();

      if (sCheck == "FROM")
        return Lang.GetStr("RuleEdit.Headers.From", "Absender");
      else if (sCheck == "TO")
        return Lang.GetStr("RuleEdit.Headers.To", "Empfänger");
      else if (sCheck == "SUBJECT")
        return Lang.GetStr("RuleEdit.Headers.Subject", "Betreff");
      else if (sCheck == "SUBJTEXT")
        return Lang.GetStr("RuleEdit.Headers.SubjText", "Betreff und Text");
      else if (sCheck == "HTMLPART")
        return Lang.GetStr("RuleEdit.Headers.HtmlPart", "HTML-Quellcode");
      else if (sCheck == "HEADER")
        return Lang.GetStr("RuleEdit.Headers.Header", "Kopfdaten");
      else if (sCheck == "RAWMSG")
        return Lang.GetStr("RuleEdit.Headers.RawMsg", "Originalnachricht");
      else if (sCheck == "TEXT")
        return Lang.GetStr("RuleEdit.Headers.Text", "Text");
      else if (sCheck == "SPAMSUBJ")
        return Lang.GetStr("RuleEdit.Headers.SpamSubj", "Verfremdete Wörter im Betreff");
      else if (sCheck == "SPAMTEXT")
        return Lang.GetStr("RuleEdit.Headers.SpamText", "Verfremdete Wörter im Text");
      else if (sCheck == "SPAMSUBJTEXT")
        return Lang.GetStr("RuleEdit.Headers.SpamSubjText", "Verfremdete Wörter im Betreff und Text");
      else if (sCheck == "SUBJWORD")
        return Lang.GetStr("RuleEdit.Headers.SubjWord", "Wörter im Betreff");
      else if (sCheck == "TEXTWORD")
        return Lang.GetStr("RuleEdit.Headers.TextWord", "Wörter im Text");
      else if (sCheck == "SUBJTEXTWORD")
        return Lang.GetStr("RuleEdit.Headers.SubjTextWord", "Wörter im Betreff und Text");
      else
        return sHeaderName;
    }

    /// <summary>
    /// Converts a displayable name to a header name or instruction.
    /// </summary>
    public static string DisplayNameToHeader(string sDisplayName)
    {
      string sCheck = sDisplayName.Trim();

      // Matching compares the exact localized texts, so it round-trips with
      // HeaderNameToDisplayName only under the same loaded language. Unknown names are returned
      // unchanged.
      if (sCheck == Lang.GetStr("RuleEdit.Headers.From", "Absender"))
        return "From";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.To", "Empfänger"))
        return "To";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.Subject", "Betreff"))
        return "Subject";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.SubjText", "Betreff und Text"))
        return "SubjText";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.HtmlPart", "HTML-Quellcode"))
        return "HtmlPart";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.Header", "Kopfdaten"))
        return "Header";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.RawMsg", "Originalnachricht"))
        return "RawMsg";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.Text", "Text"))
        return "Text";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.SpamSubj", "Verfremdete Wörter im Betreff"))
        return "SpamSubj";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.SpamText", "Verfremdete Wörter im Text"))
        return "SpamText";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.SpamSubjText", "Verfremdete Wörter im Betreff und Text"))
        return "SpamSubjText";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.SubjWord", "Wörter im Betreff"))
        return "SubjWord";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.TextWord", "Wörter im Text"))
        return "TextWord";
      else if (sCheck == Lang.GetStr("RuleEdit.Headers.SubjTextWord", "Wörter im Betreff und Text"))
        return "SubjTextWord";
      else
        return sDisplayName;
    }

    public static string ExtractAddrsFromLDIF(string sFileName)
    {
      StringBuilder sbResult = new StringBuilder();
      string sFileData = Fnc.LoadTextFile(sFileName).ToLower();
      // The split is on '\n' only, so each line may keep a trailing '\r', which the Trim below
      // removes. Only lines starting with "mail: ", including the space, are used.
      foreach (string strLine in sFileData.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
      {
        if(strLine.StartsWith("mail: ", StringComparison.OrdinalIgnoreCase))
          sbResult.AppendLine(Fnc.StrMid(strLine, 6).Trim());
      }
      return sbResult.ToString();
    }

    public static string ExtractAddrsFromAddrList(string sFileName)
    {
      string sAdrrList = Fnc.LoadTextFile(sFileName).ToLower();
      sAdrrList = Fnc.ExtractEMailAddrs(sAdrrList, true).Trim();
      sAdrrList = sAdrrList.Trim(new char[] {'<', '>'});
      string[] sAddrs = sAdrrList.Split(new string[] { "><" }, StringSplitOptions.RemoveEmptyEntries);
      List<string> AddrList = new List<string>();
      foreach (string item in sAddrs)
      {
        // Duplicates are dropped while the order of first appearance is kept.
        if (AddrList.IndexOf(item) == -1)
          AddrList.Add(item);
      }
      StringBuilder result = new StringBuilder();
      foreach (string item in AddrList)
      {
        result.AppendLine(item);
      }
      return result.ToString();
    }

    public static class StateIcon
    {
      public static int None = -1;
      public static int Info = 0;
      public static int Warn = 1;
      public static int Error = 2;
      public static int Stop = 3;
      public static int OK = 4;
    }

    public static class LogFileType
    {
      public static int Server = 0;
      public static int Client = 1;
      public static int Message = 2;
    }

    public static void AddToComboList(ComboBox cbCombo, string sString, int iMaxItems)
    {
      // An empty string leaves the list untouched.
      if (String.IsNullOrEmpty(sString)) {
        return;
      }
      // The most recent entry moves to the top, and items beyond iMaxItems are dropped from the
      // end. Example: with items [a,b,c] and a maximum of 3, adding b gives [b,a,c] and adding d
      // gives [d,b,a].
      int iCurItemPos = cbCombo.Items.IndexOf(sString);
      if (iCurItemPos > -1)
        cbCombo.Items.RemoveAt(iCurItemPos);
      cbCombo.Items.Insert(0, sString);
      if (cbCombo.Items.Count > iMaxItems)
      {
        for (int iCount = cbCombo.Items.Count; iCount > iMaxItems; iCount--)
        {
          cbCombo.Items.RemoveAt(iCount - 1);
        }
      }
      cbCombo.Text = sString;
      cbCombo.SelectAll();
    }
    #endregion
  }
}
