/*
 * Shows an animated GIF named by a resource URI in `pictureBox`, a Windows Forms control. Each
 * change of `GifSource` releases the previous bitmap and stream, loads the resource into a
 * `System.Drawing.Bitmap` and stretches it into the box. Any failure is swallowed and leaves the
 * box cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Interaction logic for WinFormsAniGif.xaml
    /// </summary>
    public partial class WinFormsAniGif : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// A string that is empty or not an absolute URI makes the `Uri` constructor throw; the
        /// catch below swallows that and leaves no image.
        /// </summary>
        public static readonly DependencyProperty GifSourceProperty = DependencyProperty.Register(
            "GifSource", typeof( string ), typeof( WinFormsAniGif ), new UIPropertyMetadata( string.Empty, GifSourcePropertyChanged ) );

        public WinFormsAniGif()
        {
            InitializeComponent();
        }

        public string GifSource
        {
            get { return (string)GetValue( GifSourceProperty ); }
            set { SetValue( GifSourceProperty, value ); }
        }
        private static void GifSourcePropertyChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
        {
            var me = ( sender as WinFormsAniGif );
            if( me != null )
                me.UpdateAnimation();
        }
        System.Drawing.Bitmap lastBmp;
        System.IO.Stream lastStream;
        private void UpdateAnimation()
        {
            try
            {
                // The image is detached before the bitmap is disposed, so the box never holds a
                // disposed bitmap.
                pictureBox.Image = null;
                if( lastBmp != null )
                {
                    lastBmp.Dispose();
                    lastBmp = null;
                }
                if( lastStream != null )
                {
                    // The stream is kept open alongside the bitmap because a `System.Drawing`
                    // bitmap built from a stream needs that stream for the bitmap's lifetime; it
                    // is closed only once the bitmap is gone.
                    lastStream.Close();
                    lastStream.Dispose();
                    lastStream = null;
                }
                if( GifSource != null )
                {
                    Uri uri = new Uri( GifSource );
                    if( uri != null )
                    {
                        lastStream = System.Windows.Application.GetResourceStream( uri ).Stream;
                        lastBmp = new System.Drawing.Bitmap( lastStream );
                        // `StretchImage` scales the GIF to the box's size without keeping the
                        // aspect ratio.
                        pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                        pictureBox.Image = lastBmp;
                    }
                }
            }
            catch( Exception )
            {
            }
        }
    }
}
