/*
 * Scores one mail message against the ordered rule list in HlpMain.Rules and decides whether it is
 * spam, ham or neither. ProcessMessage loads the text into the shared MsgParser and walks every
 * rule. It hands each one, by the first option letter, to ProcessInternalRule,
 * ProcessRegExpressionRule, ProcessSimpleStringRule or a plugin, and joins the results of rules
 * linked with '&' or '?'. Matches add to the score in a CRuleMgrResult and can set delete or
 * ignore marks, force a verdict or stop the loop. For full messages the score and the last Bayes
 * score then decide what the temporary Bayes database learns, undo data may be saved and SetStatus
 * is raised. The parser, the per-message CBayesCheck and the last Bayes score are instance state,
 * so one instance works on one message at a time.
 */
namespace Phalanx;

#region USING DIRECTIVES

using System;
using System.IO;
using System.Web;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Threading;
using System.Drawing;
using System.Collections.Generic;

using PhalanxAPI;

#endregion

/// <summary>
/// Carries per-message state between ProcessMessage and ProcessInternalRule: the BAYES rule writes
/// privLastBayesScore, and ProcessMessage reads it after the rule loop when it decides whether and
/// how the message is learned.
/// </summary>
class RuleMgr
{
    /// <summary>
    /// Raised once at the end of each full-message run with label id 101, no text and no icon. It
    /// is invoked without a null check, so a handler must be attached before full messages are
    /// processed; otherwise the call throws and the outer catch in ProcessMessage logs a processing
    /// failure.
    /// </summary>
    public event SetStatusDelegate SetStatus;

    /// <summary>
    /// Created once and reloaded for every message. Every rule reads message fields from it, and a
    /// plugin that returns a new message text causes it to be reloaded in the middle of the rule
    /// loop.
    /// </summary>
    private MsgParser  privParser    = null;
    /// <summary>
    /// Replaced at the start of every ProcessMessage call and built on the parser as loaded then.
    /// The BAYES rule scores with it, and the learning step after the loop writes its words and
    /// undo data.
    /// </summary>
    private CBayesCheck privBayesCheck = null;
    /// <summary>
    /// Scaled score of the last BAYES rule of the current message, or HlpMain.Score_BayesNone when
    /// no BAYES rule gave a non-negative score. It is reset per message and is compared against the
    /// learn-from-range settings.
    /// </summary>
    private long privLastBayesScore  = HlpMain.Score_BayesNone;

    /// <summary>
    /// Only the parser is built here; the Bayes checker depends on the loaded message and is
    /// therefore built inside ProcessMessage.
    /// </summary>
    public
    RuleMgr()
    {
        privParser = new MsgParser();
    }


