using System;
using System.Drawing;

namespace Framework.UI.WinForm.Controls.RTF
{
    /// <summary>
    /// The face image picked in the face popup.
    /// </summary>
    public class SelectFaceArgs : EventArgs
    {
        public SelectFaceArgs(FaceImage img)
        {
            Img = img;
        }

        public FaceImage Img { get; private set; }
    }

    /// <summary>
    /// A face image and the file it was loaded from.
    /// </summary>
    public class FaceImage
    {
        public string FullName { get; set; }
        public Image Image { get; set; }
    }
}
