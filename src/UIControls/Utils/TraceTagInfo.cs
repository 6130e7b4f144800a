/*
 * Pairs an XML tag name with a type, which is string when only the tag is given; neither value can
 * change after construction.
 */
using System;

namespace UIControls.Utils
{
  public class TraceTagInfo
  {
    private string xmlTag;
    private Type type;

    public TraceTagInfo(string xmlTag)
    {
      this.xmlTag = xmlTag;
      this.type = typeof(string);
    }
    public TraceTagInfo(string xmlTag, Type type)
    {
      this.xmlTag = xmlTag;
      this.type = type;
    }


    public string XmlTag
    {
      get { return xmlTag; }
    }
    public Type Type
    {
      get { return type; }
    }
  }
}
