/*
 * Pairs a language value with a text so that a disk-menu string serializes as an element with a
 * Lang attribute and the text as its content.
 */
using System.Xml.Serialization;

namespace TORBENIX.Projects.DiskMenus
{
    public class LanguageItem
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while reading.
        /// </summary>
        public LanguageItem()
        {
        }

        public LanguageItem(string lang, string text)
        {
            this.Language = lang;
            this.Text = text;
        }

        [XmlAttribute("Lang")]
        public string Language 
        {
            get { return language; }
            set { language = value; }
        }
        private string language;

        [XmlText]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        private string text;
        
        /// <summary>
        /// Prints, for example, en 'Play' when Language is en and Text is Play.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} '{1}'", Language, Text);
        }
    }
}
