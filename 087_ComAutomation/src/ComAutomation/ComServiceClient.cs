using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ComAutomation
{
  internal class ComServiceClient : IDisposable
  {
    private Type comType;
    private object comInstance;

    public ComServiceClient()
    {
      this.comType = Type.GetTypeFromProgID("check.LicCheckInfoEx.1");
      this.comInstance = Activator.CreateInstance(this.comType);
    }

    public List<string> GetMatchingItems(string firstArg, string secondArg)
    {
      object[] parameters = new object[3]{ (object) firstArg, (object) secondArg, (object) secondArg };
      string str = (string) this.comType.InvokeMember("GetFileCheckStruArg", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder) null, this.comInstance, parameters);
      List<string> stringList = new List<string>();
      if (!string.IsNullOrEmpty(str))
        stringList = Utilities.ToolHelpers.ToStringList(str.ToLower().Split('|'));
      return stringList;
    }

    public List<string> GetItemList(string firstArg, string secondArg)
    {
      object[] args = new object[2]{ (object) firstArg, (object) secondArg };
      string str = (string) this.comType.InvokeMember("GetLicCheckInfoEx2", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder) null, this.comInstance, args);
      List<string> stringList = new List<string>();
      if (!string.IsNullOrEmpty(str))
        stringList = Utilities.ToolHelpers.ToStringList(str.ToLower().Split('|'));
      return stringList;
    }

    public string GetItemValue(string firstArg, string secondArg)
    {
      object[] args = new object[2]{ (object) firstArg, (object) secondArg };
      return (string) this.comType.InvokeMember("GetLicCheckInfoEx", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder) null, this.comInstance, args);
    }

    public void Dispose()
    {
      if (this.comInstance == null)
        return;
      Marshal.ReleaseComObject(this.comInstance);
      this.comInstance = (object) null;
    }
  }
}
