/*
 * Reads and edits an XML settings file, config.dat, which holds a user exclusion list, a system
 * exclusion list and the latest scan report. Each method opens the file and loads the whole
 * document with no XmlResolver, so external references are not fetched. It then closes the stream
 * and works on the in-memory copy. Edits reopen the file with FileMode.Truncate and save the full
 * document back, so each call is a self-contained read-modify-write and no state is kept between
 * calls except the file name. The getters let exceptions escape, while the editing methods turn
 * any exception into a false return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using JalmeNix;

namespace Util
{
    public class ConfigurationManager
    {
        /// <summary>
        /// This is a relative path, so the file that opens depends on the working directory at call
        /// time. FileMode.Open and FileMode.Truncate both need the file to exist already.
        /// </summary>
        private string _configFile = "config.dat";

        /// <summary>
        /// Collects every Item under every ExcludeList child of the root, because the loop does not
        /// stop at the first section. Type comes from the type attribute and is an empty string
        /// when that attribute is absent. Path is the element text as stored, with its case kept.
        /// </summary>
        public List<JalmeNix.ExclusionItem> GetExclusionList()
        {
            List<JalmeNix.ExclusionItem> exclusionlist = new List<JalmeNix.ExclusionItem>();

            FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fs);

            fs.Close();

            // The cast to XmlElement expects the root's children to be elements. Whitespace is
            // dropped on load by default, but an XML comment or other non-element child would make
            // the cast throw.
            foreach (XmlElement node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "ExcludeList")
                {
                    foreach (XmlElement n in node.ChildNodes)
                    {
                        ExclusionItem item = new ExclusionItem();
                        item.Type = n.GetAttribute("type");
                        item.Path = n.InnerText;
                        exclusionlist.Add(item);
                    }
                }
            }
            return exclusionlist;
        }

        /// <summary>
        /// Same walk as GetExclusionList, but it keeps only the lowercased text so callers can
        /// compare paths without regard to case. For example, C:\Temp\A.EXE comes back as
        /// c:\temp\a.exe.
        /// </summary>
        public List<string> GetExclusionPathList()
        {
            List<string> exclusionlist = new List<string>();

            FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fs);
            
            fs.Close();

            foreach (XmlElement node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "ExcludeList")
                {
                    foreach (XmlElement n in node.ChildNodes)
                    {
                       exclusionlist.Add(n.InnerText.ToLower());
                    }
                }
            }
            return exclusionlist;
        }

        /// <summary>
        /// Appends an Item with the given path and type to the first ExcludeList section. It
        /// returns false without writing when a case-insensitive match already exists, when there
        /// is no ExcludeList, or when any step throws. It returns true only after the file has been
        /// rewritten.
        /// </summary>
        public bool AddToExclusionList(string path, EXCLUSION_ITEM_TYPE exclusionItemType)
        {
            bool status = true;
            try
            {
                FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fs);
                fs.Close();
                
                XmlElement elem = doc.CreateElement("Item");
                elem.InnerText = path;
                XmlAttribute a = doc.CreateAttribute("type");
                // Stores the enum member's name, which GetExclusionList later hands back as the
                // Type string.
                a.InnerText = exclusionItemType.ToString();
                elem.Attributes.Append(a);

                XmlElement foundNode = null;
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "ExcludeList")
                    {
                        foundNode = node;
                        foreach (XmlElement n in node.ChildNodes)
                        {
                            // Lowercasing both sides makes C:\Temp\a.exe and c:\TEMP\A.exe count
                            // as the same entry, so the add is refused and the file stays
                            // untouched.
                            if (n.InnerText.ToLower().CompareTo(path.ToLower()) == 0)
                            {
                                return false;
                            }
                        }
                        // Only the first ExcludeList is checked and extended here. Later sections
                        // are ignored by this method, though the getters still read them.
                        break;
                    }
                }


                if (foundNode != null)
                {
                    // InsertAfter with LastChild appends at the end. In an empty section LastChild
                    // is null, and a null reference node places the element at the start, which is
                    // the same position.
                    foundNode.InsertAfter(elem, foundNode.LastChild);
                    // Truncate empties the existing file before Save writes the whole document
                    // back.
                    FileStream nfs = new FileStream(_configFile, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
                    doc.Save(nfs);
                    nfs.Close();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Deletes the first Item in the first ExcludeList whose text matches path, ignoring case.
        /// It returns false when there is no section, no match, or an exception, and only a removal
        /// leads to a rewrite.
        /// </summary>
        public bool RemoveFromExclusionList(string path)
        {
            bool status = true;
            try
            {
                FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fs);
                fs.Close();

                XmlElement parentNode = null;
                XmlElement itemToRemove = null;

                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "ExcludeList")
                    {
                        parentNode = node;
                        foreach (XmlElement n in node.ChildNodes)
                        {
                            if (n.InnerText.ToLower().CompareTo(path.ToLower()) == 0)
                            {
                                itemToRemove = n;
                                // The search stops at the first match, so a path stored twice
                                // needs two calls to remove both copies.
                                break;
                            }
                        }
                        break;
                    }
                }

                if (parentNode != null && itemToRemove != null)
                {
                    parentNode.RemoveChild(itemToRemove);
                    FileStream nfs = new FileStream(_configFile, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
                    doc.Save(nfs);
                    nfs.Close();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Replaces the stored scan report with one built from infectionList. The first
        /// InfectionList under the root is removed, and a new timestamped one is appended as the
        /// root's last child. It holds one Item per infection, with the file path as text and
        /// infectionType and cleanStatus attributes. An empty list still writes an empty
        /// InfectionList that carries a timestamp.
        /// </summary>
        public bool AddScanReport(List<Infections> infectionList)
        {
            bool status = true;
            try
            {
                FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fs);
                fs.Close();

                XmlNode InfectionNode = null;
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "InfectionList")
                    {
                        InfectionNode = node;
                        break;
                    }
                }
                if (InfectionNode != null)
                {
                    doc.DocumentElement.RemoveChild(InfectionNode);
                }

                XmlElement InfectionList = doc.CreateElement("InfectionList");
                XmlAttribute InfectionTime = doc.CreateAttribute("timestamp");
                // Uses local time, not UTC, formatted with the current culture's long date and
                // long time patterns and joined by " - ".
                InfectionTime.InnerText = string.Format("{0} - {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString());
                InfectionList.Attributes.Append(InfectionTime);

                XmlElement InfectedItem;
                XmlAttribute type;
                XmlAttribute cleanStatus;

                foreach(Infections infection in infectionList) {

                    InfectedItem = doc.CreateElement("Item");
                    InfectedItem.InnerText = infection.FilePath;
                    type = doc.CreateAttribute("infectionType");
                    type.InnerText = infection.VirusName;
                    cleanStatus = doc.CreateAttribute("cleanStatus");
                    cleanStatus.InnerText = infection.CleanupStatus;
                    InfectedItem.Attributes.Append(type);
                    InfectedItem.Attributes.Append(cleanStatus);
                    InfectionList.InsertAfter(InfectedItem, InfectionList.LastChild);
                }
                doc.DocumentElement.InsertAfter(InfectionList, doc.DocumentElement.LastChild);
                FileStream nfs = new FileStream(_configFile, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
                doc.Save(nfs);
                nfs.Close();
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Mirrors GetExclusionList, reading every SystemExcludeList section instead.
        /// </summary>
        public List<JalmeNix.ExclusionItem> GetSystemExclusionList()
        {
            List<JalmeNix.ExclusionItem> exclusionlist = new List<JalmeNix.ExclusionItem>();

            FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fs);

            fs.Close();

            foreach (XmlElement node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "SystemExcludeList")
                {
                    foreach (XmlElement n in node.ChildNodes)
                    {
                        ExclusionItem item = new ExclusionItem();
                        item.Type = n.GetAttribute("type");
                        item.Path = n.InnerText;
                        exclusionlist.Add(item);
                    }
                }
            }
            return exclusionlist;
        }

        /// <summary>
        /// Applies the same rules as AddToExclusionList to the first SystemExcludeList section. A
        /// case-insensitive duplicate, a missing section or an exception gives false and leaves the
        /// file unwritten.
        /// </summary>
        public bool AddToSystemExclusionList(string path, EXCLUSION_ITEM_TYPE exclusionItemType)
        {
            bool status = true;
            try
            {
                FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fs);
                fs.Close();

                XmlElement elem = doc.CreateElement("Item");
                elem.InnerText = path;
                XmlAttribute a = doc.CreateAttribute("type");
                a.InnerText = exclusionItemType.ToString();
                elem.Attributes.Append(a);

                XmlElement foundNode = null;
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "SystemExcludeList")
                    {
                        foundNode = node;
                        foreach (XmlElement n in node.ChildNodes)
                        {
                            if (n.InnerText.ToLower().CompareTo(path.ToLower()) == 0)
                            {
                                return false;
                            }
                        }
                        break;
                    }
                }

                if (foundNode != null)
                {
                    foundNode.InsertAfter(elem, foundNode.LastChild);
                    FileStream nfs = new FileStream(_configFile, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
                    doc.Save(nfs);
                    nfs.Close();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Returns lowercased paths from every SystemExcludeList section, for case-insensitive
        /// matching.
        /// </summary>
        public List<string> GetSystemExclusionPathList()
        {
            List<string> exclusionlist = new List<string>();

            FileStream fs = new FileStream(_configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fs);

            fs.Close();

            foreach (XmlElement node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "SystemExcludeList")
                {
                    foreach (XmlElement n in node.ChildNodes)
                    {
                        exclusionlist.Add(n.InnerText.ToLower());
                    }
                }
            }
            return exclusionlist;
        }

        /// <summary>
        /// Always returns a new one-element list holding .exe. The list is fixed in code, not read
        /// from the config file.
        /// </summary>
        public List<string> GetExtensionsToScan()
        {
            List<string> extensions = new List<string>();
            extensions.Add(".exe");
            if (extensions.Count > 0)
                return extensions;
            
            return null;
        }
    }
}
