/*
 * Declares part of a Windows Phone page class that holds an application identifier constant, a
 * popup reference and a static delegate field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Controls.Primitives;
using ChineseInput;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Media;

namespace ChineseInput
{
    public partial class MainPage : PhoneApplicationPage
    {
        private const string APP_ID = "YOUR_APP_ID";


        /// <summary>
        /// Each page instance has its own popup, while the static field below is shared by every
        /// MainPage.
        /// </summary>
        private Popup popup;
        private static Action bc;


    }
}
