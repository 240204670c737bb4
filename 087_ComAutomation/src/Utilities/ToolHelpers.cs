using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using IxreRo;

namespace Utilities
{
  internal class ToolHelpers
  {
    public static List<string> ToStringList(string[] items)
    {
      List<string> stringList = new List<string>();
      foreach (string str in items)
        stringList.Add(str);
      return stringList;
    }

    public static Process FindProcess(string name)
    {
      foreach (Process process in Process.GetProcesses())
      {
        if (process.ProcessName.ToLower().Contains(name.ToLower()))
          return process;
      }
      return (Process) null;
    }

    public static string ReadConfigValue(string hostName)
    {
      string hostIp = string.Empty;
      string configPath = string.Empty;
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      string path = Path.Combine(Application.StartupPath, "ipconfig1\x0001.xml");
      if (File.Exists(path))
      {
        try
        {
          string xml;
          using (StreamReader streamReader = new StreamReader(path))
            xml = streamReader.ReadToEnd();
          if (!string.IsNullOrEmpty(xml))
          {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            foreach (XmlNode row in xmlDocument.SelectNodes("/IpNameInfo/Row"))
            {
              dictionary.Add(row.SelectSingleNode("HostName").InnerText, row.SelectSingleNode("HostIP").InnerText);
              if (row.SelectSingleNode("HostName").InnerText == hostName)
                hostIp = row.SelectSingleNode("HostIP").InnerText;
            }
            foreach (XmlNode selectNode in xmlDocument.SelectNodes("/IconInfo/Row"))
            {
              if (selectNode.SelectSingleNode("tsText").InnerText == hostIp)
                configPath = dictionary[selectNode.SelectSingleNode("Remark").InnerText] + "\\ConfigServer.txt";
            }
          }
        }
        catch
        {
        }
      }
      return configPath;
    }

    public static bool MatchesPattern(string text)
    {
      return new Regex("^(?![0-9]+$)[a-zA-Z0-9]{8}$").IsMatch(text);
    }

    public static string ToHexEncoded(string text)
    {
      string str = "";
      try
      {
        foreach (int ch in text)
          str += string.Format("{0:X2}", (object) Convert.ToUInt32(ch.ToString()));
      }
      catch
      {
        return string.Empty;
      }
      return str.ToUpper();
    }

    public static string FromHexString(string hex)
    {
      string str = "";
      while (hex.Length > 0)
      {
        str += Convert.ToChar(Convert.ToUInt32(hex.Substring(0, 2), 16)).ToString();
        hex = hex.Substring(2, hex.Length - 2);
      }
      return str;
    }

    public static IdMwQuanoriaUser CreateQuanoriaUser(string data)
    {
      IdMwQuanoriaUser idMwQuanoriaUser = (IdMwQuanoriaUser) null;
      if (data.Length > 0 && !data.Contains("<?xml"))
        idMwQuanoriaUser = new IdMwQuanoriaUser(data);
      return idMwQuanoriaUser;
    }
  }
}
