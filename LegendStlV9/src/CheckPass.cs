/*
 * Validates a license file named pass.txt in the startup folder, with an expiry time on its first
 * line and a password on its second. The password passes only if it equals the value Util derives
 * from a network adapter's physical address and that expiry. IsOk shows a message box and returns
 * 0 on any failure, returns 1 for the fixed open-ended first line, and returns 2 while the expiry
 * is still in the future.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using UtlLib;

namespace LegendStlV9
{
  class CheckPass
  {
    public DateTime EndT;

    // pass.txt: 1行目 期限 yyyyMMddHHmm, 2行目 パスワード
    public int IsOk()
    {
      MessageShow messageShow = new MessageShow();
      string passFile = Path.Combine(Application.StartupPath, "pass.txt");
      if (!File.Exists(passFile))
      {
        messageShow.mess = "pass.txt がありません。";
        return 0;
      }
      string[] lines = File.ReadAllLines(passFile);
      // EndT is filled here as a side effect, and the caller may read it after a result of 2.
      if (lines.Length < 2 || !DateTime.TryParseExact(lines[0], "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out EndT))
      {
        messageShow.mess = "pass.txt の形式が違います。";
        return 0;
      }
      // A match on any one adapter is enough, and the expiry is part of the derived value, so
      // editing the date alone invalidates the password.
      if (!NetworkInterface.GetAllNetworkInterfaces().Any(ni => Util.GetPassFromMacAdressAndDate(ni.GetPhysicalAddress().ToString(), EndT, string.Empty) == lines[1]))
      {
        messageShow.mess = "パスワードが違います。";
        return 0;
      }
      // This is compared as text before the time test, so this exact first line returns 1 without
      // being checked against now.
      if (lines[0] == "999912312359")
      {
        return 1;
      }
      if (EndT > DateTime.Now)
      {
        return 2;
      }
      messageShow.mess = "使用期限が過ぎています。";
      return 0;
    }
  }
}
