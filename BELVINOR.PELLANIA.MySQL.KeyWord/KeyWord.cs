/*
 * Turns three embedded XML resource strings into lists: character sets with their collations,
 * reserved words, and type mappings. Each method encodes its resource string as UTF-8, loads it
 * into an XmlDocument through a memory stream and walks the matching root children in document
 * order. No state is shared and nothing is cached, so the methods may be called in any order, and
 * each call parses its resource again and returns a new list.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using PELLANIA.Common.Base.Interfaces;

namespace BELVINOR.PELLANIA.MySQL.KeyWord
{
    public class KeyWord : IKeyWord
    {
        public List<IMySQLCharSet> GetCharSets()
        {
            List<IMySQLCharSet> charSets = new List<IMySQLCharSet>();
            string str = Properties.Resources.charset;
            // XmlDocument.Load reads here from a stream, so the string is encoded to bytes first;
            // the using block releases the stream once parsing is done.
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(ms);
                // The relative XPath selects only direct children of the root named charset, so
                // nested or differently named elements are skipped.
                foreach (XmlNode node in xml.DocumentElement.SelectNodes("charset"))
                {
                    IMySQLCharSet c = new DefaultCharSet();
                    // If the name attribute is missing, the indexer returns null and .Value
                    // throws, which aborts the whole call rather than skipping that entry.
                    c.CharSet = node.Attributes["name"].Value;
                    var collate = node.SelectNodes("collate");
                    // A charset with no collate children still gets an empty, non-null list.
                    c.Collate = new List<string>();
                    foreach (var item in collate)
                    {
                        var cr = ((XmlNode)item).Attributes["rule"].Value;
                        c.Collate.Add(cr);
                    }
                    charSets.Add(c);
                }
            }
            return charSets;
        }

        public List<string> GetKeyWords()
        {
            List<string> words = new List<string>();
            string str = Properties.Resources.keyword;
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(ms);
                foreach (XmlNode node in xml.DocumentElement.SelectNodes("keyword"))
                {
                    // Duplicate keyword names are kept as separate entries, since the list does no
                    // de-duplication.
                    words.Add(node.Attributes["name"].Value);
                }
            }

            return words;
        }

        public List<IMySQLTypeMapping> GetMappings()
        {
            List<IMySQLTypeMapping> mappings = new List<IMySQLTypeMapping>();
            string str = Properties.Resources.mysqltypemapping;
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(ms);
                foreach (XmlNode node in xml.DocumentElement.SelectNodes("type"))
                {
                    IMySQLTypeMapping m = new DefaultMapping();
                    m.MySQL = node.Attributes["mysql"].Value;
                    // bool.Parse accepts only true or false, ignoring case and surrounding
                    // whitespace, so a value such as 1 throws FormatException.
                    m.HasFloat = bool.Parse(node.Attributes["hasfloat"].Value);
                    m.HasLength = bool.Parse(node.Attributes["haslength"].Value);
                    m.HasDefault = bool.Parse(node.Attributes["hasdefault"].Value);
                    m.Format = node.Attributes["format"].Value;
                    m.CSharp = node.Attributes["csharp"].Value;
                    m.Java = node.Attributes["java"].Value;
                    mappings.Add(m);
                }
            }

            return mappings;
        }
    }
}
