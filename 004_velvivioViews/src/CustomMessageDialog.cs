using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace velvivio.Views
{
    /// <summary>
    /// Custom message dialog that supports images
    /// </summary>
    public partial class CustomMessageDialog : Window
    {
        public CustomMessageDialog()
        {
            // Every other constructor chains here, so the named controls exist before any Set
            // method touches them.
            InitializeComponent();
        }

        /// <summary>
        /// Creates a custom message dialog with optional image
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="imagePath">Path to the image file (optional)</param>
        public CustomMessageDialog(string message, string imagePath = null)
            : this()
        {
            // SetMessage runs first because it collapses both images; SetImage afterwards is what
            // makes the first image visible again. With a null or empty path only the message text
            // is shown.
            SetMessage(message);
            if (!string.IsNullOrEmpty(imagePath))
            {
                SetImage(imagePath);
            }
        }

        /// <summary>
        /// Creates a custom message dialog with text above and below image
        /// </summary>
        /// <param name="beforeImageText">Text displayed above the image</param>
        /// <param name="afterImageText">Text displayed below the image</param>
        /// <param name="imagePath">Path to the image file</param>
        public CustomMessageDialog(string beforeImageText, string afterImageText, string imagePath)
            : this()
        {
            // This collapses the single-message text, the middle text and the second image; the
            // first image is only touched when a path is given.
            SetMessageWithImage(beforeImageText, afterImageText, imagePath);
        }

        /// <summary>
        /// Creates a dialog with two images and text in multiple locations
        /// </summary>
        public CustomMessageDialog(string beforeFirstImage, string betweenImages, string afterSecondImage, string firstImagePath, string secondImagePath)
            : this()
        {
            SetMessageWithTwoImages(beforeFirstImage, betweenImages, afterSecondImage, firstImagePath, secondImagePath);
        }

        /// <summary>
        /// Sets the message text and shows only the message
        /// </summary>
        /// <param name="message">The message to display</param>
        public void SetMessage(string message)
        {
            // This is the plain-message layout. Only MessageText stays visible, whatever an
            // earlier Set call had shown.
            MessageText.Text = message;
            MessageText.Visibility = Visibility.Visible;
            
            // Hide image-related controls
            BeforeImageText.Visibility = Visibility.Collapsed;
            MiddleText.Visibility = Visibility.Collapsed;
            AfterImageText.Visibility = Visibility.Collapsed;
            InstructionImage.Visibility = Visibility.Collapsed;
            SecondImage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the message with text positioned above and below the image
        /// </summary>
        /// <param name="beforeImageText">Text displayed above the image</param>
        /// <param name="afterImageText">Text displayed below the image</param>
        /// <param name="imagePath">Path to the image file</param>
        public void SetMessageWithImage(string beforeImageText, string afterImageText, string imagePath)
        {
            // Set the text
            BeforeImageText.Text = beforeImageText;
            AfterImageText.Text = afterImageText;
            
            // Show the new text layout
            BeforeImageText.Visibility = Visibility.Visible;
            AfterImageText.Visibility = Visibility.Visible;
            
            // Hide the original MessageText
            MiddleText.Visibility = Visibility.Collapsed;
            MessageText.Visibility = Visibility.Collapsed;
            SecondImage.Visibility = Visibility.Collapsed;
            
            // Set the image
            if (!string.IsNullOrEmpty(imagePath))
            {
                SetImage(imagePath);
            }
        }

        /// <summary>
        /// Sets the dialog with two images and text in multiple locations
        /// </summary>
        public void SetMessageWithTwoImages(string beforeFirstImage, string betweenImages, string afterSecondImage, string firstImagePath, string secondImagePath)
        {
            // Set the text
            BeforeImageText.Text = beforeFirstImage;
            MiddleText.Text = betweenImages;
            AfterImageText.Text = afterSecondImage;
            
            // Show the text layout
            BeforeImageText.Visibility = Visibility.Visible;
            MiddleText.Visibility = Visibility.Visible;
            AfterImageText.Visibility = Visibility.Visible;
            
            // Hide the original MessageText
            MessageText.Visibility = Visibility.Collapsed;
            
            // Set the images
            if (!string.IsNullOrEmpty(firstImagePath))
            {
                SetImage(firstImagePath);
            }
            
            // Each image is set on its own, so one path can be empty or fail to load while the
            // other still shows. An empty path leaves that image's source and visibility as they
            // were.
            if (!string.IsNullOrEmpty(secondImagePath))
            {
                SetSecondImage(secondImagePath);
            }
        }

        /// <summary>
        /// Sets the image in the dialog
        /// </summary>
        /// <param name="imagePath">Path to the image file</param>
        public void SetImage(string imagePath)
        {
            try
            {
                // UriSource has to be set between BeginInit and EndInit, because the bitmap's
                // properties cannot be changed once EndInit returns.
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // Any exception while building the URI or the bitmap is caught below. It collapses
                // only this image and leaves the surrounding text visible.
                bitmapImage.UriSource = new Uri(imagePath, UriKind.RelativeOrAbsolute);
                bitmapImage.EndInit();
                
                InstructionImage.Source = bitmapImage;
                InstructionImage.Visibility = Visibility.Visible;
            }
            catch
            {
                // If image fails to load, hide the image area
                InstructionImage.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sets the second image in the dialog
        /// </summary>
        /// <param name="imagePath">Path to the second image file</param>
        public void SetSecondImage(string imagePath)
        {
            try
            {
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = new Uri(imagePath, UriKind.RelativeOrAbsolute);
                bitmapImage.EndInit();
                
                SecondImage.Source = bitmapImage;
                SecondImage.Visibility = Visibility.Visible;
            }
            catch
            {
                // If image fails to load, hide the image area
                SecondImage.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Alternative method to set image using embedded resource
        /// </summary>
        /// <param name="resourceKey">Resource key for the image</param>
        public void SetImageResource(string resourceKey)
        {
            try
            {
                // Try to get the image from resources
                var imageSource = FindResource(resourceKey) as BitmapImage;
                if (imageSource != null)
                {
                    InstructionImage.Source = imageSource;
                    InstructionImage.Visibility = Visibility.Visible;
                }
                else
                {
                    InstructionImage.Visibility = Visibility.Collapsed;
                }
            }
            catch
            {
                // If resource fails to load, hide the image area
                InstructionImage.Visibility = Visibility.Collapsed;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult may only be set while the window was opened with ShowDialog. It becomes
            // that call's return value, true for OK.
            this.DialogResult = true;
            this.Close();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // The X button reports false, so callers can tell a dismissal from OK.
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Shows a custom message dialog with optional image
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="message">The message to display</param>
        /// <param name="imagePath">Path to the image file (optional)</param>
        /// <returns>Dialog result</returns>
        public static bool? ShowDialog(Window owner, string message, string imagePath = null)
        {
            var dialog = new CustomMessageDialog(message, imagePath);
            // Owner is set before ShowDialog so that CenterOwner in the XAML places the dialog
            // over that window.
            dialog.Owner = owner;
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Shows a custom message dialog with embedded resource image
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="message">The message to display</param>
        /// <param name="imageResourceKey">Resource key for the image</param>
        /// <returns>Dialog result</returns>
        public static bool? ShowDialogWithResource(Window owner, string message, string imageResourceKey)
        {
            var dialog = new CustomMessageDialog();
            dialog.Owner = owner;
            // The order matters as in the message constructor: SetMessage collapses the image,
            // then SetImageResource may show it again. Swapping the calls would always hide it.
            dialog.SetMessage(message);
            dialog.SetImageResource(imageResourceKey);
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Shows a custom message dialog with text above, image, and text below
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="beforeImageText">Text displayed above the image</param>
        /// <param name="afterImageText">Text displayed below the image</param>
        /// <param name="imagePath">Path to the image file</param>
        /// <returns>Dialog result</returns>
        public static bool? ShowDialogWithImageInMiddle(Window owner, string beforeImageText, string afterImageText, string imagePath)
        {
            var dialog = new CustomMessageDialog(beforeImageText, afterImageText, imagePath);
            dialog.Owner = owner;
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Shows a dialog with two images and text in multiple locations
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="beforeFirstImage">Text displayed above the first image</param>
        /// <param name="betweenImages">Text displayed between the two images</param>
        /// <param name="afterSecondImage">Text displayed below the second image</param>
        /// <param name="firstImagePath">Path to the first image file</param>
        /// <param name="secondImagePath">Path to the second image file</param>
        /// <returns>Dialog result</returns>
        public static bool? ShowDialogWithTwoImages(Window owner, string beforeFirstImage, string betweenImages, string afterSecondImage, string firstImagePath, string secondImagePath)
        {
            var dialog = new CustomMessageDialog(beforeFirstImage, betweenImages, afterSecondImage, firstImagePath, secondImagePath);
            dialog.Owner = owner;
            return dialog.ShowDialog();
        }
    }
}
