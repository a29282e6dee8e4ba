/*
 * Launches the app: it stops if another process of the same name runs, and continues only when the
 * pass check returns 1 or 2. It then plays a splash animation, loads a file given as the single
 * command-line argument, passes the check result to the form and runs it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using UtlLib;

namespace LegendStlV9
{
  static class Program
  {

    [STAThread]
    static void Main()
    {
      Process[] ps = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
      // The list includes this process, so a length above 1 means another instance exists.
      if (ps.Length > 1)
      {
        MessageShow messageShow = new MessageShow();
        messageShow.mess = "２重起動です。";
        Application.Exit();
        return;
      }

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Form1 form1 = new Form1();
      form1.VersinMess();
      CheckPass checkPass = new CheckPass();
      int checkNo = checkPass.IsOk();
      // Any other result ends startup before the main window opens.
      if (checkNo != 1 && checkNo != 2 ) {
        Application.Exit();
        return;
      }
      SplashScreen splashScreen = new SplashScreen();
      splashScreen.Show();
      splashScreen.Refresh();

      string str = "";
      List<string> text;
      text = new List<string>();
      text.Add("作");
      text.Add("っ");
      text.Add("て");
      text.Add("み");
      text.Add("よ");
      text.Add("う");
      text.Add("！");

      // Seven characters at 100 ms each take about 0.7 s, and DoEvents lets the splash repaint
      // between steps.
      foreach (string value in text)
      {
        str += value;
        splashScreen.Mess = str;
        Application.DoEvents();
        System.Threading.Thread.Sleep(100);
      }
      splashScreen.Close();
      string fileStr = String.Empty;
      string[] args = Environment.GetCommandLineArgs();
      // args[0] is the program path, so length 2 means exactly one argument.
      if ( args.Length == 2)
      {
        fileStr = args[1];
        form1.LoadLgdFile(fileStr);
      }
      form1.SetHonban(checkNo , checkPass.EndT);
      Application.Run(form1);
    }


  }
}
