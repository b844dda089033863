/*
 * A window that uses the WPF controls as an application would (Windows only): a search box with a
 * grayed hint and a clear button, a list whose items are reordered by dragging, and two lists
 * joined by a drag-and-drop manager that copies songs from the left list into the right one.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelsaTra.GarmeRix;
using BelsaTra.Utils;
using DragDropManager;

namespace WpfExample
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            UIDispatcher.Initialize();
            // brushes that the host application's skin gives the drop adorner
            app.Resources["TormeraSkinFGColor"] = Brushes.SteelBlue;
            app.Resources["RS_Brush_DnD_Preview_ToLocal"] = new SolidColorBrush(Color.FromArgb(60, 70, 130, 180));

            var search = new WPFInfoTextBox { GrayedText = "Search songs", ClearButtonTooltip = "Clear", HasXButton = true };

            var queue = new ObservableCollection<string> { "Intro", "Verse", "Chorus", "Outro" };
            var reorderable = new WPFReorderableListBox { ItemsSource = queue, Height = 120 };
            reorderable.ItemsReordered += (sender, e) => queue.Move(reorderable.OriginalItemIndex, reorderable.FinalItemIndex);

            var songs = new ObservableCollection<string> { "Song A", "Song B", "Song C" };
            var playlist = new ObservableCollection<string>();
            var songList = new ListBox { ItemsSource = songs, Width = 150, Height = 120 };
            var playlistBox = new ListBox { ItemsSource = playlist, Width = 150, Height = 120 };
            new ListViewDragDropManager<string>(songList, null);
            var dropManager = new ListViewDragDropManager<string>(playlistBox, null);
            dropManager.GetDragTarget += info => DragInfo.eDropTarget.list_target;
            dropManager.OnDrop += info => playlist.Add((string)info.Data);

            var lists = new StackPanel { Orientation = Orientation.Horizontal };
            lists.Children.Add(songList);
            lists.Children.Add(playlistBox);
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(search);
            panel.Children.Add(reorderable);
            panel.Children.Add(lists);

            app.Run(new Window { Title = "Back end controls", Width = 360, Height = 340, Content = panel });
        }
    }
}
