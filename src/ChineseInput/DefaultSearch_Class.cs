/*
 * A plain data holder with four string properties for one search entry. Each property is backed by
 * its own private field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChineseInput
{
    public class DefaultSearch_Class
    {
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _ID;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        private string _Title;
        private string _Image;

        /// <summary>
        /// The setters store any value as given, null included; no property checks what Link or
        /// Image contains.
        /// </summary>
        public string Link
        {
            get { return _Link; }
            set { _Link = value; }
        }

        private string _Link;
    }
}
