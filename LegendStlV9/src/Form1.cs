/*
 * Shows a legend drawing on a white client area that is one page in size, and offers a menu item
 * that writes the same lists to a PDF. LoadLgdFile splits a .lgd file into shape lines kept in
 * aList and text lines kept in sunList. OnPaint renders both, flipping y so that the file's
 * bottom-left origin maps onto the form's top-left. The title is set by VersinMess and then by
 * SetHonban, and that order matters because SetHonban appends to the current Text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace LegendStlV9
{
  public class Form1 : Form
  {
    /// <summary>
    /// Every y from the file is subtracted from this value to flip the axis, so y 700 is drawn at
    /// 142.
    /// </summary>
    private const int PAGE_HEIGHT = 842;

    /// <summary>
    /// These lists are internal so the tests can read them, and each load replaces them entirely.
    /// </summary>
    internal List<string> aList = new List<string>();
    internal List<string> sunList = new List<string>();

    private Font font = new Font("MS Gothic", 15.0f, GraphicsUnit.Pixel);

    public Form1()
    {
      Menu = new MainMenu(new MenuItem[] { new MenuItem("PDF出力", PdfClick) });
      ClientSize = new Size(595, PAGE_HEIGHT);
      BackColor = Color.White;
    }

    public void VersinMess()
    {
      Text = "LegendStlV9 Ver." + Assembly.GetExecutingAssembly().GetName().Version;
    }

    public void SetHonban(int checkNo, DateTime endT)
    {
      if (checkNo == 2)
      {
        Text += " 期限 " + endT.ToString("yyyy/MM/dd HH:mm");
      }
    }

    // .lgd: '+'を含む行は aList (種類+x,y+x,y+...), それ以外の行は sunList (x,y,テキスト)
    public void LoadLgdFile(string fileStr)
    {
      if (!File.Exists(fileStr))
      {
        MessageShow messageShow = new MessageShow();
        messageShow.mess = fileStr + " がありません。";
        return;
      }
      string[] lines = File.ReadAllLines(fileStr, Encoding.UTF8);
      // A line counts as a shape if it has any '+'. Blank lines are dropped from the text list
      // only, and they can never reach this list.
      aList = lines.Where(s => s.Contains("+")).ToList();
      sunList = lines.Where(s => !s.Contains("+") && !string.IsNullOrWhiteSpace(s)).ToList();
      // Forces a repaint so the newly loaded lists are drawn.
      Invalidate();
    }

    // UtilPdf.CreatePdf と同じ描き方 (原点は左下, y は上向き)
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      g.SmoothingMode = SmoothingMode.AntiAlias;
      foreach (string pline in aList)
      {
        string[] Dot = pline.Split('+');
        // The first field selects the style. Kind 1 is a filled closed shape, 2 is a filled open
        // polyline edged in red, 3 is a black closed outline of width 2, 10 is a thin black closed
        // outline, and any other kind is a red closed outline.
        int m = int.Parse(Dot[0]);
        // The kind field has no comma, so the length filter drops it. For example,
        // "3+50,700+250,700" gives the points (50,142) and (250,142).
        PointF[] points = Dot.Select(pX => pX.Split(',')).Where(xy => xy.Length == 2)
          .Select(xy => new PointF(float.Parse(xy[0]), PAGE_HEIGHT - float.Parse(xy[1]))).ToArray();
        GraphicsPath path = new GraphicsPath();
        path.AddLines(points);
        if (m != 2)
        {
          path.CloseFigure();
        }
        if (m == 1 || m == 2)
        {
          g.FillPath(Brushes.Black, path);
        }
        if (m != 1)
        {
          g.DrawPath(new Pen(m == 3 || m == 10 ? Color.Black : Color.Red, m == 10 ? 0.8f : 2.0f), path);
        }
      }
      // This converts the font's design-unit ascent to pixels, so subtracting it places the
      // baseline rather than the top of the text at the file's y.
      float ascent = font.Size * font.FontFamily.GetCellAscent(FontStyle.Regular) / font.FontFamily.GetEmHeight(FontStyle.Regular);
      foreach (string TempStr in sunList)
      {
        string[] SunStr = TempStr.Split(',');
        // A text line needs exactly three fields, so any line whose text contains a comma is not
        // drawn.
        if (SunStr.Length == 3)
        {
          g.DrawString(SunStr[2], font, Brushes.Black, float.Parse(SunStr[0]), PAGE_HEIGHT - float.Parse(SunStr[1]) - ascent);
        }
      }
    }

    private void PdfClick(object sender, EventArgs e)
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = "PDF (*.pdf)|*.pdf";
      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        MessageShow messageShow = new MessageShow();
        // CreatePdf returns a status string, such as ok or an error message, and it is shown
        // exactly as returned.
        messageShow.mess = UtilPdf.CreatePdf(saveFileDialog.FileName, aList, sunList);
      }
    }
  }
}