    /// <summary>
    /// Runs the whole rule list over sMessage, appends a readable trace to sLog and fills Result.
    /// bIsTOP true means only headers are present (plugins get IsFullMessage = !bIsTOP): rules
    /// flagged 'M' are skipped, several internal tests return false, and no learning takes place.
    /// Returns false only when the parser cannot load the message, at the start or after a plugin
    /// swaps the text. Exceptions inside the loop are logged and still lead to true with whatever
    /// Result had reached. sMessage is by reference because a plugin may replace it.
    /// </summary>
    public
    bool ProcessMessage(ref string sMessage, bool bIsTOP, ConnectionInfo ConInfo, ref string sLog, out CRuleMgrResult Result)
    {
        DateTime   timeStart = DateTime.Now;

        // Assigned before the load so the out parameter is set even when the method returns false
        // on the next line.
        Result = new CRuleMgrResult();

        // On a failed load nothing is written to sLog and Result stays empty.
        if (!privParser.LoadFromString(sMessage))
            return false;
    
        privParser.SetConnectionInfo(ConInfo);

        sLog += "  Sender:  " + privParser.GetDataStr("From") + "\r\n";
        sLog += "  To:      " + privParser.GetDataStr("To") + "\r\n";
        sLog += "  Subject: " + privParser.GetDataStr("Subject") + "\r\n";
        sLog += "  Date:    " + privParser.GetDataStr("Date:") + "\r\n";
        sLog += "  Msg-Id:  " + privParser.GetDataStr("MsgId") + "\r\n";

        CRules.CRuleRecord Rule;
        string             sData;
        string             sRuleLog;
        // Connect letter of the previous rule: ' ' means no link, '&' an AND link and '?' an OR
        // link to the next rule. It is updated by evaluated rules and by rules skipped through the
        // '&' test; rules left through the other continue statements (M/K flags, plugin problems,
        // bad type letter) do not change it.
        char               cLastConnect          = ' ';
        long               lScore                = 0;
        long               lScore2               = 0;
        bool               bResult;
        // Learning decision: 1 learns the message as spam, -1 as ham, 0 leaves the choice to the
        // score and Bayes-range tests after the loop.
        int                iBayesAutoLearnResult = 0;
        // Cleared when an H, S or limit rule ends the loop while its matching Learn setting is
        // off; while true, the score thresholds after the loop may still choose a direction.
        bool               bBayesAutoLearn       = true;
        // Running truth value of the current chain of linked rules, or the result of the single
        // rule when it has no link.
        bool               bCombinedResult       = false;
        // True while a chain is open, so the match log says Connected instead of the rule type;
        // cleared after a match and whenever a standalone rule is evaluated.
        bool               bCombinedIsValid      = false;

        // A fresh checker for every message, built on the parser as just loaded; the last Bayes
        // score is reset with it so nothing leaks from the previous message.
        privBayesCheck = new CBayesCheck(privParser);
        privLastBayesScore = HlpMain.Score_BayesNone;

        try
        {
            // Rules run strictly in list order, because chains, the running-score test ISSCORE and
            // the break conditions all depend on what earlier rules did.
            for (int j=0; j<HlpMain.Rules.Count(); j++)
            {
                Rule = HlpMain.Rules.GetRule(j);

                // Options holds the rule type (I, R, S or P) at index 0, and every flag is
                // searched from index 1, so the type letter is never read as a flag: a leading 'S'
                // marks a simple rule while a later 'S' marks spam. Char searches are
                // case-sensitive, so 'M' and 'm' are different flags. Options and RuleComment are
                // local copies because a plugin can rewrite both for this run.
                string Options       = Rule.Options;
                string RuleComment   = Rule.Comment;

                // Check if rule must only be processed for full messages
                if (bIsTOP && (Options.IndexOf('M', 1) > 0))
                    continue;

                // Check if rule must only be processed for headers
                if (!bIsTOP && (Options.IndexOf('K', 1) > 0))
                    continue;

                // Skip rule if connected to previous one and that was false.
                if (cLastConnect=='&' && !bCombinedResult)
                {
                    // After an '&' link whose chain is already false this rule cannot change the
                    // outcome. Its own Connect is still recorded, so a run of '&' rules is skipped
                    // to its end, a ' ' ends the chain without a match, and a following '?' link
                    // is evaluated again.
                    cLastConnect = Rule.Connect;
                    continue;
                }

                // Cleared for each rule so that a rule that fails or does not match adds nothing.
                sRuleLog               = "";
                lScore                 = 0;
                bResult                = false;

                // Internal rules supply their own score through lScore2, either Rule.Score or the
                // scaled Bayes value, instead of reading Rule.Score here.
                if (Options.IndexOf('I')==0)
                {
                    // Internal rule
                    sData = privParser.GetDataStr(Rule.Header);

                    // Result.Score is the total of earlier matches, which the ISSCORE internal
                    // test compares against.
                    bResult = ProcessInternalRule(Rule, bIsTOP, Result.Score, out lScore2, out sRuleLog);

                    if (sRuleLog != "")
                        sLog += sRuleLog;

                    // The helpers report failure by starting their log with "ERROR: ". Negation
                    // and scoring are then skipped, bResult stays false as returned and lScore
                    // stays 0.
                    if (!sRuleLog.StartsWith("ERROR: ", StringComparison.OrdinalIgnoreCase))
                    {
                        // Rule will be negated.
                        if (Options.IndexOf('N', 1) > 0)
                            bResult = !bResult;

                        // Get score if rule is true (or if negated the score if rule is false)
                        if (!bResult)
                            lScore2 = 0;

                        // lScore is still 0 here, so this sets it to lScore2. Example: a negated
                        // rule with score 20 whose test fails ends up true with lScore 20; if its
                        // test succeeds, negation makes it false and the 20 is dropped.
                        lScore += lScore2;
                    }
                }
                else if (Options.IndexOf('R')==0)
                {
                    // RegExp
                    sData = privParser.GetDataStr(Rule.Header);

                    // The field named by Rule.Header is matched against Rule.Rule as the pattern;
                    // negation and scoring then follow the same steps as for simple rules.
                    bResult = ProcessRegExpressionRule(Rule, sData, out sRuleLog);

                    if (sRuleLog != "")
                        sLog += sRuleLog;

                    if (!sRuleLog.StartsWith("ERROR: ", StringComparison.OrdinalIgnoreCase))
                    {
                        // Rule will be negated.
                        if (Options.IndexOf('N', 1) > 0)
                            bResult = !bResult;

                        // Get score if rule is true
                        if (bResult)
                            lScore = Rule.Score;
                    }
                }
                else if (Options.IndexOf('S')==0)
                {
                    // Simple String
                    sData = privParser.GetDataStr(Rule.Header);

                    // Same flow as a regular expression rule, but with a plain string comparison
                    // of the field named by Rule.Header.
                    bResult = ProcessSimpleStringRule(Rule, sData, out sRuleLog);

                    if (sRuleLog != "")
                        sLog += sRuleLog;

                    if (!sRuleLog.StartsWith("ERROR: ", StringComparison.OrdinalIgnoreCase))
                    {
                        // Rule will be negated.
                        if (Options.IndexOf('N', 1) > 0)
                            bResult = !bResult;

                        // Get score if rule is true
                        if (bResult)
                            lScore = Rule.Score;
                    }
                }
                else if (Options.IndexOf('P')==0)
                {
                    // Plugin...
                    CPluginRecord oPlugin = HlpMain.Plugins.GetPlugin(Rule.Header);

                    // A missing, inactive or not-normal plugin skips the rule silently and leaves
                    // cLastConnect and the chain state as they were.
                    if (oPlugin == null)
                        continue;

                    if (!oPlugin.IsActive)
                        continue;

                    if (oPlugin.State != PluginState.STATE_NORMAL)
                        continue;

                    // Param describes the rule for the plugin. Result2 is pre-filled with the
                    // rule's own score, options and comment, so a plugin that leaves them alone
                    // keeps those values.
                    CRuleParam Param  = new CRuleParam();
                    CRuleResult Result2 = new CRuleResult();

                    Param.RuleName = Rule.Rule;
                    Param.TotalScore = Result.Score;
                    Param.RuleOptions = Fnc.StrMid(Options, 1);
                    // Fnc.StrPart with index 2 selects the comment text given to the plugin; index
                    // 1 is kept when the plugin returns its own comment below.
                    Param.RuleComment = Fnc.StrPart(RuleComment, " ", 2);
                    Param.IsFullMessage = !bIsTOP;
                    Param.RuleScore = Rule.Score;

                    Result2.Score = Rule.Score;
                    Result2.Options = Param.RuleOptions;
                    Result2.Comment = Fnc.StrPart(RuleComment, " ", 2);
                    Result2.LogOutput = "";
                    Result2.IsError = false;
                    Result2.ErrorText = "";
                    Result2.Message = null;

                    // The plugin gets the shared parser and may change any field of Result2. Its
                    // return value is the rule result; plugin rules have no 'N' negation.
                    bResult = oPlugin.Instance.ProcessMessage(privParser, Param, ref Result2);

                    // A plugin error logs its text and skips the rule without touching the score
                    // or the chain state.
                    if (Result2.IsError)
                    {
                        sLog += "ERROR: Rule \"" + Rule.Header + "\" [" + RuleComment + "] reports: \"" + Result2.ErrorText + "\".\r\n";
                        continue;
                    }

                    // Score, options, comment and message from the plugin only take effect when it
                    // reports a match.
                    if (bResult)
                    {
                        lScore = Result2.Score;
                        // Rebuilding Options with a leading 'P' means the action flags checked
                        // after a match (+X, -X, +Z, -Z, A, F, H, S) come from the plugin's
                        // returned options for this run.
                        Options = "P" + Result2.Options;
                        if (Result2.Comment.Length > 0)
                        {
                            // The match log keeps the first part of the rule comment and takes the
                            // plugin's comment as the rest.
                            RuleComment = Fnc.StrPart(RuleComment, " ", 1) + " " + Result2.Comment;
                        }

                        if (!String.IsNullOrEmpty(Result2.Message))
                        {
                            // A plugin may replace the message text. The shared parser is reloaded
                            // so later rules see the new text; if the reload fails, ProcessMessage
                            // returns false and Result keeps the values reached so far.
                            sMessage = Result2.Message;
                            if (!privParser.LoadFromString(sMessage))
                                return false;
                        }
                    }

                    // Plugin log text is appended whether or not the plugin matched.
                    if (Result2.LogOutput.Length > 0)
                        sLog += Result2.LogOutput.Trim() + "\r\n";
                }
                else
                {
                    // A type letter other than I, R, S or P logs an error and skips the rule
                    // without changing the chain state.
                    sLog += "ERROR: Rule \"" + Rule.Header + "\" [" + RuleComment + "] has an invalid search option!\r\n";
                    continue;
                }

                // Remember if not connected but will be. Reset after evaluate rule.
                if (cLastConnect==' ' && Rule.Connect!=' ')
                {
                    // This rule opens a chain, so its own result seeds the combined value.
                    bCombinedResult  = bResult;
                    bCombinedIsValid = true;
                }
                else if (cLastConnect==' ' && Rule.Connect==' ')
                {
                    // A rule with no link on either side is standalone, so the Connected label
                    // must not be used for it.
                    bCombinedIsValid = false;
                }

                // If rule starts a connection or is in one connect result with old result.
                if (cLastConnect!=' ')
                {
                    // Inside a chain the score is always the current rule's Rule.Score, replacing
                    // any value computed above. Only the rule that ends the chain (Connect ' ')
                    // can score, so a chain adds the score of its last rule. Example: A (score 10,
                    // Connect '&') and B (score 30, Connect ' '), both true, add 30, not 40.
                    lScore = Rule.Score;
                
                    // With an AND link, one false rule makes the whole chain false.
                    if (cLastConnect=='&')
                    {
                        if (!bResult)
                            bCombinedResult = false;
                    }
                    // With an OR link, one true rule makes the chain true, even when earlier rules
                    // were false.
                    if (cLastConnect=='?')
                    {
                        if (bResult)
                            bCombinedResult = true;
                    }
                }

                // No connection? -> Score and continue
                if (cLastConnect==' ' && Rule.Connect==' ')
                    bCombinedResult = bResult;

                // Rule was true. Get the values.
                if (bCombinedResult && Rule.Connect==' ')
                {
                    // Reached only at the end of a chain or for a standalone rule whose combined
                    // result is true.
                    sLog += "Match: ";

                    if (bCombinedIsValid)
                    {
                        sLog += "Connected";
                    }
                    else
                    {
                        if (Options.IndexOf('I')==0)
                            sLog += "Intern";
                        if (Options.IndexOf('S')==0)
                            sLog += "Simple";
                        if (Options.IndexOf('R')==0)
                            sLog += "RegExp";
                        if (Options.IndexOf('P')==0)
                            sLog += "Plugin";
                    }
                    
                    // Matched rule names are joined by newlines; the trailing newline is trimmed
                    // when the method ends.
                    Result.MatchedRules += Rule.Name + "\n";

                    sLog += " rule \"" + Rule.Name + "\" [" + Rule.Header + "] (" + RuleComment + "), score: " + lScore + ".\r\n";

                    // Reset for next run
                    Result.Score += lScore;
                    // The score is added before the action flags, so F, H, S and the limit checks
                    // see a total that already includes this rule.
                    Result.MatchedCount++;
                    bCombinedIsValid = false;

                    // Change header now or later?
                    if (Options.IndexOf("+X", 1) > 0)
                    {
                        // +X sets the delete mark only if it is not set yet, and DeleteIgnoreRule
                        // then holds this rule's name. +Z writes the same field, so it names
                        // whichever rule last set either mark.
                        if (Result.DeleteMark == false)
                        {
                            Result.DeleteMark       = true;
                            Result.DeleteIgnoreRule = Rule.Name;
                            sLog += "Header \"X-Phalanx-Action: DELETE\" added by last rule.\r\n";
                        }
                    }
                    // -X clears the delete mark but leaves DeleteIgnoreRule as it was.
                    if (Options.IndexOf("-X", 1) > 0)
                    {
                        if (Result.DeleteMark == true)
                        {
                            Result.DeleteMark = false;
                            sLog += "Header \"X-Phalanx-Action: DELETE\" removed by last rule.\r\n";
                        }
                    }
                    // +Z works like +X, but for the ignore mark.
                    if (Options.IndexOf("+Z", 1) > 0)
                    {
                        if (Result.IgnoreMark == false)
                        {
                            Result.IgnoreMark       = true;
                            Result.DeleteIgnoreRule = Rule.Name;
                            sLog += "Header \"X-Phalanx-Action: IGNORE\" added by last rule.\r\n";
                        }
                    }
                    if (Options.IndexOf("-Z", 1) > 0)
                    {
                        if (Result.IgnoreMark == true)
                        {
                            Result.IgnoreMark = false;
                            sLog += "Header \"X-Phalanx-Action: IGNORE\" removed by last rule.\r\n";
                        }
                    }

                    // Change Anti-Spam Score?
                    // Rule may be break the filtering process
                    if (Options.IndexOf('A', 1) > 0)
                    {
                        // 'A' ends the loop before the F, H, S and limit checks of this rule, and
                        // the learning decision stays as it was.
                        sLog += "Processing aborted by last rule.\r\n";
                        break;
                    }
                    else if (Options.IndexOf('F', 1) > 0)
                    {
                        // F replaces the total by this rule's score after that score was already
                        // added. Example: total 40 and lScore 10 gives 50 first, then the log
                        // reads "from 50 to 10" and the total becomes 10.
                        sLog += "Score is changed by last rule from " + Result.Score +
                                " to " + lScore + ".\r\n";
                        Result.Score = lScore;
                    }

                    if (Options.IndexOf('H', 1) > 0)
                    {
                        // H forces the total to 0 and the ham mark and ends the loop. The message
                        // is learned as ham only when LearnHam is set; otherwise learning is
                        // turned off for the score thresholds, though the Bayes-range tests can
                        // still turn it on.
                        sLog += "Message marked as HAM by last rule (score was " + Result.Score + ").\r\n";
                        Result.Score      = 0;
                        Result.SpamMark   = CBayesCheck.SPAMMARK_HAM;

                        // Check if we must learn this message.
                        if (HlpMain.Settings.Filter.Bayes.LearnHam)
                        {
                            iBayesAutoLearnResult = -1;
                            bBayesAutoLearn       = true;
                        }
                        else
                        {
                            bBayesAutoLearn = false;
                        }
                        break;
                    }
                    else if (Options.IndexOf('S', 1) > 0)
                    {
                        // 'S' acts here only because the search starts at index 1, so the type
                        // letter of a simple rule never triggers it. It forces a total of 100 and
                        // the spam mark, and LearnSpam controls learning.
                        sLog += "Message marked as SPAM by last rule (score was " + Result.Score + ").\r\n";
                        Result.Score      = 100;
                        Result.SpamMark   = CBayesCheck.SPAMMARK_SPAM;
                
                        // Check if we must learn this message.
                        if (HlpMain.Settings.Filter.Bayes.LearnSpam)
                        {
                            iBayesAutoLearnResult = 1;
                            bBayesAutoLearn       = true;
                        }
                        else
                        {
                            bBayesAutoLearn = false;
                        }
                        break;
                    }

                    // Abort if limits are reached
                    if (HlpMain.Settings.AntiSpam.MaxScore > 0)
                    {
                        // Limits are checked only after a match, and a MaxScore of 0 or less turns
                        // this check off. Example: with MaxScore 50, a total of 45 plus a match
                        // worth 10 reaches 55 and ends the loop.
                        if (Result.Score >= HlpMain.Settings.AntiSpam.MaxScore)
                        {
                            sLog += "Message reached the maximum score of " + Result.Score +", processing aborted.\r\n";

                            // Check if we must learn this message.
                            if (HlpMain.Settings.Filter.Bayes.LearnMaxScore)
                            {
                                iBayesAutoLearnResult = 1;
                                bBayesAutoLearn       = true;
                            }
                            else
                            {
                                bBayesAutoLearn = false;
                            }
                            break;
                        }
                    }

                    if (HlpMain.Settings.AntiSpam.MinScore < 0)
                    {
                        // A MinScore of 0 or more turns this check off. Reaching it ends the loop
                        // and learns ham under the same LearnMaxScore setting as the maximum
                        // check.
                        if (Result.Score <= HlpMain.Settings.AntiSpam.MinScore)
                        {
                            sLog += "Message reached the minimum score of " + Result.Score +", processing aborted.\r\n";
                    
                            // Check if we must learn this message.
                            if (HlpMain.Settings.Filter.Bayes.LearnMaxScore)
                            {
                                iBayesAutoLearnResult = -1;
                                bBayesAutoLearn       = true;
                            }
                            else
                            {
                                bBayesAutoLearn = false;
                            }
                            break;
                        }
                    }
                }

                // Recorded for the next rule's chain handling; a break above skips this, which
                // does not matter because the loop ends.
                cLastConnect  = Rule.Connect;
            } // for j

            // The thresholds apply after any H or S verdict and may change it. Ham is tested
            // second, so when both thresholds hold the ham mark wins; when neither holds, the mark
            // from the loop (or 0) stays.
            if (Result.Score >= HlpMain.Settings.AntiSpam.SpamScore)
                Result.SpamMark = CBayesCheck.SPAMMARK_SPAM;
        
            if (Result.Score <= HlpMain.Settings.AntiSpam.HamScore)
                Result.SpamMark = CBayesCheck.SPAMMARK_HAM;

            // Text form of the mark for the final log line; any value other than the two constants
            // shows as NONE.
            string sSpamMark = "NONE";
            if (Result.SpamMark == CBayesCheck.SPAMMARK_SPAM)
            {
                sSpamMark = "SPAM";
            }
            else if (Result.SpamMark == CBayesCheck.SPAMMARK_HAM)
            {
                sSpamMark = "HAM";
            }

        
            // Run Auto-Learn?
            if (!bIsTOP)
            {
                // Check if we must learn message as spam or ham because of score...
                if (bBayesAutoLearn)
                {
                    // The score thresholds are consulted only when no rule chose a direction and
                    // learning was not turned off. The ham test runs second and wins if both
                    // apply. Example: LearnSpamScoreValue 80 and a total of 85 learns spam.
                    if (iBayesAutoLearnResult == 0)
                    {
                        if (HlpMain.Settings.Filter.Bayes.LearnSpamScore &&
                            Result.Score >= HlpMain.Settings.Filter.Bayes.LearnSpamScoreValue)
                            iBayesAutoLearnResult = 1;

                        if (HlpMain.Settings.Filter.Bayes.LearnHamScore &&
                            Result.Score <= HlpMain.Settings.Filter.Bayes.LearnHamScoreValue)
                            iBayesAutoLearnResult = -1;
                    }
                }

                // The Bayes-range tests run whenever no direction has been chosen, including after
                // an H, S or limit rule turned learning off, and they turn it back on. They
                // compare the scaled value from the last BAYES rule.
                if (iBayesAutoLearnResult == 0)
                {
                    // Check if we must learn message as spam or ham because of scoring before (if not done at moment of processing)
                    if (HlpMain.Settings.Filter.Bayes.LearnSpamFromTo)
                    {
                        // Spam is learned when the mark is not below 0 and the Bayes score lies
                        // within LearnSpamFrom to LearnSpamTo, both ends included.
                        if (Result.SpamMark >= 0 &&
                            (privLastBayesScore >= HlpMain.Settings.Filter.Bayes.LearnSpamFrom &&
                             privLastBayesScore <= HlpMain.Settings.Filter.Bayes.LearnSpamTo))
                        {
                            iBayesAutoLearnResult = 1;
                            bBayesAutoLearn       = true;
                        }
                    }

                    if (HlpMain.Settings.Filter.Bayes.LearnHamFromTo)
                    {
                        // Ham is tested second, so when both ranges match the message is learned
                        // as ham.
                        if (Result.SpamMark <= 0 &&
                           (privLastBayesScore >= HlpMain.Settings.Filter.Bayes.LearnHamFrom &&
                            privLastBayesScore <= HlpMain.Settings.Filter.Bayes.LearnHamTo))
                        {
                            iBayesAutoLearnResult = -1;
                            bBayesAutoLearn       = true;
                        }
                    }
                }

                // Check for some special cases (e.g. time out)
                if (privLastBayesScore == HlpMain.Score_Ham) privLastBayesScore = 0;
                // These special values become 0 and 100 only after the learning decision, so they
                // affect only the score text saved with the undo data below.
                if (privLastBayesScore == HlpMain.Score_Spam) privLastBayesScore = 100;

                // Run auto-learn
                if (bBayesAutoLearn && iBayesAutoLearnResult != 0)
                {
                    // Write into temporary database...
                    privBayesCheck.AddWordsToDB(ref HlpMain.TempBayesDB, iBayesAutoLearnResult);

                    string sLogText = "";
                    // The statistics counters are shared, so they change only under
                    // HlpMain.LockStatistics; the BAYES rule takes the same lock.
                    Monitor.Enter(HlpMain.LockStatistics);
                    if (iBayesAutoLearnResult == 1)
                    {
                        sLogText = "SPAM";
                        HlpMain.Statistics.Bayes.AutoLearnedSpam++;
                    }
                    else if (iBayesAutoLearnResult == -1)
                    {
                        sLogText = "HAM";
                        HlpMain.Statistics.Bayes.AutoLearnedHam++;
                    }
                    Monitor.Exit(HlpMain.LockStatistics);

                    sLog += "Bayes learned this message as " + sLogText + ".\r\n";
                }
                else
                {
                    sLog += "Bayes doesn't learn this message.\r\n";
                }

                // Save Undo-Information into Temporary Memory with Statistic Informations
                // Append this undo inforamtion to the undo database after any save/verify action from auto or manual learn
                // or delete it after settting "Undo Learn" Tag to false and this Functionality is set
                if (HlpMain.Settings.Filter.Bayes.UndoLearnedOnly)
                {
                    if (bBayesAutoLearn && iBayesAutoLearnResult != 0)
                    {
                        // With UndoLearnedOnly set, undo data is kept only for messages learned
                        // here. An empty score string stands for no Bayes score.
                        if (privLastBayesScore == HlpMain.Score_BayesNone)
                            privBayesCheck.SaveUndoInformation(iBayesAutoLearnResult, "");
                        else
                            privBayesCheck.SaveUndoInformation(iBayesAutoLearnResult, privLastBayesScore.ToString());
                    }
                }
                else
                {
                    // Otherwise undo data is saved for every full message, with direction 0 when
                    // nothing was learned.
                    if (privLastBayesScore == HlpMain.Score_BayesNone)
                        privBayesCheck.SaveUndoInformation(iBayesAutoLearnResult, "");
                    else
                        privBayesCheck.SaveUndoInformation(iBayesAutoLearnResult, privLastBayesScore.ToString());
                }

                // Fire event because of new things in temp db stats, and maybe new tm-db entries...
                SetStatus(101, "", HlpMain.StateIcon.None);
            }

            // The scan time covers the rules and the learning step, and it is written in
            // TimeSpan's default text form.
            TimeSpan timeScan = DateTime.Now - timeStart;
            sLog += "Final score: " + Result.Score + " (" + sSpamMark +
                    "), rules matched: " + Result.MatchedCount + ", scan time: " +
                     timeScan + ".\r\n";
        }
        catch
        {
            // Any exception in the loop or in learning ends processing here. Result keeps the
            // values already reached and the method still returns true.
            sLog += "ERROR: Message processing failed!\r\n";
        }

        // Drops the newline left after the last matched rule name.
        Result.MatchedRules = Result.MatchedRules.TrimEnd();

        return true;
    }

