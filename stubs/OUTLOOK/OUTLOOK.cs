// Stand-in for the mail program that MainForm.SendEmail starts at its path (OutLook_path, Outlook's
// OUTLOOK.EXE) with "-c IPM.Note /a "<file>"": it shows a new message with the file attached (the
// attachment's path and the picture) and sends nothing.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

static class OUTLOOK
{
    [STAThread]
    static void Main(string[] args)
    {
        int a = Array.IndexOf(args, "/a");
        string file = a >= 0 && a + 1 < args.Length ? args[a + 1] : "";
        var form = new Form { Text = "New message", ClientSize = new Size(640, 480) };
        if (File.Exists(file) && ".jpg.bmp.png.tiff".Contains(Path.GetExtension(file).ToLowerInvariant()))
            using (var stream = File.OpenRead(file))
                form.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = new Bitmap(stream) });
        form.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Attachment: " + file });
        Application.Run(form);
    }
}
