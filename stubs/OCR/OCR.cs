// Stand-in for the OCR host program that MainForm.DocOCR starts as StartupPath\OCR\OCR.exe with
// "<token> "<picture>" <flag> <flag> <language file>": it shows the picture it is given in a window
// titled with its path (it recognises no text).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

static class OCR
{
    [STAThread]
    static void Main(string[] args)
    {
        string file = args.Length > 1 ? args[1] : "";
        var form = new Form { Text = "OCR - " + file, ClientSize = new Size(640, 480) };
        if (File.Exists(file))
            using (var stream = File.OpenRead(file))
                form.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = new Bitmap(stream) });
        else
            form.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "File not found: " + file });
        Application.Run(form);
    }
}
