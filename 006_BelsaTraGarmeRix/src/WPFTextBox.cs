/*
 * A text box that, on touch devices, launches StartKbd.exe on focus unless an on-screen keyboard
 * process named osk or tabtip is already running. This avoids opening a second keyboard each time
 * focus moves between boxes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using BelsaTra.Utils;
using Control = System.Windows.Controls.Control;
using TextBox = System.Windows.Controls.TextBox;

namespace BelsaTra.GarmeRix {
    public class WPFTextBox : TextBox {
        public WPFTextBox() {
            GotFocus += WPFTextBox_GotFocus;
        }

        private void WPFTextBox_GotFocus(object sender, RoutedEventArgs e) {
            if(!GenUtils.IsTouchDevice())
                return;
            // A running osk or tabtip process means a keyboard is already open, so no new one is
            // started.
            var procs = Process.GetProcessesByName("osk").ToArray();
            if(procs.Any())
                return;
            var procs2 = Process.GetProcessesByName("tabtip").ToArray();
            if(procs2.Any())
                return;
            const string tc = @"StartKbd.exe";
            // Any failure to start the keyboard is ignored, so focusing the box never throws from
            // here.
            try {
                Process.Start(tc);
            } catch(Exception) {}
        }
    }
}