    //-----------------------------------------------------------------------------------

    private
    bool ProcessInternalRule(CRules.CRuleRecord Rule, bool bIsTOP, long iTotalScore, out long iScore, out string sRuleLog)
    {
        // Runs the built-in test named by Rule.Header, compared in upper case, and returns its
        // result. iScore starts as Rule.Score and only BAYES changes it. Failures come back as an
        // sRuleLog beginning "ERROR: ", which the caller treats as no score and no negation.
        // Lookup details from DNSBL, URLBL and BAYES and the DEBUGOUT dump go into the same string
        // without that prefix.
        sRuleLog   = "";
        iScore     = Rule.Score;

        string sHdr    = Rule.Header.ToUpper();

        string sData    = "";
        string sData2   = "";
        string sData3   = "";
        string sRetData = "";
        long   lData    = -1;
        int    iData    = -1;

        try
        {
            // The checker returns a raw score and log text; a negative score means no result, and
            // the rule does not match.
            if (sHdr=="BAYES")
            {
                // Bayesian Filtering
                iScore = privBayesCheck.GetScore(out sRetData);
            
                // Every BAYES evaluation is counted, under the shared statistics lock.
                Monitor.Enter(HlpMain.LockStatistics);
                HlpMain.Statistics.Bayes.Checked++;
                Monitor.Exit(HlpMain.LockStatistics);

                sRuleLog += sRetData;

                // Cleared before the test, so a later BAYES rule that fails also wipes the value
                // of an earlier one.
                privLastBayesScore = HlpMain.Score_BayesNone;
                if (iScore < 0)
                    return false;

                // Rescales the raw score unless 'p' is set: x4-200 with 'd', x2-100 without.
                // Example: raw 75 gives 100 with 'd' and 50 without, raw 50 gives 0 either way,
                // and raw 25 gives -100 or -50.
                if (Rule.Options.IndexOf('d', 1) > 0)
                {
                    if (Rule.Options.IndexOf('p', 1) == -1)
                        iScore = iScore * 4 - 200;
                }
                else
                {
                    if (Rule.Options.IndexOf('p', 1) == -1)
                        iScore = iScore * 2 - 100;
                }

                // The scaled value, not the raw one, is what the learn-from-range settings are
                // compared against later.
                privLastBayesScore = iScore;
                return true;
            }
            else if (sHdr=="BETWBRACKCNT")
            {
                // Between brackets count
                int iL;
                int iR;
                int iC;

                // Needs the HTML part, which header-only input does not have.
                if (bIsTOP)
                    return false;

                sData = privParser.GetDataStr("HTMLPART");

                // A message with no HTML part never matches.
                if (sData == "")
                    return false;

                try
                {
                    // Rule.Rule holds up to three space-separated numbers; each one that is
                    // missing or not a number falls back to 1, 4 and 10. Example: "2 5 8" passes
                    // 2, 5 and 8, and the rule matches when Fnc.GetInBracketsCount returns 8 or
                    // more.
                    iL = Convert.ToInt32(Fnc.StrPart(Rule.Rule, " ", 1));
                }
                catch
                {
                    iL = 1;
                }

                try
                {
                    iR = Convert.ToInt32(Fnc.StrPart(Rule.Rule, " ", 2));
                }
                catch
                {
                    iR = 4;
                }

                try
                {
                    iC = Convert.ToInt32(Fnc.StrPart(Rule.Rule, " ", 3));
                }
                catch
                {
                    iC = 10;
                }

                iData = Fnc.GetInBracketsCount(sData, iL, iR, iC);

                // The third value is both passed to the counter and used as the threshold.
                return (iData >= iC);
            }
            else if (sHdr=="BLACKLIST")
            {
                // With no field given, the sender and reply-to names are joined into one string
                // and their addresses into another, all lower-cased; with a field name, both
                // strings come from that field.
                if (Rule.Rule=="")
                {
                    sData  = privParser.GetDataStr("FROMNAME").ToLower() +
                             privParser.GetDataStr("REPLYTONAME").ToLower();
                    sData2 = privParser.GetDataStr("FROMADDR").ToLower() +
                             privParser.GetDataStr("REPLYTOADDR").ToLower();
                }
                else
                {
                    sData  = privParser.GetDataStr(Rule.Rule).ToLower();
                    sData2 = privParser.GetDataStr(Rule.Rule).ToLower();
                }

                // One found entry is enough. Entries starting with '#' are searched in the name
                // string, all others in the address string. The search is a case-sensitive
                // substring test on lower-cased text, so entries need lower-case letters to match,
                // and an empty entry matches every message.
                foreach (string sEntry in HlpMain.BlackList)
                {
                    // Match this entry against the name?
                    if (sEntry.StartsWith("#"))
                    {
                        if (sData.IndexOf(Fnc.StrMid(sEntry, 1)) > -1)
                            return true;
                    }
                    else
                    {
                        if (sData2.IndexOf(sEntry) > -1)
                            return true;
                    }
                }
            
                return false;
            }
            else if (sHdr=="DATEDEVIATE")
            {
                sData = privParser.GetDataStr("Date:").Trim();

                if (sData.Length == 0)
                    return false;

                // A Date header that cannot be parsed or lies before 1900 counts as a deviation
                // and matches at once.
                DateTime date = DateTime.SpecifyKind(Fnc.Rfc2822DateToDateTimeUtc(sData, DateTime.MinValue), DateTimeKind.Utc);
                if ((date < new DateTime(1900, 1, 1)) || (date == DateTime.MinValue))
                    return true;

                DateTime date2 = DateTime.MinValue;
                // RCVDATE holds quote-separated dates, and the first one that parses to 1900 or
                // later is used. If none does, date2 keeps the last value tried, and only
                // DateTime.MinValue stops the test.
                foreach (string sEntry in privParser.GetDataStr("RCVDATE").Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    date2 = Fnc.Rfc2822DateToDateTimeUtc(sEntry, DateTime.MinValue);
                    if ((date2 < new DateTime(1900, 1, 1)) || (date2 == DateTime.MinValue)) continue;
                    break;
                }

                if (date2 == DateTime.MinValue)
                    return false;

                try
                {
                    // Rule.Rule gives the allowed gap in whole hours, or 3 when it is not a
                    // number.
                    iData = Convert.ToInt32(Rule.Rule.Trim());
                }
                catch
                {
                    iData = 3;
                }

                // The gap counts in either direction and is truncated. Example: Date 10:00 and
                // received 14:30 gives 4.5 hours, cast to 4, which matches with the default of 3.
                lData = (long)Math.Abs((date2 - date).TotalHours);

                return (lData >= iData);
            }
            else if (sHdr=="DATEINVALID")
            {
                // Only a Date header that is present but unparseable or before 1900 matches; a
                // missing header does not.
                sData = privParser.GetDataStr("Date:").Trim();

                if (sData.Length == 0)
                    return false;

                DateTime date = DateTime.SpecifyKind(Fnc.Rfc2822DateToDateTimeUtc(sData, DateTime.MinValue), DateTimeKind.Utc);

                if ((date < new DateTime(1900, 1, 1)) || (date == DateTime.MinValue))
                    return true;
            
                return false;
            }
            else if (sHdr=="DNSBL")
            {
                // RCVSENDERIP is a quote-separated list of addresses; Rule.Rule has the form
                // server:number.
                string[]  sIps     = privParser.GetDataStr("RCVSENDERIP").Split(new char[] {'"'}, StringSplitOptions.RemoveEmptyEntries);
                string    sServer;
                long      lDnsTime;
                DateTime  tDnsTime;
                string    sChecked = "\n";

                // The part after ':' must be 1 to 5 characters long and a number from 1 to 10000;
                // anything else, including a missing part, gives 250. It becomes the third
                // argument of Fnc.GetBlackListResult.
                sServer = Fnc.StrPart(Rule.Rule, ":", 2, StringSplitOptions.RemoveEmptyEntries).Trim();
                try
                {
                    if ((sServer.Length < 1) || (sServer.Length > 5))
                    {
                        iData = 250;
                    }
                    else
                    {
                        iData = Convert.ToInt32(sServer);
                        if ((iData < 1) || (iData > 10000))
                            iData = 250;
                    }
                }
                catch
                {
                    iData = 250;
                }
                // The server name is the part before ':'.
                sServer = Fnc.StrPart(Rule.Rule, ":", 1);

                // sChecked is a newline-framed list of addresses already handled, so a repeated
                // address is looked up only once; the first listed address ends the test with
                // true.
                foreach (string sIp in sIps)
                {
                    if (sChecked.IndexOf("\n" + sIp + "\n") > -1)
                    {
                        continue;
                    }
                    else if (Fnc.IsPrivateIP(sIp))
                    {
                        // Private addresses are recorded as checked but never looked up.
                        if (HlpMain.Settings.Filter.DNSBL.ExtLog)
                            sRuleLog += "DNSBL-Check: by " + sServer + " with IP \"" + sIp + "\" - skipping (internal address).\r\n";
                        sChecked += sIp + "\n";
                    }
                    else
                    {
                        tDnsTime = DateTime.Now;
                        // The answers "TIMEOUT" and the empty string both count as not listed; any
                        // other text is the listing answer and is logged.
                        sData = Fnc.GetBlackListResult(sIp, sServer, iData);
                        lDnsTime = (long)(DateTime.Now - tDnsTime).TotalMilliseconds;

                        if (sData == "TIMEOUT")
                        {
                            if (HlpMain.Settings.Filter.DNSBL.ExtLog)
                                sRuleLog += "DNSBL-Check: by " + sServer + " with IP \"" + sIp + "\" - timed out. Time: " + lDnsTime + " ms.\r\n";
                            sChecked += sIp + "\n";
                        }
                        else if (sData == "")
                        {
                            if (HlpMain.Settings.Filter.DNSBL.ExtLog)
                                sRuleLog += "DNSBL-Check: by " + sServer + " with IP \"" + sIp + "\" - not listed. Time: " + lDnsTime + " ms.\r\n";
                            sChecked += sIp + "\n";
                        }
                        else
                        {
                            if (HlpMain.Settings.Filter.DNSBL.ExtLog)
                                sRuleLog += "DNSBL-Check: by " + sServer + " with IP \"" + sIp + "\" - listed (" + sData + "). Time: " + lDnsTime + " ms.\r\n";
                            return true;
                        }
                    }
                }
                return false;
            }
            else if (sHdr=="FIELDEMPTY")
            {
                // A field that holds only whitespace counts as empty.
                sData = privParser.GetDataStr(Rule.Rule).Trim();

                return (sData.Length == 0);
            }
            else if (sHdr=="HDREXIST")
            {
                // A line break goes in front so the first header line also fits the "\r\nName:"
                // pattern, and the search only hits a name at the start of a line.
                sData = "\r\n" + privParser.GetDataStr("HEADER");

                // 'c' makes the header name case-sensitive; by default the search ignores case.
                if (Rule.Options.IndexOf('c')>0)
                {
                    // Case sensive
                    return (sData.IndexOf("\r\n" + Rule.Rule + ":") > -1);
                }
                else
                {
                    return (sData.IndexOf("\r\n" + Rule.Rule + ":", StringComparison.OrdinalIgnoreCase) > -1);
                }
            }
            else if (sHdr=="IMAGESIZE")
            {
                // Size ok?
                if (bIsTOP)
                    return false;

                // width2 and height2 are used only in range mode.
                int width1  = 0;
                int height1 = 0;
                int width2  = 0;
                int height2 = 0;

                // Get Size from Rule
                string[] asResult = Rule.Rule.Split(new char[] {' ',',','-','x','X'}, 5, StringSplitOptions.RemoveEmptyEntries);
                // Rule.Rule is split on space, comma, '-', 'x' and 'X', so "100x50" and "10-10
                // 200x200" both parse. With g, l or e, exactly two values give one width and
                // height; otherwise four values give a range, and any other count is a format
                // error. If a flag is set but four values are given, the four-value branch parses
                // them and the comparison still uses the flag with the first pair.
                if ((Rule.Options.IndexOf('e',1)>-1 || Rule.Options.IndexOf('l',1)>-1 || Rule.Options.IndexOf('g',1)>-1) && asResult.Length == 2)
                {
                    try
                    {
                        width1  = Convert.ToInt32(asResult[0]);
                        height1 = Convert.ToInt32(asResult[1]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                   Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else if (asResult.Length == 4)
                {
                    try
                    {
                        width1  = Convert.ToInt32(asResult[0]);
                        height1 = Convert.ToInt32(asResult[1]);
                        width2  = Convert.ToInt32(asResult[2]);
                        height2 = Convert.ToInt32(asResult[3]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                   Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else
                {
                    sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                               Rule.Comment + "] has an invalid format (rule parameter count).\r\n";
                    return false;
                }

                // Get Image Parts
                List<MsgParser.MsgPart> aoParts = privParser.GetMsgPartList();
                // Only parts typed image/gif, image/jpeg, image/png or image/bitmap are examined,
                // and the first image that fits ends the test with true.
                for (int i=0; i<aoParts.Count; i++)
                {
                    if (aoParts[i].ContentType == "image/gif"  || aoParts[i].ContentType == "image/jpeg" ||
                        aoParts[i].ContentType == "image/png"  || aoParts[i].ContentType == "image/bitmap")
                    {
                        Image image;
                        try
                        {
                            // A body decoded here is stored back on the part, so later rules reuse
                            // it instead of decoding again.
                            if (aoParts[i].Body == null)
                                aoParts[i].Body = MsgParser.DecodeBody(aoParts[i].RawBody, aoParts[i].ContentEncoding,
                                    aoParts[i].ContentCharset);
                            if (String.IsNullOrEmpty(aoParts[i].Body))
                            {
                                continue;
                            }
                            else
                            {
                                // The decoded body string is turned back into bytes through code
                                // page 1252 before the image is read. Parts that are empty, cannot
                                // be decoded or are not readable images are skipped.
                                byte[]       binBody = System.Text.Encoding.GetEncoding(1252).GetBytes(aoParts[i].Body);
                                MemoryStream strBody = new MemoryStream(binBody, false);
                                image = Image.FromStream(strBody);
                            }
                        }
                        catch
                        {
                            continue;
                        }

                        // Width and height must both pass. g tests greater (with e, greater or
                        // equal), l tests less (with e, less or equal), e alone tests equality,
                        // and no flag tests the inclusive range. Example: "100x50" with g matches
                        // a 120 by 60 image but not 120 by 50.
                        if (Rule.Options.IndexOf('g',1)>-1)
                        {
                            // Test for greater than
                            if (Rule.Options.IndexOf('e',1)>-1)
                            {
                                if (image.Size.Width >= width1 && image.Size.Height >= height1)
                                    return true;
                            }
                            else
                            {
                                if (image.Size.Width > width1 && image.Size.Height > height1)
                                    return true;
                            }
                        }
                        else if (Rule.Options.IndexOf('l',1)>-1)
                        {
                            // Test for less or equal than
                            if (Rule.Options.IndexOf('e',1)>-1)
                            {
                                if (image.Size.Width <= width1 && image.Size.Height <= height1)
                                    return true;
                            }
                            else
                            {
                                if (image.Size.Width < width1 && image.Size.Height < height1)
                                    return true;
                            }
                        }
                        else if (Rule.Options.IndexOf('e',1)>-1)
                        {
                            // Test for equal
                            if (image.Size.Width == width1 && image.Size.Height == height1)
                                return true;
                        }
                        else
                        {
                            // Test for range
                            if (image.Size.Width >= width1 && image.Size.Height >= height1 &&
                                image.Size.Width <= width2 && image.Size.Height <= height2)
                                return true;
                        }
                    }
                }
                return false;
            }
            else if (sHdr=="PARTSIZE")
            {
                // Size ok?
                if (bIsTOP)
                    return false;

                // Same parameter rules as IMAGESIZE, but with one value for g, l or e and two for
                // a range; 'x' is not a separator here.
                int size1 = 0;
                int size2 = 0;

                // Get Size from Rule
                string[] asResult = Rule.Rule.Split(new char[] {' ',',','-'}, 3, StringSplitOptions.RemoveEmptyEntries);
                if ((Rule.Options.IndexOf('e',1)>-1 || Rule.Options.IndexOf('l',1)>-1 || Rule.Options.IndexOf('g',1)>-1) && asResult.Length == 1)
                {
                    try
                    {
                        size1 = Convert.ToInt32(asResult[0]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                    Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else if (asResult.Length == 2)
                {
                    try
                    {
                        size1 = Convert.ToInt32(asResult[0]);
                        size2 = Convert.ToInt32(asResult[1]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else
                {
                    sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                               Rule.Comment + "] has an invalid format (rule parameter count).\r\n";
                    return false;
                }

                // Get Parts
                List<MsgParser.MsgPart> aoParts = privParser.GetMsgPartList();
                // Every part is tested, not only images, using the length of its Body string as it
                // is; unlike IMAGESIZE, parts are not decoded first. The first part that fits
                // returns true.
                foreach (MsgParser.MsgPart sPart in aoParts)
                {
                    if (Rule.Options.IndexOf('g',1)>-1)
                    {
                        // Test for greater than
                        if (Rule.Options.IndexOf('e',1)>-1)
                        {
                            if (sPart.Body.Length >= size1)
                                return true;
                        }
                        else
                        {
                            if (sPart.Body.Length > size1)
                                return true;
                        }
                    }
                    else if (Rule.Options.IndexOf('l',1)>-1)
                    {
                        // Test for less or equal than
                        if (Rule.Options.IndexOf('e',1)>-1)
                        {
                            if (sPart.Body.Length <= size1)
                                return true;
                        }
                        else
                        {
                            if (sPart.Body.Length < size1)
                                return true;
                        }
                    }
                    else if (Rule.Options.IndexOf('e',1)>-1)
                    {
                        // Test for equal
                        if (sPart.Body.Length == size1)
                            return true;
                    }
                    else
                    {
                        // Test for range
                        if  (sPart.Body.Length >= size1 && sPart.Body.Length <= size2)
                            return true;
                    }
                }

                return false;
            }
            else if (sHdr=="ISSCORE")
            {
                // Only space and comma separate the values, so negative bounds such as "-10,20"
                // parse. The test uses the total gathered before this rule. Example: "50" with g
                // matches a total of 60 but not 50; with g and e it matches 50 as well.
                string[] Args = Rule.Rule.Split(new char[] {' ',','}, 3, StringSplitOptions.RemoveEmptyEntries);
                long     lMin = 0;
                long     lMax = 0;

                if ((Rule.Options.IndexOf('e',1)>-1 || Rule.Options.IndexOf('l',1)>-1 || Rule.Options.IndexOf('g',1)>-1) && Args.Length == 1)
                {
                    try
                    {
                        lMin = Convert.ToInt64(Args[0]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                   Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else if (Args.Length == 2)
                {
                    try
                    {
                        lMin = Convert.ToInt64(Args[0]);
                        lMax = Convert.ToInt64(Args[1]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                   Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else
                {
                    sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                               Rule.Comment + "] has an invalid format (rule parameter count).\r\n";
                    return false;
                }

                // Test for greater than
                if (Rule.Options.IndexOf('g',1)>-1)
                {
                    if (Rule.Options.IndexOf('e',1)>-1)
                    {
                        if (iTotalScore >= lMin)
                            return true;
                    }
                    else
                    {
                        if (iTotalScore > lMin)
                            return true;
                    }
                }
                else if (Rule.Options.IndexOf('l',1)>-1)
                {
                    // Test for less or equal than
                    if (Rule.Options.IndexOf('e',1)>-1)
                    {
                        if (iTotalScore <= lMin)
                            return true;
                    }
                    else
                    {
                        if (iTotalScore < lMin)
                            return true;
                    }
                }
                else if (Rule.Options.IndexOf('e',1)>-1)
                {
                    // Test for equal
                    if (iTotalScore == lMin)
                        return true;
                }
                else
                {
                    // Test for range
                    if (iTotalScore >= lMin && iTotalScore <= lMax)
                        return true;
                }
                return false;
            }
            else if (sHdr=="MAILINGLIST")
            {
                // Matches like BLACKLIST, but by default against the recipient name and address,
                // with HlpMain.MailingList as entries.
                if (Rule.Rule=="")
                {
                    sData  = privParser.GetDataStr("TONAME").ToLower();
                    sData2 = privParser.GetDataStr("TOADDR").ToLower();
                }
                else
                {
                    sData  = privParser.GetDataStr(Rule.Rule).ToLower();
                    sData2 = privParser.GetDataStr(Rule.Rule).ToLower();
                }

                foreach (string sEntry in HlpMain.MailingList)
                {
                    // Match this entry against the name?
                    if (sEntry.StartsWith("#"))
                    {
                        if (sData.IndexOf(Fnc.StrMid(sEntry, 1)) > -1)
                            return true;
                    }
                    else
                    {
                        if (sData2.IndexOf(sEntry) > -1)
                            return true;
                    }
                }
            
                return false;
            }
            else if (sHdr=="RAWMSGSIZE")
            {
                // Size?
                int iSize1 = 0;
                // Uses the same parameter rules as PARTSIZE. Unlike the part-based tests there is
                // no bIsTOP check, so it also runs on header-only input.
                int iSize2 = 0;

                // Get Size from Rule
                string[] asResult = Rule.Rule.Split(new char[] {' ',',','-'}, 3, StringSplitOptions.RemoveEmptyEntries);
                if ((Rule.Options.IndexOf('e',1)>-1 || Rule.Options.IndexOf('l',1)>-1 || Rule.Options.IndexOf('g',1)>-1) && asResult.Length == 1)
                {
                    try
                    {
                        iSize1 = Convert.ToInt32(asResult[0]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                    Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else if (asResult.Length == 2)
                {
                    try
                    {
                        iSize1 = Convert.ToInt32(asResult[0]);
                        iSize2 = Convert.ToInt32(asResult[1]);
                    }
                    catch
                    {
                        sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                                    Rule.Comment + "] has an invalid format (rule parameter format).\r\n";
                        return false;
                    }
                }
                else
                {
                    sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                               Rule.Comment + "] has an invalid format (rule parameter count).\r\n";
                    return false;
                }

                // Check
                lData = privParser.GetDataLong("RAWMSGSIZE");
                // A negative size from the parser is treated as no match.
                if (lData < 0)
                    return false;

                if (Rule.Options.IndexOf('g',1)>-1)
                {
                    // Test for greater than
                    if (Rule.Options.IndexOf('e',1)>-1)
                    {
                        if (lData >= iSize1)
                            return true;
                    }
                    else
                    {
                        if (lData > iSize1)
                            return true;
                    }
                }
                else if (Rule.Options.IndexOf('l',1)>-1)
                {
                    // Test for less or equal than
                    if (Rule.Options.IndexOf('e',1)>-1)
                    {
                        if (lData <= iSize1)
                            return true;
                    }
                    else
                    {
                        if (lData < iSize1)
                            return true;
                    }
                }
                else if (Rule.Options.IndexOf('e',1)>-1)
                {
                    // Test for equal
                    if (lData == iSize1)
                        return true;
                }
                else
                {
                    // Test for range
                    if  (lData >= iSize1 && lData <= iSize2)
                        return true;
                }

                return false;
            }
            else if (sHdr=="RCVALLIPINRANGE")
            {
                // Every address from RCVALLIP is tested against one range, given as first-last or
                // in '/' form.
                sData2 = privParser.GetDataStr("RCVALLIP");
                sData3 = Rule.Rule.Trim();

                // Check, if range is valid
                if (sData3.IndexOf('-')<7 && sData3.IndexOf('/')<7)
                {
                    sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                               Rule.Comment +  "] has an invalid format.\r\n";
                    return false;
                }

                // Check all IPs...
                string[] sIps = sData2.Split(new char[] {'"'}, StringSplitOptions.RemoveEmptyEntries);
                foreach (string sEntry in sIps)
                {
                    if (sData3.IndexOf('/')>-1)
                    {
                        // The '/' form is rewritten into "first - last" through Fnc and stored
                        // back in sData3, so later addresses use the rewritten text.
                        sData3 = Fnc.IPRangeFirstIPStr(sData3) + " - " + Fnc.IPRangeLastIPStr(sData3);
                    }

                    // Check if range is valid
                    if (Fnc.IsIPInRange(sEntry, sData3))
                        return true;
                }
                return false;
            }
            else if (sHdr=="RCVIPINRANGE")
            {
                // Same as RCVALLIPINRANGE, but only for the sender addresses in RCVSENDERIP; an
                // empty list never matches.
                sData2 = privParser.GetDataStr("RCVSENDERIP");
                sData3 = Rule.Rule.Trim();

                // Check, if range is valid
                if (sData3.IndexOf('-')<7 && sData3.IndexOf('/')<7)
                {
                    sRuleLog = "ERROR: Internal rule \"" + Rule.Header + "\" [" +
                               Rule.Comment +  "] has an invalid format.\r\n";
                    return false;
                }

                string[] sIps = sData2.Split(new char[] {'"'}, StringSplitOptions.RemoveEmptyEntries);
                foreach (string sEntry in sIps)
                {
                    if (sData3.IndexOf('/')>-1)
                    {
                        sData3 = Fnc.IPRangeFirstIPStr(sData3) + " - " + Fnc.IPRangeLastIPStr(sData3);
                    }

                    // Check if range is valid
                    if (Fnc.IsIPInRange(sEntry, sData3))
                        return true;
                }
                return false;
            }
            else if (sHdr=="URLBL")
            {
                // Check URLBL
                string   sServer;
                long     lDnsTime;
                DateTime tDnsTime;

                // Needs the body, so header-only input never matches.
                if (bIsTOP)
                    return false;

                // WEBDOM is a quote-separated list of domains. Rule.Rule is read as server:number
                // with the same 250 fallback as DNSBL, and the names localhost and
                // localhost.localdomain are never looked up.
                string[] sDoms     = privParser.GetDataStr("WEBDOM").Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
                string   sChecked  = "\n"; // Dummy-Array w/ all domains that were checked

                sServer = Fnc.StrPart(Rule.Rule, ":", 2, StringSplitOptions.RemoveEmptyEntries).Trim();
                try
                {
                    if ((sServer.Length < 1) || (sServer.Length > 5))
                    {
                        iData = 250;
                    }
                    else
                    {
                        iData = Convert.ToInt32(sServer);
                        if ((iData < 1) || (iData > 10000))
                            iData = 250;
                    }
                }
                catch
                {
                    iData = 250;
                }
                sServer = Fnc.StrPart(Rule.Rule, ":", 1);

                foreach (string sDom in sDoms)
                {
                    // Already tested
                    if (sChecked.IndexOf("\n" + sDom + "\n")>-1)
                    {
                        continue;
                    }
                    else if (sDom.Equals("localhost", StringComparison.OrdinalIgnoreCase) || sDom.Equals("localhost.localdomain", StringComparison.OrdinalIgnoreCase))
                    {
                        // Know names...
                        if (HlpMain.Settings.Filter.URLBL.ExtLog)
                            sRuleLog += "URLBL-Check: by " + sServer + " with domain \"" + sDom + "\" - skipping (internal name).\r\n";
                        sChecked += sDom + "\n";
                    }
                    else
                    {
                        // Do DNS request
                        tDnsTime = DateTime.Now;
                        // Each new domain is looked up once. TIMEOUT and empty answers count as
                        // not listed; any other answer matches at once.
                        sData = Fnc.GetBlackListResult(sDom, sServer, iData);
                        lDnsTime = (long)(DateTime.Now - tDnsTime).TotalMilliseconds;

                        if (sData == "TIMEOUT")
                        {
                            if (HlpMain.Settings.Filter.URLBL.ExtLog)
                                sRuleLog += "URLBL-Check: by " + sServer + " with domain \"" + sDom + "\" - timed out. Time: " + lDnsTime + " ms.\r\n";
                            sChecked += sDom + "\n";
                        }
                        else if (sData == "")
                        {
                            if (HlpMain.Settings.Filter.URLBL.ExtLog)
                                sRuleLog += "URLBL-Check: by " + sServer + " with domain \"" + sDom + "\" - not listed. Time: " + lDnsTime + " ms.\r\n";
                            sChecked += sDom + "\n";
                        }
                        else
                        {
                            if (HlpMain.Settings.Filter.URLBL.ExtLog)
                                sRuleLog += "URLBL-Check: by " + sServer + " with domain \"" + sDom + "\" - listed (" + sData + "). Time: " + lDnsTime + " ms.\r\n";
                            return true;
                        }
                    }
                }
                return false;
            }
            else if (sHdr=="WHITELIST")
            {
                // Matches exactly like BLACKLIST, but against HlpMain.WhiteList; what a match does
                // depends only on the rule's score and flags.
                if (Rule.Rule=="")
                {
                    sData  = privParser.GetDataStr("FROMNAME").ToLower() +
                             privParser.GetDataStr("REPLYTONAME").ToLower();
                    sData2 = privParser.GetDataStr("FROMADDR").ToLower() +
                             privParser.GetDataStr("REPLYTOADDR").ToLower();
                }
                else
                {
                    sData  = privParser.GetDataStr(Rule.Rule).ToLower();
                    sData2 = privParser.GetDataStr(Rule.Rule).ToLower();
                }

                foreach (string sEntry in HlpMain.WhiteList)
                {
                    // Match this entry against the name?
                    if (sEntry.StartsWith("#"))
                    {
                        if (sData.IndexOf(Fnc.StrMid(sEntry, 1)) > -1)
                            return true;
                    }
                    else
                    {
                        if (sData2.IndexOf(sEntry) > -1)
                            return true;
                    }
                }
            
                return false;
            }
            else if (sHdr=="DEBUGOUT")
            {
                // Writes the raw value of the field named in Rule.Rule between BEGIN> and <END and
                // never matches, so it adds no score unless negated.
                sRuleLog += "Debug output for header \"" + Rule.Rule + "\" (" + Rule.Comment + "):\r\n" +
                            "BEGIN>" + privParser.GetDataStr(Rule.Rule) + "<END.\r\n";
                return false;
            }

            // Reached only when the name fits none of the built-in tests.
            sRuleLog += "ERROR: Internal rule \"" + Rule.Header + "\" (" + Rule.Comment + ") not found!\r\n";
            return false;
        }
        catch
        {
            // Any exception in a branch replaces the log gathered so far with a single error line.
            sRuleLog = "ERROR: Internal rule \""  + Rule.Header + "\" [" +
                       Rule.Comment + "] failed.\r\n";
            return false;
        }
    }

    //-----------------------------------------------------------------------------------

    private
    bool ProcessRegExpressionRule(CRules.CRuleRecord Rule, string sData, out string sRuleLog)
    {
        // Matches sData against Rule.Rule as a .NET regular expression; an invalid pattern or any
        // other exception is caught and reported with an "ERROR: " log.
        sRuleLog = "";

        try
        {
            RegexOptions RegExpOpt = RegexOptions.None;

            // Singleline and IgnoreCase are on by default and turned off by 's' and 'c'; 'm', 'r'
            // and 'x' add Multiline, RightToLeft and IgnorePatternWhitespace. The "< 1" test
            // treats index 0, the type letter, like a missing flag.
            if (Rule.Options.IndexOf('s') < 1) RegExpOpt |= RegexOptions.Singleline;
            if (Rule.Options.IndexOf('c') < 1) RegExpOpt |= RegexOptions.IgnoreCase;
            if (Rule.Options.IndexOf('m') > 0) RegExpOpt |= RegexOptions.Multiline;
            if (Rule.Options.IndexOf('r') > 0) RegExpOpt |= RegexOptions.RightToLeft;
            if (Rule.Options.IndexOf('x') > 0) RegExpOpt |= RegexOptions.IgnorePatternWhitespace;
            
            return Regex.IsMatch(sData, Rule.Rule, RegExpOpt);
        }
        catch
        {
            sRuleLog = "ERROR: RegExp rule "  + Rule.Header + " [" +
                       Rule.Comment + "] failed.\r\n";
            return false;
        }
    }

    //-----------------------------------------------------------------------------------

    private
    bool ProcessSimpleStringRule(CRules.CRuleRecord Rule, string sData, out string sRuleLog)
    {
        // Compares sData with Rule.Rule as plain text. One mode is chosen in the order m (equals),
        // b (starts with), e (ends with), otherwise contains.
        sRuleLog = "";

        // For fields whose name starts with "Spam", the rule text is passed through
        // Fnc.SpamTextConvert and written back into Rule.Rule before matching.
        if (Rule.Header.StartsWith("Spam", StringComparison.OrdinalIgnoreCase))
        {
            // Convert message specific spam numbers in header, subject etc.
            Rule.Rule = Fnc.SpamTextConvert(Rule.Rule, true);
        }

        try
        {
            // Flags are read from index 1, and 'c' makes the comparison case-sensitive. The
            // case-sensitive Equals is ordinal, while StartsWith, EndsWith and IndexOf without a
            // StringComparison use the current culture; the case-insensitive forms are all
            // ordinal.
            if (Rule.Options.IndexOf('m') > 0) // Equals
            {
                if (Rule.Options.IndexOf('c') > 0) // Case sensive
                {
                    return sData.Equals(Rule.Rule);
                }
                else
                {
                    return sData.Equals(Rule.Rule, StringComparison.OrdinalIgnoreCase);
                }
            }
            else if (Rule.Options.IndexOf('b') > 0) // StartsWith
            {
                if (Rule.Options.IndexOf('c') > 0) // Case sensive
                {
                    return sData.StartsWith(Rule.Rule);
                }
                else
                {
                    return sData.StartsWith(Rule.Rule, StringComparison.OrdinalIgnoreCase);
                }
            }
            else if (Rule.Options.IndexOf('e') > 0) // EndsWith
            {
                if (Rule.Options.IndexOf('c') > 0) // Case sensive
                {
                    return sData.EndsWith(Rule.Rule);
                }
                else
                {
                    return sData.EndsWith(Rule.Rule, StringComparison.OrdinalIgnoreCase);
                }
            }
            else // Contains
            {
                // An empty rule text matches any field, since every string contains and starts
                // with the empty string.
                if (Rule.Options.IndexOf('c') > 0) // Case sensive
                {
                    return (sData.IndexOf(Rule.Rule) > -1);
                }
                else
                {
                    return (sData.IndexOf(Rule.Rule, StringComparison.OrdinalIgnoreCase) > -1);
                }
            }
        }
        catch
        {
            // Reported with the "ERROR: " prefix, so the caller neither negates nor scores the
            // rule.
            sRuleLog = "ERROR: Simple rule "  + Rule.Header + " [" +
                       Rule.Comment + "] failed.\r\n";
            return false;
        }
    }

    /// <summary>
    /// Status callback shape: a label id, a text and an icon value passed as Int32; ProcessMessage
    /// sends label 101 with no text.
    /// </summary>
    public delegate
    void SetStatusDelegate(byte btLabelId, string sText, Int32 iIcon);

    /// <summary>
    /// Outcome of one ProcessMessage call. It is filled step by step, so an aborted or failed run
    /// still holds the values reached.
    /// </summary>
    public class
    CRuleMgrResult
    {
        /// <summary>
        /// Set to CBayesCheck.SPAMMARK_SPAM or SPAMMARK_HAM by H or S rules and by the final score
        /// thresholds; 0 until then.
        /// </summary>
        public int    SpamMark        = 0;
        public bool   IgnoreMark      = false;
        public bool   DeleteMark      = false;
        /// <summary>
        /// Sum of matched rule scores, replaced outright by F, H and S rules.
        /// </summary>
        public long   Score           = 0;
        public int    MatchedCount    = 0;
        /// <summary>
        /// Names of matched rules, one per line, with no trailing newline once ProcessMessage
        /// returns.
        /// </summary>
        public string MatchedRules    = "";
        /// <summary>
        /// Name of the rule that most recently set the delete or the ignore mark.
        /// </summary>
        public string DeleteIgnoreRule= "";
    }
}
