// Stand-in for the vdxFcnv file-conversion add-on (not the real library): PDF page count, written from the program's calls.
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using VectorDraw.Professional.vdObjects;

namespace vdxFcnv
{
  public static class ConversionUtilities
  {
    private static readonly Regex Page = new Regex(@"/Type\s*/Page(?![A-Za-z0-9])");
    private static readonly Regex ObjectStream = new Regex(@"<<((?:(?!>>\s*stream).)*?/Type\s*/ObjStm(?:(?!>>\s*stream).)*)>>\s*stream\r?\n", RegexOptions.Singleline);

    /// <summary>The number of page objects (/Type /Page) in the PDF file, also those inside compressed object streams; 0 when it can't be read.</summary>
    public static int PDFGetPageCount(vdDocument doc, string file)
    {
      try
      {
        byte[] bytes = File.ReadAllBytes(file);
        string text = Encoding.GetEncoding(28591).GetString(bytes);
        int count = Page.Matches(text).Count;
        foreach (Match m in ObjectStream.Matches(text))
        {
          if (!m.Groups[1].Value.Contains("/FlateDecode")) continue;
          int start = m.Index + m.Length;
          int end = text.IndexOf("endstream", start, System.StringComparison.Ordinal);
          if (end < 0) continue;
          // The stream is zlib data: a 2-byte header before the deflate data.
          using (var z = new DeflateStream(new MemoryStream(bytes, start + 2, end - start - 2), CompressionMode.Decompress))
          using (var r = new StreamReader(z, Encoding.GetEncoding(28591)))
          {
            try { count += Page.Matches(r.ReadToEnd()).Count; }
            catch (InvalidDataException) { }
          }
        }
        return count;
      }
      catch (IOException) { return 0; }
      catch (System.UnauthorizedAccessException) { return 0; }
    }
  }
}
