/*
 * Static helpers for input feedback and visuals. They vibrate the device, play one of three WAV
 * effects that are loaded once into a dictionary keyed by name, and fade an element out over half
 * a second before collapsing it. Each fade builds its own storyboard, whose Completed handler
 * removes itself.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Devices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
namespace ChineseInput.Class {
    public sealed class Effects {
        static SoundEffect effect_Button = SoundEffect.FromStream(TitleContainer.OpenStream("Sounds/Button.wav"));
        static SoundEffect effect_Space = SoundEffect.FromStream(TitleContainer.OpenStream("Sounds/Space.wav"));
        static SoundEffect effect_Special = SoundEffect.FromStream(TitleContainer.OpenStream("Sounds/Special.wav"));
        /// <summary>
        /// Static fields initialize in textual order, so the three effects above are already loaded
        /// when this dictionary is built.
        /// </summary>
        private static readonly Dictionary<string, SoundEffect> EffectDictionary = new Dictionary<string, SoundEffect>(){
                { "Button", effect_Button },
                { "Space", effect_Space },
                { "Special", effect_Special },
        };

        /// <summary>轻震一下</summary>
        public static void Vibrate() {
            VibrateController VC = VibrateController.Default;
            // Fixed 20 ms pulse, the light tap used when no duration is given.
            VC.Start(TimeSpan.FromMilliseconds(20));
        }
        /// <summary>震一下</summary>
        public static void Vibrate(bool IsEnable,int Milliseconds) {
            // A disabled setting returns before the vibrate controller is touched.
            if (!IsEnable) return;
            VibrateController VC = VibrateController.Default;
            VC.Start(TimeSpan.FromMilliseconds(Milliseconds));
        }
        /// <summary>播放音频</summary>
        public static void PlaySound(string type) {
            // An unknown name such as "Enter" plays nothing and raises no error.
            if (EffectDictionary.ContainsKey(type)) {
                // Pumps the XNA framework dispatcher, which XNA audio expects in a non-XNA app
                // before Play is called.
                FrameworkDispatcher.Update();
                EffectDictionary[type].Play();
            }
        }
        /// <summary>播放音频</summary>
        public static void PlaySound(bool IsEnable, string type) {
            // Same lookup as the overload above, gated by the caller's enable flag.
            if (!IsEnable) return;
            if (EffectDictionary.ContainsKey(type)) {
                FrameworkDispatcher.Update();
                EffectDictionary[type].Play();
            }
        }
        /// <summary>从Hexa字符串获得Color</summary>
        public static SolidColorBrush GetColorFromHexa(string hexaColor) { return new SolidColorBrush(Color.FromArgb(Convert.ToByte(hexaColor.Substring(1, 2), 16), Convert.ToByte(hexaColor.Substring(3, 2), 16), Convert.ToByte(hexaColor.Substring(5, 2), 16), Convert.ToByte(hexaColor.Substring(7, 2), 16))); }
        /// <summary>系统是否是白色主题</summary>
        public static bool IsLightTheme() { if (((Color)(Application.Current.Resources["PhoneForegroundColor"])).ToString() == "#DE000000") return true; else return false; }
        /// <summary>渐变并收缩</summary>
        public static void FadeOutAndCollapse(UIElement target) {
            DoubleAnimation fadeOutAnimation = new DoubleAnimation();
            fadeOutAnimation.From = 1.0;
            fadeOutAnimation.To = 0;
            fadeOutAnimation.Duration = TimeSpan.FromSeconds(0.5);
            fadeOutAnimation.AutoReverse = false;
            Storyboard.SetTargetProperty(fadeOutAnimation, new PropertyPath("Opacity"));
            Storyboard.SetTarget(fadeOutAnimation, target);
            Storyboard sb = new Storyboard();
            sb.Children.Add(fadeOutAnimation);
            // Declared as null first so the lambda can refer to itself and unsubscribe, leaving no
            // handler on the finished storyboard.
            EventHandler eh = null;
            eh = (s, args) => {
                // Collapsing happens only after the fade ends. Stop then releases the animated
                // Opacity back to its base value, so the element is not left invisible if it is
                // shown again later.
                target.Visibility = Visibility.Collapsed;
                sb.Stop();
                sb.Completed -= eh;
            };
            sb.Completed += eh;
            sb.Begin();
        }
        /// <summary>延时渐变并收缩</summary>
        public static void FadeOutAndCollapse(UIElement target, double _BeginTime) {
            DoubleAnimation fadeOutAnimation = new DoubleAnimation();
            fadeOutAnimation.From = 1.0;
            fadeOutAnimation.To = 0;
            // Delays the fade within the storyboard: with 1.5, opacity runs from 1 to 0 between
            // 1.5 s and 2.0 s, and the element collapses after that.
            fadeOutAnimation.BeginTime = TimeSpan.FromSeconds(_BeginTime);
            fadeOutAnimation.Duration = TimeSpan.FromSeconds(0.5);
            fadeOutAnimation.AutoReverse = false;
            Storyboard.SetTargetProperty(fadeOutAnimation, new PropertyPath("Opacity"));
            Storyboard.SetTarget(fadeOutAnimation, target);
            Storyboard sb = new Storyboard();
            sb.Children.Add(fadeOutAnimation);
            EventHandler eh = null;
            eh = (s, args) => {
                target.Visibility = Visibility.Collapsed;
                sb.Stop();
                sb.Completed -= eh;
            };
            sb.Completed += eh;
            sb.Begin();
        }
    }
}
