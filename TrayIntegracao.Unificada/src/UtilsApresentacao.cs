/*
 * Paints a GroupBox caption and frame in caller-chosen colors onto a given Graphics, with the top
 * border running through the caption's middle and broken where the text sits.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TrayIntegracao.Apresentacao
{
    public static class UtilsApresentacao
    {
        public static void DesenharGroupBox(GroupBox box, Graphics g, Color textColor, Color borderColor, Color backgroundColor)
        {
            if (box != null)
            {
                Brush textBrush = new SolidBrush(textColor);
                Brush borderBrush = new SolidBrush(borderColor);

                Pen borderPen = new Pen(borderBrush);

                SizeF strSize = g.MeasureString(box.Text, box.Font);

                // With a caption 14 high the frame starts at Y+7 and is 7+1 shorter; the -1 on
                // width and height keeps the right and bottom lines inside the client area.
                Rectangle rect = new Rectangle
                    (box.ClientRectangle.X,
                    box.ClientRectangle.Y + (int)(strSize.Height / 2),
                    box.ClientRectangle.Width - 1,
                    box.ClientRectangle.Height - (int)(strSize.Height / 2) - 1);

                g.Clear(backgroundColor);
                g.DrawString(box.Text, box.Font, textBrush, box.Padding.Left, 0);

                g.DrawLine(borderPen, rect.Location, new Point(rect.X, rect.Y + rect.Height));
                g.DrawLine(borderPen, new Point(rect.X + rect.Width, rect.Y), new Point(rect.X + rect.Width, rect.Y + rect.Height));
                g.DrawLine(borderPen, new Point(rect.X, rect.Y + rect.Height), new Point(rect.X + rect.Width, rect.Y + rect.Height));

                // The top border is two segments, up to Padding.Left and from the caption's end to
                // the right edge, so no line crosses the text.
                g.DrawLine(borderPen, new Point(rect.X, rect.Y), new Point(rect.X + box.Padding.Left, rect.Y));
                g.DrawLine(borderPen, new Point(rect.X + box.Padding.Left + (int)strSize.Width, rect.Y), new Point(rect.X + rect.Width, rect.Y));
            }
        }
    }
}
