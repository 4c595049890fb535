/*
 * Data holder pairing an image with two strings, content and tag; it has no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Net.Browser;

namespace ChineseInput
{
    public class WhatsApp_Emoji
    {
        public ImageSource imagesource { get; set; }
        public string content { get; set; }
        public string tag { get; set; }
    }
}
