/*
 * These xUnit tests check UtilPdf.CreatePdf, the list loading and title of Form1, and the password
 * and hash helpers in Util, each through its public results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LegendStlV9;
using UtlLib;
using Xunit;

namespace Tests
{
  public class LegendTests
  {
    [Fact]
    public void CreatePdfWritesDrawingAndReturnsErrors()
    {
      // If this font file is absent, another font file is copied to the same path, so that the
      // path exists before CreatePdf runs.
      string font = @"c:\windows\fonts\msgothic.ttc";
      if (!File.Exists(font))
      {
        File.Copy("/usr/share/fonts/truetype/wqy/wqy-microhei.ttc", font);
      }
      string pdf = Path.GetTempFileName();
      List<string> sunList = new List<string> { "100,300,凡例" };
      // The list holds one line each of kinds 3, 10 and 2.
      List<string> aList = new List<string> { "3+50,700+250,700", "10+50,650+250,650", "2+200,450+300,450+300,550" };
      Assert.Equal("ok", UtilPdf.CreatePdf(pdf, aList, sunList));
      Assert.StartsWith("%PDF", File.ReadAllText(pdf));
      // An empty shape list gives the fixed result Data error.
      Assert.Equal("Data error", UtilPdf.CreatePdf(pdf, new List<string>(), sunList));
      // The expected text is taken from the runtime's own FormatException for the same bad number,
      // so the assertion does not depend on the message language.
      string message = Assert.Throws<FormatException>(() => float.Parse("5x")).Message;
      Assert.Equal(message, UtilPdf.CreatePdf(Path.GetTempFileName(), new List<string> { "3+5x,700+250,700" }, sunList));
    }

    [Fact]
    public void LoadLgdFileFillsListsAndTitleShowsEnd()
    {
      string lgd = Path.GetTempFileName();
      // The file holds one shape line, a blank line, a second shape line and one text line.
      File.WriteAllText(lgd, "3+50,700+250,700\n\n1+50,450+150,450+150,550\n100,300,凡例\n", Encoding.UTF8);
      Form1 form1 = new Form1();
      form1.VersinMess();
      form1.LoadLgdFile(lgd);
      // Loading the file twice proves that the lists are replaced rather than appended to.
      form1.LoadLgdFile(lgd);
      Assert.Equal(new List<string> { "3+50,700+250,700", "1+50,450+150,450+150,550" }, form1.aList);
      Assert.Equal(new List<string> { "100,300,凡例" }, form1.sunList);

      DateTime endT = new DateTime(2030, 12, 31, 23, 59, 0);
      // A check result of 1 leaves the version title unchanged, and a result of 2 then appends the
      // expiry in yyyy/MM/dd HH:mm format.
      form1.SetHonban(1, endT);
      string title = form1.Text;
      Assert.Equal("LegendStlV9 Ver." + typeof(Form1).Assembly.GetName().Version, title);
      form1.SetHonban(2, endT);
      Assert.StartsWith(title, form1.Text);
      Assert.Contains("2030/12/31 23:59", form1.Text);
    }

    [Fact]
    public void PasswordDependsOnMacDateAndKeyButNotSeparators()
    {
      DateTime t = new DateTime(2030, 1, 2, 3, 4, 0);
      // The same address written with colons, with hyphens or with no separators must give one
      // password. Moving the time by one minute, or using a different key, must change it.
      string pass = Util.GetPassFromMacAdressAndDate("00:11:22:AA:BB:CC", t, string.Empty);
      Assert.Equal(pass, Util.GetPassFromMacAdressAndDate("00-11-22-AA-BB-CC", t, string.Empty));
      Assert.Equal(pass, Util.GetPassFromMacAdressAndDate("001122AABBCC", t, string.Empty));
      Assert.NotEqual(pass, Util.GetPassFromMacAdressAndDate("001122AABBCC", t.AddMinutes(1), string.Empty));
      Assert.NotEqual(pass, Util.GetPassFromMacAdressAndDate("001122AABBCC", t, "OTHER_KEY"));
    }

    [Fact]
    public void HashesAreSha256AndCatchTampering()
    {
      // Both hash helpers must return this same fixed hex digest for abc.
      string abc = "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad";
      Assert.Equal(abc, Util.sha256encrypt("abc"));
      Assert.Equal(abc, Util.CreateStringHash("abc"));

      string hashed = Util.CreateStringHash("凡例データ", Encoding.UTF8);
      string original;
      // A freshly hashed string must be reported as intact and must return its original text
      // through the out value.
      Assert.False(Util.IsStringCorrupted(hashed, Encoding.UTF8, out original));
      Assert.Equal("凡例データ", original);
      // Changing the first character, keeping only the trailing 44 characters, replacing the last
      // character, or replacing the last two with padding must each be reported as corrupted, with
      // original null wherever this is checked.
      Assert.True(Util.IsStringCorrupted("X" + hashed.Substring(1), Encoding.UTF8, out original));
      Assert.Null(original);
      Assert.True(Util.IsStringCorrupted(hashed.Substring(hashed.Length - 44), Encoding.UTF8, out original));
      Assert.True(Util.IsStringCorrupted(hashed.Substring(0, hashed.Length - 1) + "!", Encoding.UTF8, out original));
      Assert.True(Util.IsStringCorrupted(hashed.Substring(0, hashed.Length - 2) + "==", Encoding.UTF8, out original));
      Assert.Null(original);
    }
  }
}
