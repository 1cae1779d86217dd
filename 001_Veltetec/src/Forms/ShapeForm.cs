/*
 * Lays out five shape tool buttons in a single row on a borderless pop-up, each a 48-pixel square,
 * and sizes the window to fit them exactly; their images and handlers are not set here.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The shape tools pop-up; MainForm.ShapeFormAndTextInsert.cs gives its buttons images and handlers.</summary>
    public class ShapeForm : Form
    {
        public TipButton btinsterFont, btetRectangle, btetIsosceles_tri, btetEllipse, btetConcentriCircles;

        public ShapeForm()
        {
            btinsterFont = Make<TipButton>("btinsterFont");
            btetRectangle = Make<TipButton>("btetRectangle");
            btetIsosceles_tri = Make<TipButton>("btetIsosceles_tri");
            btetEllipse = Make<TipButton>("btetEllipse");
            btetConcentriCircles = Make<TipButton>("btetConcentriCircles");
            // x advances by 48 per button, so the buttons sit at 0, 48, 96, 144 and 192, and x
            // ends at 240, which becomes the client width.
            int x = 0;
            foreach (TipButton b in new[] { btinsterFont, btetRectangle, btetIsosceles_tri, btetEllipse, btetConcentriCircles })
            {
                b.SetBounds(x, 0, 48, 48);
                x += 48;
                Controls.Add(b);
            }
            ClientSize = new System.Drawing.Size(x, 48);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }
}
