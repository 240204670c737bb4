/*
 * Reads, writes and clears named per-user context values on a SOAP service. Each operation loads
 * an XML template from DalbenoSoapResourceManager, passes it through HandleSecurity, fills its
 * placeholders, and sends it with SendSoapMessage using the inherited endpoint and token. The
 * reply is parsed as XML, and its resultCode attribute decides between success and
 * HandleConfigurationException. The typed Set helpers store text as Base64 of its UTF-8 bytes,
 * tagged with a .NET type name. The matching Get helpers decode that text and parse it, returning
 * null or throwing when no object comes back, depending on a flag.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using Eu.Teltaza.BrisaRex.Resources;
using It.Eim.Logging.Enterprise;

namespace Eu.Teltaza.BrisaRex
{
  /// <summary>
  /// Wraps the shared-context SOAP operations for one user. Every public call ends either by
  /// returning normally or by throwing a BrisaRexException.
  /// </summary>
  public class X1V1ContextManager : BrisaRexClientBase
  {
    public void SetValue(string userId, List<X1V1ContextObject> contextObjectList)
    {
      // All three service calls load this same template. They differ only in the fragment put in
      // place of ###LISTAVALORI###.
      string text = HandleSecurity(DalbenoSoapResourceManager.Get("0002.SetContextValue.xml"));
      // SecurityElement.Escape keeps user text from breaking the XML; "a<b" becomes "a&lt;b". An
      // empty list still sends a ctxValueList holding only ctxIdUtente.
      string str = "<ctxValueList><ctxIdUtente>" + SecurityElement.Escape(userId) + "</ctxIdUtente>";
      foreach (X1V1ContextObject contextObject in contextObjectList)
      {
        string empty = string.Empty;
        empty = empty + "<ctxValue><objectName>" + SecurityElement.Escape(contextObject.ObjectName) + "</objectName>";
        empty = empty + "<objectType>" + SecurityElement.Escape(contextObject.ObjectType) + "</objectType>";
        empty = empty + "<objectValue>" + SecurityElement.Escape(contextObject.ObjectValue) + "</objectValue>";
        empty += "</ctxValue>";
        str += empty;
      }
      str += "</ctxValueList>";
      // ###IDUTENTE### always receives the literal "1". The real user id travels inside the list
      // fragment instead.
      text = text.Replace("###LISTAVALORI###", str).Replace("###IDUTENTE###", "1");
      string text2;
      // Failures while sending are wrapped with origin X1V1, and failures while reading the reply
      // are wrapped with origin Internal, so the origin shows which stage failed. A
      // BrisaRexException raised inside either block passes through unchanged.
      try
      {
        text2 = SendSoapMessage(text, string.Empty, WebServiceEndpoint, SecurityToken, null);
      }
      catch (BrisaRexException)
      {
        throw;
      }
      catch (Exception exc)
      {
        LogException(exc);
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "An error occurred while executing a request to the service.", exc);
      }
      XmlDocument document = new XmlDocument();
      try
      {
        document.LoadXml(text2);
        // The check upper-cases the code and tests for the substring, so "ok" and "Ok" both pass.
        // A missing result node or attribute throws NullReferenceException, which is logged and
        // rethrown with origin Internal.
        if (!document.DocumentElement.SelectSingleNode("data/setCtxValueResult").Attributes["resultCode"].Value.ToUpper().Contains("OK"))
        {
          // HandleConfigurationException never returns normally. Its BrisaRexException leaves
          // through the rethrow clause below without being wrapped again.
          HandleConfigurationException(document);
        }
      }
      catch (BrisaRexException)
      {
        throw;
      }
      catch (Exception exc2)
      {
        LogException(exc2);
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "An error occurred while processing the response from the service.", exc2);
      }
    }

    /// <summary>
    /// The request lists only object names. The reply's ctxValueList/ctxValue nodes become the
    /// returned objects, in document order.
    /// </summary>
    public List<X1V1ContextObject> GetValue(string userId, List<string> contextObjectNames)
    {
      // This list stays empty unless the reply's items are all parsed without error.
      List<X1V1ContextObject> list = new List<X1V1ContextObject>();
      string text = HandleSecurity(DalbenoSoapResourceManager.Get("0002.SetContextValue.xml"));
      string str = "<ctxNameList><ctxIdUtente>" + SecurityElement.Escape(userId) + "</ctxIdUtente>";
      foreach (string contextObjectName in contextObjectNames)
      {
        string empty = string.Empty;
        empty = empty + "<ctxValue><objectName>" + SecurityElement.Escape(contextObjectName) + "</objectName>";
        empty += "</ctxValue>";
        str += empty;
      }
      str += "</ctxNameList>";
      text = text.Replace("###LISTAVALORI###", str).Replace("###IDUTENTE###", "1");
      string text2;
      try
      {
        text2 = SendSoapMessage(text, string.Empty, WebServiceEndpoint, SecurityToken, null);
      }
      catch (BrisaRexException)
      {
        throw;
      }
      catch (Exception exc)
      {
        LogException(exc);
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "An error occurred while executing a request to the service.", exc);
      }
      XmlDocument document = new XmlDocument();
      try
      {
        document.LoadXml(text2);
        XmlNode xmlNode = document.DocumentElement.SelectSingleNode("data/getCtxValueResult");
        if (!xmlNode.Attributes["resultCode"].Value.ToUpper().Contains("OK"))
        {
          HandleConfigurationException(document);
        }
        else
        {
          try
          {
            // Items are collected in list2, which is assigned to list only after every node is
            // read. If any item throws, the empty catch discards the whole batch. For example, if
            // the third of five items fails, the caller gets an empty list rather than two
            // objects.
            List<X1V1ContextObject> list2 = new List<X1V1ContextObject>();
            XmlNodeList xmlNodeList = xmlNode.SelectNodes("ctxValueList/ctxValue");
            if (xmlNodeList != null)
            {
              foreach (XmlNode item in xmlNodeList)
              {
                string singleNodeValue = GetSingleNodeValue(item, "objectName");
                string singleNodeValue2 = GetSingleNodeValue(item, "objectType");
                string singleNodeValue3 = GetSingleNodeValue(item, "objectValue");
                list2.Add(new X1V1ContextObject(singleNodeValue, singleNodeValue2, singleNodeValue3));
              }
            }
            list = list2;
          }
          catch
          {
          }
        }
      }
      catch (BrisaRexException)
      {
        throw;
      }
      catch (Exception exc2)
      {
        LogException(exc2);
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "An error occurred while processing the response from the service.", exc2);
      }
      return list;
    }

    /// <summary>
    /// The name is wrapped in a one-item list. The result can still hold zero or several objects.
    /// </summary>
    public List<X1V1ContextObject> GetValue(string userId, string contextObjectName)
    {
      List<string> list = new List<string>();
      list.Add(contextObjectName);
      return GetValue(userId, list);
    }

    /// <summary>
    /// Sends an empty name list, so the request carries only the user id.
    /// </summary>
    public List<X1V1ContextObject> GetValue(string userId)
    {
      List<string> contextObjectNames = new List<string>();
      return GetValue(userId, contextObjectNames);
    }

    public void ClearAllValue(string userId)
    {
      string text = HandleSecurity(DalbenoSoapResourceManager.Get("0002.SetContextValue.xml"));
      // Clearing sends a data element with only the user id where the other calls put their value
      // or name list.
      string replaceValue = "<data><ctxIdUtente>" + SecurityElement.Escape(userId) + "</ctxIdUtente></data>";
      text = text.Replace("###LISTAVALORI###", replaceValue).Replace("###IDUTENTE###", "1");
      string text2;
      try
      {
        text2 = SendSoapMessage(text, string.Empty, WebServiceEndpoint, SecurityToken, null);
      }
      catch (BrisaRexException)
      {
        throw;
      }
      catch (Exception exc)
      {
        LogException(exc);
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "An error occurred while executing a request to the service.", exc);
      }
      XmlDocument document = new XmlDocument();
      try
      {
        document.LoadXml(text2);
        // The clear result uses the same case-insensitive "OK" substring test as the other calls.
        if (!document.DocumentElement.SelectSingleNode("data/clearCtxValueResult").Attributes["resultCode"].Value.ToUpper().Contains("OK"))
        {
          HandleConfigurationException(document);
        }
      }
      catch (BrisaRexException)
      {
        throw;
      }
      catch (Exception exc2)
      {
        LogException(exc2);
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "An error occurred while processing the response from the service.", exc2);
      }
    }

    /// <summary>
    /// Always throws. If errore nodes exist under setCtxValueResult/erroriConfigCTX, their count
    /// and each configCode/configMessage pair go into the message. Otherwise a generic X1V1 error
    /// is raised.
    /// </summary>
    private void HandleConfigurationException(XmlDocument doc)
    {
      string text = string.Empty;
      XmlNodeList xmlNodeList = doc.DocumentElement.SelectNodes("data/setCtxValueResult/erroriConfigCTX/errore");
      if (xmlNodeList != null && xmlNodeList.Count > 0)
      {
        text = string.Format(" The service has reported {0} error(s) (", xmlNodeList.Count);
        foreach (XmlNode item in xmlNodeList)
        {
          text += string.Format("Conf Code: \"{0}\" - Message: \"{1}\"; ", GetSingleNodeValue(item, "configCode"), GetSingleNodeValue(item, "configMessage"));
        }
        // Trimming removes the "; " left after the last pair. For two errors the text ends with
        // …Message: "y" instead of …Message: "y"; .
        text = text.TrimEnd(' ', ';');
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "The service has returned the following error description:" + text);
      }
      throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "X1V1 service execution error");
    }

    /// <summary>
    /// Wraps a single object in a list so that SetValue does the request.
    /// </summary>
    public void SetX1V1ContextObject(string userid, string name, string objectType, string objectValue)
    {
      X1V1ContextObject item = new X1V1ContextObject(name, objectType, objectValue);
      List<X1V1ContextObject> list = new List<X1V1ContextObject>();
      list.Add(item);
      SetValue(userid, list);
    }

    public X1V1ContextObject GetX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      // When nothing is found and the flag is false, this placeholder is returned. It carries the
      // requested name with null type and value, so callers get an object rather than null.
      X1V1ContextObject result = new X1V1ContextObject(contextObjectName, null, null);
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      // Only the first returned object is used, and any further matches are ignored.
      if (value.Count != 0)
      {
        result = value[0];
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    /// <summary>
    /// Passes false, so a missing object yields the placeholder instead of an exception.
    /// </summary>
    public X1V1ContextObject GetX1V1ContextObject(string userid, string contextObjectName)
    {
      return GetX1V1ContextObject(userid, contextObjectName, false);
    }

    /// <summary>
    /// The value is stored as text and is not checked to be an integer. "42" is sent as Base64
    /// "NDI=" with type "System.Int32". A null value makes Encoding.UTF8.GetBytes throw before any
    /// request is made.
    /// </summary>
    public void SetInt32X1V1ContextObject(string userid, string name, string objectValue)
    {
      SetX1V1ContextObject(userid, name, "System.Int32", Convert.ToBase64String(Encoding.UTF8.GetBytes(objectValue)));
    }

    public int? GetInt32X1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      // With the flag false, null means no object was returned.
      int? result = null;
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      if (value.Count != 0)
      {
        X1V1ContextObject x1V1ContextObject = value[0];
        // Decoding happens outside the try block, so a value that is not valid Base64 escapes as a
        // FormatException instead of a BrisaRexException.
        string @string = Encoding.UTF8.GetString(Convert.FromBase64String(x1V1ContextObject.ObjectValue));
        try
        {
          // Convert.ToInt32 parses using the current culture, and "3000000000" overflows while
          // "4x" fails format. Both cases report the stored Base64 text, not the decoded one.
          result = Convert.ToInt32(@string);
        }
        catch (OverflowException)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "The context object " + contextObjectName + " does not represent an integer value: " + x1V1ContextObject.ObjectValue);
        }
        catch (FormatException)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "The context object " + contextObjectName + " does not represent an integer value: " + x1V1ContextObject.ObjectValue);
        }
        catch (Exception ex)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, ex.Message, ex);
        }
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    /// <summary>
    /// Passes false, so a missing object gives null rather than an exception.
    /// </summary>
    public int? GetInt32X1V1ContextObject(string userid, string contextObjectName)
    {
      return GetInt32X1V1ContextObject(userid, contextObjectName, false);
    }

    /// <summary>
    /// The text round-trips unchanged. An empty string is stored as empty Base64 and decodes back
    /// to "".
    /// </summary>
    public void SetStringX1V1ContextObject(string userid, string name, string objectValue)
    {
      SetX1V1ContextObject(userid, name, "System.String", Convert.ToBase64String(Encoding.UTF8.GetBytes(objectValue)));
    }

    public string GetStringX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      // Unlike the other Get helpers, the decoded text is returned without parsing. Base64 errors
      // in the stored value propagate as they are.
      string result = null;
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      if (value.Count != 0)
      {
        X1V1ContextObject x1V1ContextObject = value[0];
        result = Encoding.UTF8.GetString(Convert.FromBase64String(x1V1ContextObject.ObjectValue));
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    public string GetStringX1V1ContextObject(string userid, string contextObjectName)
    {
      return GetStringX1V1ContextObject(userid, contextObjectName, false);
    }

    /// <summary>
    /// No date format is enforced on write. Whatever text the caller passes is what the getter
    /// later hands to Convert.ToDateTime.
    /// </summary>
    public void SetDateTimeX1V1ContextObject(string userid, string name, string objectValue)
    {
      SetX1V1ContextObject(userid, name, "System.DateTime", Convert.ToBase64String(Encoding.UTF8.GetBytes(objectValue)));
    }

    public DateTime? GetDateTimeX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      DateTime? result = null;
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      if (value.Count != 0)
      {
        X1V1ContextObject x1V1ContextObject = value[0];
        string text = string.Empty;
        text = Encoding.UTF8.GetString(Convert.FromBase64String(x1V1ContextObject.ObjectValue));
        try
        {
          // Parse failures are swallowed and leave result null, so null means either not found or
          // unparseable. Parsing follows the current culture, so "03/04/2020" can mean March or
          // April.
          result = Convert.ToDateTime(text);
        }
        catch (Exception)
        {
        }
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    public DateTime? GetDateTimeX1V1ContextObject(string userid, string contextObjectName)
    {
      return GetDateTimeX1V1ContextObject(userid, contextObjectName, false);
    }

    /// <summary>
    /// Stored with type "System.Int64". The text is not validated on write.
    /// </summary>
    public void SetLongX1V1ContextObject(string userid, string name, string objectValue)
    {
      SetX1V1ContextObject(userid, name, "System.Int64", Convert.ToBase64String(Encoding.UTF8.GetBytes(objectValue)));
    }

    public long? GetLongX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      long? result = null;
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      if (value.Count != 0)
      {
        X1V1ContextObject x1V1ContextObject = value[0];
        string text = string.Empty;
        text = Encoding.UTF8.GetString(Convert.FromBase64String(x1V1ContextObject.ObjectValue));
        try
        {
          // "9223372036854775808" is one past long.MaxValue and raises OverflowException, which is
          // reported with the stored Base64 text.
          result = Convert.ToInt64(text);
        }
        catch (OverflowException)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "The context object " + contextObjectName + " does not represent an long value: " + x1V1ContextObject.ObjectValue);
        }
        catch (FormatException)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "The context object " + contextObjectName + " does not represent an long value: " + x1V1ContextObject.ObjectValue);
        }
        catch (Exception ex)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, ex.Message, ex);
        }
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    public long? GetLongX1V1ContextObject(string userid, string contextObjectName)
    {
      return GetLongX1V1ContextObject(userid, contextObjectName, false);
    }

    /// <summary>
    /// The text is stored as given, and nothing checks that it is a single character.
    /// </summary>
    public void SetCharX1V1ContextObject(string userid, string name, string objectValue)
    {
      SetX1V1ContextObject(userid, name, "System.Char", Convert.ToBase64String(Encoding.UTF8.GetBytes(objectValue)));
    }

    /// <summary>
    /// The stored text must decode to exactly one character. "ab" raises FormatException, which is
    /// reported with the raw Base64 value.
    /// </summary>
    public char? GetCharX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      char? result = null;
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      if (value.Count != 0)
      {
        X1V1ContextObject x1V1ContextObject = value[0];
        string text = string.Empty;
        text = Encoding.UTF8.GetString(Convert.FromBase64String(x1V1ContextObject.ObjectValue));
        try
        {
          // Empty text makes Convert.ToChar throw, which the general catch turns into a
          // BrisaRexException.
          result = Convert.ToChar(text);
        }
        catch (FormatException)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "The context object " + contextObjectName + " does not represent an char value: " + x1V1ContextObject.ObjectValue);
        }
        catch (Exception ex)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, ex.Message, ex);
        }
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    public char? GetCharX1V1ContextObject(string userid, string contextObjectName)
    {
      return GetCharX1V1ContextObject(userid, contextObjectName, false);
    }

    /// <summary>
    /// The text is stored as given. Only "True" or "False" will read back successfully through the
    /// getter.
    /// </summary>
    public void SetBoolX1V1ContextObject(string userid, string name, string objectValue)
    {
      SetX1V1ContextObject(userid, name, "System.Boolean", Convert.ToBase64String(Encoding.UTF8.GetBytes(objectValue)));
    }

    /// <summary>
    /// Only "True" or "False" are accepted, ignoring case and surrounding whitespace. Any other
    /// text is rethrown as a BrisaRexException carrying the original message.
    /// </summary>
    public bool? GetBoolX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
    {
      bool? result = null;
      List<X1V1ContextObject> value = GetValue(userid, contextObjectName);
      if (value.Count != 0)
      {
        X1V1ContextObject x1V1ContextObject = value[0];
        string text = string.Empty;
        text = Encoding.UTF8.GetString(Convert.FromBase64String(x1V1ContextObject.ObjectValue));
        try
        {
          result = Convert.ToBoolean(text);
        }
        catch (Exception ex)
        {
          throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, ex.Message, ex);
        }
      }
      else if (ReturnExceptionNotFoundObject)
      {
        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "The context object " + contextObjectName + " could not be retrieved from the X1V1 context");
      }
      return result;
    }

    /// <summary>
    /// Passes false, so a missing object gives null rather than an exception.
    /// </summary>
    public bool? GetBoolX1V1ContextObject(string userid, string contextObjectName)
    {
      return GetBoolX1V1ContextObject(userid, contextObjectName, false);
    }
  }
}
