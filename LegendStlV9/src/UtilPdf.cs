/*
 * Writes a PDF to the given path: it first draws shapes from the '+'-separated strings in aList,
 * then places text labels from sunList on top of them. It returns "ok" on success, "Data error" on
 * a bad path or empty aList, and otherwise the message of any exception thrown while writing. Each
 * shape's first field is both its style code and its fill mode, and its comma pairs become path
 * points.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using System.IO;
using UtlLib;

using iTextSharp.text;
using iTextSharp.text.pdf;


namespace LegendStlV9
{
    class UtilPdf
    {
        //aList: 종류+x,y+x,y+...
        //sunList: x+","+y+","+텍스트
        public static string CreatePdf(string strPath, List<string> aList, List<string> sunList)
        {
            if (strPath == null || strPath == string.Empty || aList == null || aList.Count == 0)
            {
                return "Data error";
            }

            Document document;
            PdfWriter writer;
            PdfContentByte PdfC;  
            int m, k;
            string[] Dot;
            int p, n;
            string[] xy;
            float x,y , f;
            BaseFont bf;
            int i;
            string[] SunStr;
            float twx, twy;
            try
            {
                document = new Document();
                
                // FileMode.Create overwrites any existing file at strPath.
                writer = PdfWriter.GetInstance(document, new System.IO.FileStream(strPath, System.IO.FileMode.Create));
                document.Open();

                PdfC = writer.DirectContent;

                /* 라인처리 */
                for (k = 0; k < aList.Count; k++)
                {
                    string pline = aList[k];
                    Dot = pline.Split(new char[] { '+' });
                    p = 0;
                    m = 0;
                    // Saving here and restoring after the shape is painted keeps each shape's
                    // width and colours from carrying over to the next shape.
                    PdfC.SaveState(); /*선, 면 처리위함 */
                    if (Dot[0] == "3")  //선
                    {

                        PdfC.SetLineWidth(2.0f);
                        PdfC.SetColorStroke(iTextSharp.text.BaseColor.Black);
                    }
                    else if (Dot[0] == "10") //치수선
                    {
                        PdfC.SetLineWidth(0.8f);
                        PdfC.SetColorStroke(iTextSharp.text.BaseColor.Black);

                    }
                    else  //면
                    {
                        PdfC.SetLineWidth(2.0f);
                        PdfC.SetColorStroke(iTextSharp.text.BaseColor.Red);
                        // Every filled shape uses the same black fill, whatever its style code.
                        PdfC.SetColorFill(iTextSharp.text.BaseColor.Black); //모두 같은 색으로 함
                    }

                   
                    for (n = 0; n < Dot.Length; n++)
                    {
                        string pX = Dot[n];
                        xy = pX.Split(new char[] { ',' });
                        if (xy.Length == 2)
                        {
                            // float.Parse uses the current culture, so the decimal separator in
                            // the coordinates must match it.
                            x = float.Parse(xy[0]);
                            y = float.Parse(xy[1]);
                            // The first pair starts the path with MoveTo and later pairs add
                            // segments. For example, "1+10,20+30,40+50,20" moves to (10,20), draws
                            // lines to (30,40) and (50,20), and fills the triangle.
                            if (p == 0)
                            {
                                PdfC.MoveTo(x, y);
                            }
                            else
                            {
                                PdfC.LineTo(x, y);
                            }
                            p++;
                        }
                        else if (n == 0 && xy.Length == 1)
                        {
                            // Dot[0] is also the style code, so "3" and "10" give m = 3 and 10,
                            // which leads to a closed stroke. "1" fills and "2" fills and strokes.
                            // A non-integer first field throws a FormatException, which is caught
                            // below.
                            m = int.Parse(xy[0]);
                        }
                    }
                   
                    if (m == 1)
                    {
                        PdfC.Fill();
                    }
                    else if (m == 2)
                    {
                        PdfC.FillStroke();
                    }
                    else
                    {
                        PdfC.ClosePathStroke();
                    }
                    
                  
                   PdfC.RestoreState(); /*선, 면 처리위함 */
                } /* for k  라인 */

                f = 15.0f;
                // Uses the first face of the MS Gothic collection from the Windows fonts folder
                // with Identity-H encoding, without embedding it in the PDF.
                bf = BaseFont.CreateFont(@"c:\windows\fonts\msgothic.ttc,0", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                for (i = 0; i < sunList.Count; i++)
                {
                    string TempStr = sunList[i];
                    SunStr = TempStr.Split(new char[] { ',' });
                    // An entry whose text contains a comma splits into more than three fields and
                    // is skipped.
                    if (SunStr.Length == 3)
                    {
                        twx = float.Parse(SunStr[0]);
                        twy = float.Parse(SunStr[1]);
                        PdfC.BeginText();
                        
                        PdfC.SetFontAndSize(bf, f);
                        PdfC.MoveText(twx, twy);
                        PdfC.ShowText(new PdfTextArray(SunStr[2]));
                        PdfC.EndText();
                    }

                }
                // Closing the document finishes the PDF and writes it to the file.
                document.Close();
            }
            catch (Exception em)
            {
                return em.Message;
            }
            return "ok";
        }




    } //end class
} //end namespace
