/*
 * A Button subtype that adds no members and behaves as a plain WPF Button.
 */
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {
    public class WPFButton : Button {
    }
}
