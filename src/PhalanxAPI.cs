/*
 * Defines the contract between Phalanx and a plug-in. The plug-in implements IPlugin and receives
 * an IPhalanx through its Phalanx property. Through that interface it asks for program data by
 * numeric id, and for fields of the message being parsed by string id, passing back the Parser
 * object it was handed. For each rule, ProcessMessage gets a CRuleParam and fills a CRuleResult.
 */
using System;
using System.Windows.Forms;

namespace PhalanxAPI
{
    /// <summary>
    /// Schnittstelle, die ein Plugin implementiert (Phalanx sucht sie als "PhalanxAPI.IPlugin")
    /// </summary>
    public interface IPlugin : IDisposable
    {
        IPhalanx Phalanx { get; set; }
        int Initialize(ref string sErrorMessage);
        int Configure(IWin32Window owner);
        string GetPluginDataString(int DataId);
        long GetPluginDataLong(int DataId);
        bool GetPluginDataBool(int DataId);
        /// <summary>
        /// Result is passed by reference, so an implementation may replace a null result with a new
        /// CRuleResult, as the sample word filter does.
        /// </summary>
        bool ProcessMessage(object Parser, CRuleParam Param, ref CRuleResult Result);
    }

    /// <summary>
    /// Schnittstelle, die Phalanx den Plugins uebergibt
    /// </summary>
    public interface IPhalanx
    {
        string GetPhalanxDataString(int DataId);
        long GetPhalanxDataLong(int DataId);
        bool GetPhalanxDataBool(int DataId);
        string GetMsgDataString(object Parser, string DataId);
        long GetMsgDataLong(object Parser, string DataId);
    }

    public class CRuleParam
    {
        public string RuleName;
        public string RuleOptions;
        public string RuleComment;
        public long TotalScore;
        public long RuleScore;
        public bool IsFullMessage;
    }

    public class CRuleResult
    {
        public long Score;
        public string Options;
        public string Comment;
        public string LogOutput;
        public string ErrorText;
        public string Message;
        public bool IsError;
    }

    public static class PluginState
    {
        public const int STATE_NORMAL = 0;
    }
}
