using System;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace UIControls.Utils
{
  public class ColumnHeaderEx
  {
    /// <summary>
    /// The text displayed in the column header.
    /// This property is initialized with String.Empty.
    /// </summary>
    [XmlAttribute("header")]
    public string Text;

    /// <summary>
    /// The width of the column.
    /// This property is initialized with the value 0.
    /// </summary>
    [XmlAttribute("width")]
    public int Width;

    /// <summary>
    /// Gets or sets the display order of the column header within the ListView.
    /// This property is initialized with the value 0.
    /// </summary>
    [XmlAttribute("order")]
    public int DisplayIndex;

    /// <summary>
    /// An object that contains data about the column header that you want to store.
    /// This property is initialized with a null reference.
    /// </summary>
    [XmlIgnore]
    public object Tag;


    public ColumnHeaderEx() : base()
    {
      Text = String.Empty;
      Width = 0;
      DisplayIndex = 0;
    }
    public ColumnHeaderEx(string colHeader, int colWidth, int colOrder, object tag)
    {
      Text = colHeader;
      Width = colWidth;
      DisplayIndex = colOrder;
      Tag = tag;
    }

    /// <summary>
    /// Converts the specified ColumnHeaderEx object to a ColumnHeader object.
    /// </summary>
    public ColumnHeader ConvertToColumnHeader()
    {
      // DisplayIndex is not copied, so the converted header takes its position from where it is
      // added; RestoreColumns can apply the saved order afterwards.
      ColumnHeader header = new ColumnHeader();
      header.Text = Text;
      header.Width = Width;
      header.Tag = Tag;
      return header;
    }

    /// <summary>
    /// Converts each element in order, so the result has the same length and positions as the
    /// input; an empty array gives an empty array.
    /// </summary>
    public static ColumnHeader[] ConvertToColumnHeader(ColumnHeaderEx[] cols)
    {
      ColumnHeader[] headers = new ColumnHeader[cols.Length];
      for (int i = 0; i < cols.Length; i++)
        headers[i] = cols[i].ConvertToColumnHeader();
      return headers;
    }

    /// <summary>
    /// Converts a standard ColumnHeader object to a ColumnHeaderEx object.
    /// </summary>
    /// <param name="header">The original ColumnHeader object to be converted.</param>
    /// <returns>A ColumnHeaderEx object which contains equivalent data as the
    /// specified ColumnHeader object.</returns>
    public static ColumnHeaderEx ConvertToHeaderEx(ColumnHeader header)
    {
      // Tag is copied along with the header, but it is marked XmlIgnore and so is lost when the
      // object is saved as XML.
      return new ColumnHeaderEx(header.Text, header.Width, header.DisplayIndex, header.Tag);
    }
    /// <summary>
    /// Orders by saved display position, ascending; meant for use as a Comparison, for example with
    /// Array.Sort.
    /// </summary>
    public static int CompareHeadersEx(ColumnHeaderEx x, ColumnHeaderEx y)
    {
      return x.DisplayIndex - y.DisplayIndex;
    }

    /// <summary>
    /// Orders by the position in the Columns collection, not by the displayed position.
    /// </summary>
    internal static int CompareHeaders(ColumnHeader x, ColumnHeader y)
    {
      return x.Index - y.Index;
    }
  }
}
