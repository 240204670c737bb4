/*
 * Downloads an Atom feed, through an optional proxy, and turns every atom:entry under the root
 * atom:feed into an Item. Item holds one entry's text fields. Each field starts as an empty string
 * and the publish date starts as today, so an element missing from an entry leaves that default in
 * place. Parse loads the downloaded bytes into an XmlDocument with DTDs ignored and no resolver.
 * It then copies the text of each child element it knows into a new Item and returns the list. Any
 * failure on the way yields an empty list. ParseDate turns unreadable date text into
 * DateTime.MinValue.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace FeedParser
{
  public class Item
  {
    private string _id;
    private string _link;
    private string _title;
    private string _content;
    private string _summary;
    private System.DateTime _publishDate;

    public string Id
    {
      get { return _id; }
      set { _id = value; }
    }

    public string Link
    {
      get { return _link; }
      set { _link = value; }
    }

    public string Title
    {
      get { return _title; }
      set { _title = value; }
    }

    public string Content
    {
      get	{	return _content;	}
      set	{	_content = value;	}
    }

    public string Summary
    {
      get	{	return _summary;	}
      set	{	_summary = value;	}
    }

    public System.DateTime PublishDate
    {
      get	{	return _publishDate;	}
      set	{	_publishDate = value;	}
    }

    /// <summary>
    /// PublishDate defaults to today at midnight, so an entry without atom:published is dated
    /// today. It is not MinValue, which ParseDate returns only for text that fails to parse.
    /// </summary>
    public Item()
    {
      _id = "";
      _link = "";
      _title = "";
      _content = "";
      _summary = "";
      _publishDate = System.DateTime.Today;
    }
  }

  public class FeedParser
  {
    private WebProxy _proxy;

    public FeedParser(WebProxy proxy)
    {
      this.Proxy = proxy;
    }

    public WebProxy Proxy
    {
      get { return _proxy; }
      set { _proxy = value; }
    }

    /// <summary>
    /// Every exception, whether from the download, the XML load or the XPath queries, ends in the
    /// catch and returns an empty list, so a failed fetch looks the same as a feed with no entries.
    /// </summary>
    public virtual IList<Item> Parse(string url)
    {
      IList<Item> items = new List<Item>();
      try
      {
        WebClient wclient = new WebClient();
        wclient.Proxy = _proxy;
        // Create an XmlDocument for Xml
        XmlDocument oXmldoc = new XmlDocument();
        // With no resolver on the document or the reader and DTDs ignored, loading never fetches
        // external DTDs or entities.
        oXmldoc.XmlResolver = null;

        // Load the Xml file into the XmlDocument
        System.IO.MemoryStream stream = new System.IO.MemoryStream(wclient.DownloadData(url));
        XmlTextReader reader = new XmlTextReader(stream);
        reader.DtdProcessing = DtdProcessing.Ignore;
        reader.XmlResolver = null;
        oXmldoc.Load(reader);
        XmlNamespaceManager nsmgr = new XmlNamespaceManager(oXmldoc.NameTable);
        // Feed elements live in the Atom namespace, so the XPath below only matches them through a
        // bound prefix; unprefixed names would select nothing.
        nsmgr.AddNamespace("atom", "http://www.w3.org/2005/Atom");
        // Only entries under a root feed element in the Atom namespace match, so a document of
        // another format gives zero entries and an empty list.
        XmlNodeList entryNodes = oXmldoc.SelectNodes("atom:feed/atom:entry", nsmgr);
        foreach (XmlNode entryNode in entryNodes)
        {
          Item item = new Item();
          XmlNode tmpNode = entryNode.SelectSingleNode("atom:id", nsmgr);
          if (tmpNode != null)
            item.Id = tmpNode.InnerText;
          tmpNode = entryNode.SelectSingleNode("atom:summary", nsmgr);
          if (tmpNode != null)
            item.Summary = tmpNode.InnerText;
          tmpNode = entryNode.SelectSingleNode("atom:content", nsmgr);
          if (tmpNode != null)
            item.Content = tmpNode.InnerText;
          // SelectSingleNode takes the first atom:link in document order, whatever its rel
          // attribute says.
          tmpNode = entryNode.SelectSingleNode("atom:link", nsmgr);
          if (tmpNode != null)
          {
            if (tmpNode.Attributes["href"] != null)
              item.Link = tmpNode.Attributes["href"].InnerText;
          }
          tmpNode = entryNode.SelectSingleNode("atom:published", nsmgr);
          if (tmpNode != null)
            item.PublishDate = ParseDate(tmpNode.InnerText);
          tmpNode = entryNode.SelectSingleNode("atom:title", nsmgr);
          if (tmpNode != null)
            item.Title = tmpNode.InnerText;
          items.Add(item);
        }

        return items;
      }
      catch
      {
        return new List<Item>();
      }
    }

    /// <summary>
    /// TryParse uses the current culture, and text it rejects, such as "n/a", becomes
    /// DateTime.MinValue instead of throwing.
    /// </summary>
    private System.DateTime ParseDate(string date)
    {
      System.DateTime result;
      if (System.DateTime.TryParse(date, out result))
        return result;
      else
        return System.DateTime.MinValue;
    }
  }
}
