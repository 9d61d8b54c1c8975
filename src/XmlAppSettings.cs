/*
 * Stores application settings in an XML document where each value sits at a dot-separated path
 * such as "Window.Size.Width" below one root element. Reads go through GetNodeByPath, which walks
 * the path from the root. Tag names are matched with or without case depending on
 * CaseSesitiveTags, and the caller's default is returned when a segment is missing or the text
 * won't convert. Writes go through CreatePath, which reuses matching children and appends missing
 * ones, then set the node's inner text. Until LoadFromFile or CreateRootNode sets a root, lookups
 * return null and stores return false.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Phalanx
{
    class XmlAppSettings
    {
        /// <summary>
        /// The whole settings tree lives here in memory; changes reach disk only through
        /// SaveToFile.
        /// </summary>
        private XmlDocument privXML = new XmlDocument();
        /// <summary>
        /// Start of every dotted path; null after the default constructor until CreateRootNode
        /// runs.
        /// </summary>
        private XmlNode privRootNode = null;

        /// <summary>
        /// Affects only reads through GetChildNodeByName; CreatePath ignores case regardless of
        /// this flag.
        /// </summary>
        private bool privCaseSensitiveTags = false;

        /// <summary>
        /// Text that SetValue(bool) writes for true; GetValueBool also accepts it, lowercased, next
        /// to its built-in true words.
        /// </summary>
        public string privTrueValue = "1";
        public string privFalseValue = "0";

        #region constructors
        // constructor - create new document
        public XmlAppSettings()
        {
            // Only the declaration is added, so privRootNode stays null and every SetValue returns
            // false until CreateRootNode is called.
            CreateXmlDeclaration("utf-8");
        }

        // constructor - create document from file
        public XmlAppSettings(string sFileName)
        {
            // A missing, unreadable or childless file falls back to a fresh document with a
            // gAppSettings root, so values can still be stored and later saved.
            if (LoadFromFile(sFileName) == false)
            {
                try
                {
                    CreateXmlDeclaration("utf-8");
                    CreateRootNode("gAppSettings");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region file action methods
        // loads XmlDocument from file
        public bool LoadFromFile(string sFileName)
        {
            try
            {
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                privXML.XmlResolver = null;
                privXML.Load(sFileName);
                // The first child is normally the XML declaration, which has no children, so the
                // next sibling is taken. For "<?xml ...?><gAppSettings>...</gAppSettings>" the
                // root becomes gAppSettings. Only one node is skipped this way.
                privRootNode = privXML.FirstChild;
                if (privRootNode.HasChildNodes == false)
                    privRootNode = privRootNode.NextSibling;
                // A root with no child nodes counts as a failed load, which makes the constructor
                // use its fallback.
                if (privRootNode.HasChildNodes == false)
                    return false;
                return true;
            }
            catch
            {
                // Covers a missing file, malformed XML and a document whose declaration has no
                // sibling, where the null NextSibling throws.
                return false;
            }
        }

        // saves XmlDocument to file
        public bool SaveToFile(string sFileName)
        {
            try
            {
                privXML.Save(sFileName);
                return true;
            }
            catch
            {
                // Save errors, such as a missing directory or denied access, become false.
                return false;
            }
        }
        #endregion

        public bool CaseSesitiveTags
        {
            get { return privCaseSensitiveTags; }
            set { privCaseSensitiveTags = value; }
        }

        public void SetTrueFalseValues(string sTrueValue, string sFalseValue)
        {
            privTrueValue = sTrueValue;
            privFalseValue = sFalseValue;
        }

        // creates XML declaration
        public void CreateXmlDeclaration(string sEncoding)
        {
            // Version is fixed at "1.0"; passing null for standalone omits that attribute.
            XmlDeclaration xmldecl = privXML.CreateXmlDeclaration("1.0", sEncoding, null);
            privXML.AppendChild(xmldecl);
        }

        // creates root node
        public void CreateRootNode(string sRootNodeName)
        {
            XmlElement Element = privXML.CreateElement(sRootNodeName);
            // AppendChild returns the appended element, which becomes the base of every path.
            privRootNode = privXML.AppendChild(Element);
        }

        // clears XmlDocument
        public void Clear()
        {
            // Removes every node, declaration and root included; privRootNode is not changed here.
            privXML.RemoveAll();
        }

        // creates new child element with name sNodeName from node Node
        private XmlNode CreateChildNodeByName(XmlNode Node, string sNodeName)
        {
            // Reuses the first existing child whose name matches ignoring case, so writing
            // "window" after "Window" exists updates the same element. Otherwise it appends a new
            // element.
            if (Node == null)
                return null;
            else
            {
                if (Node.HasChildNodes == true)
                {
                    for (int i = 0; i < Node.ChildNodes.Count; i++)
                    {
                        // ignore lower / upper case rule for this method
                        if (Node.ChildNodes[i].Name.Equals(sNodeName, StringComparison.OrdinalIgnoreCase))
                            return Node.ChildNodes[i];
                    }
                }
            }
            // The new element takes the caller's spelling of sNodeName.
            XmlElement Element = privXML.CreateElement(sNodeName);
            return Node.AppendChild(Element);
        }

        // creates path or returns existing one
        public XmlNode CreatePath(string sPath)
        {
            XmlNode CurrentNode = privRootNode;
            XmlNode NewNode = null;

            // Without a root there is nowhere to attach segments, so every store fails.
            if (privRootNode == null)
                return null;
            // A blank path returns null rather than the root, so no value is written onto the root
            // itself; sPath must not be null.
            if (sPath.Trim() == "")
                return null;

            // "Window.Size.Width" gives three segments, each found or created under the previous
            // one; the last node is returned.
            string[] saPath = sPath.Split(new char[] { '.' });

            for (int i = 0; i < saPath.Length; i++)
            {
                NewNode = CreateChildNodeByName(CurrentNode, saPath[i]);
                if (NewNode == null)
                    return null;
                CurrentNode = NewNode;
            }
            return NewNode;
        }

        // finds child node by node name
        private XmlNode GetChildNodeByName(XmlNode Node, string sNodeName)
        {
            if (Node == null)
                return null;
            if (Node.HasChildNodes == false)
                return null;
            for (int i = 0; i < Node.ChildNodes.Count; i++)
            {
                // The flag is checked for every child, so changing CaseSesitiveTags takes effect
                // on the next read.
                if (privCaseSensitiveTags == true)
                {
                    if (Node.ChildNodes[i].Name == sNodeName)
                        return Node.ChildNodes[i];
                }
                else
                {
                    // With duplicate names, the first matching child wins.
                    if (Node.ChildNodes[i].Name.Equals(sNodeName, StringComparison.OrdinalIgnoreCase) == true)
                        return Node.ChildNodes[i];
                }
            }
            return null;
        }

        // returns node by path
        public XmlNode GetNodeByPath(string sPath)
        {
            // Works like CreatePath but never changes the document; one missing segment makes the
            // whole result null, and the getters turn that into their default.
            XmlNode CurrentNode = privRootNode;
            XmlNode NewNode = null;

            if (privRootNode == null)
                return null;
            if (sPath.Trim() == "")
                return null;

            string[] saPath = sPath.Split(new char[] { '.' });

            for (int i = 0; i < saPath.Length; i++)
            {
                NewNode = GetChildNodeByName(CurrentNode, saPath[i]);
                if (NewNode == null)
                    return null;
                CurrentNode = NewNode;
            }

            return NewNode;
        }

        #region GetValue
        // gets value as string
        public string GetValueString(string sPath, string sDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            if (Node != null)
            {
                // InnerText joins the text of all descendants, so a path that names an inner node
                // returns its children's text run together.
                return Node.InnerText;
            }
            return sDefaultValue;
        }

        // gets value as string
        public string GetValueString(string sPath)
        {
            return GetValueString(sPath, null);
        }

        // gets value as int
        public int GetValueInt(string sPath, int iDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            if (Node != null)
            {
                try
                {
                    // Empty, non-numeric or out-of-range text throws and yields the default. For
                    // example, "3000000000" overflows int.
                    return Convert.ToInt32(Node.InnerText);
                }
                catch
                {
                    return iDefaultValue;
                }
            }
            return iDefaultValue;
        }

        // gets value as long
        public long GetValueLong(string sPath, long iDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            if (Node != null)
            {
                try
                {
                    return Convert.ToInt64(Node.InnerText);
                }
                catch
                {
                    return iDefaultValue;
                }
            }
            return iDefaultValue;
        }

        // gets value as uint
        public uint GetValueUInt(string sPath, uint iDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            if (Node != null)
            {
                try
                {
                    // Negative text such as "-1" overflows uint and yields the default.
                    return Convert.ToUInt32(Node.InnerText);
                }
                catch
                {
                    return iDefaultValue;
                }
            }
            return iDefaultValue;
        }

        // gets value as ulong
        public ulong GetValueULong(string sPath, ulong iDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            if (Node != null)
            {
                try
                {
                    return Convert.ToUInt64(Node.InnerText);
                }
                catch
                {
                    return iDefaultValue;
                }
            }
            return iDefaultValue;
        }

        // gets value as bool
        public bool GetValueBool(string sPath, bool bDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            if (Node != null)
            {
                try
                {
                    // Text outside the accepted set reads as false, not as the default. For
                    // example, "no", "2" and "" all give false; the default applies only when the
                    // node is missing or privTrueValue is null, which makes ToLower throw.
                    string sValue = Node.InnerText.Trim().ToLower();
                    if ((sValue == "1") ||
                        (sValue == "true") ||
                        (sValue == "yes") ||
                        (sValue == "y") ||
                        (sValue == privTrueValue.ToLower()))
                        return true;
                    else
                        return false;
                }
                catch
                {
                    return bDefaultValue;
                }
            }
            return bDefaultValue;
        }

        // tries to get string list. If it fails sDefaultValue is returned
        public List<string> GetValueListOfStrings(string sPath, string[] saDefaultValue)
        {
            XmlNode Node = GetNodeByPath(sPath);
            List<string> lsList = new List<string>();
            string[] saValue;
            string[] saDefaultSeparator;

            // Must match the separator that SetValue(List<string>) appends after each item.
            saDefaultSeparator = new string[] { "\x10" };
            saValue = new string[0];

            if (Node != null)
            {
                // RemoveEmptyEntries drops the piece after the final separator and any stored
                // empty items. For example, ["a","","b"] is stored as "a\x10\x10b\x10" and reads
                // back as ["a","b"].
                saValue = Node.InnerText.Split(saDefaultSeparator, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                // The default items are copied into a new list, so later changes to the returned
                // list do not touch the caller's array; saDefaultValue must not be null when the
                // path is missing.
                saValue = saDefaultValue;
            }

            foreach (string s in saValue)
                lsList.Add(s);
            return lsList;
        }

        // tries to get string list. If it fails empty list is returned
        public List<string> GetValueListOfStrings(string sPath)
        {
            return GetValueListOfStrings(sPath, new string[0]);
        }
        #endregion

        #region SetValue
        // stores value from string
        public bool SetValue(string sPath, string sValue)
        {
            // Missing segments are created on the way, so a store succeeds without the path
            // existing beforehand. It returns false only when there is no root or the path is
            // blank.
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                // Setting InnerText replaces any child elements of the node with a single text
                // node.
                Node.InnerText = sValue;
                return true;
            }
            else
                return false;
        }

        // stores value from int
        public bool SetValue(string sPath, int iValue)
        {
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                Node.InnerText = iValue.ToString();
                return true;
            }
            else
                return false;
        }

        // stores value from long
        public bool SetValue(string sPath, long iValue)
        {
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                Node.InnerText = iValue.ToString();
                return true;
            }
            else
                return false;
        }

        // stores value from uint
        public bool SetValue(string sPath, uint iValue)
        {
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                Node.InnerText = iValue.ToString();
                return true;
            }
            else
                return false;
        }

        // stores value from ulong
        public bool SetValue(string sPath, ulong iValue)
        {
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                Node.InnerText = iValue.ToString();
                return true;
            }
            else
                return false;
        }

        // stores value from bool
        public bool SetValue(string sPath, bool bValue)
        {
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                // The written text follows SetTrueFalseValues; GetValueBool reads it back as true
                // only if it equals privTrueValue or a built-in true word, ignoring case.
                if (bValue == true)
                    Node.InnerText = privTrueValue;
                else
                    Node.InnerText = privFalseValue;
                return true;
            }
            else
                return false;
        }

        // stores value from string list
        public bool SetValue(string sPath, List<string> lsValue)
        {
            XmlNode Node = CreatePath(sPath);
            if (Node != null)
            {
                string sValue = "";
                foreach (string s in lsValue)
                    sValue += s + "\x10";
                Node.InnerText = sValue;
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
