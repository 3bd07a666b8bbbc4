// Stand-in for the Word document library: reads a .docx (Office Open XML) file and saves it as HTML.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Aspose.Words
{
    /// <summary>
    /// This stub's SaveFormat has only Html, unlike Aspose.Words, whose SaveFormat also offers
    /// formats such as Docx, Pdf and Rtf.
    /// </summary>
    public enum SaveFormat
    {
        Html
    }

    /// <summary>
    /// A Word document loaded from a .docx file. Paragraphs become &lt;p&gt; (headings &lt;h1&gt;-&lt;h6&gt;),
    /// bold, italic and underlined runs keep their style, tables become &lt;table&gt;, and pictures are
    /// written beside the HTML file in a "NAME_files" folder. Other formats (.doc) are not supported.
    /// </summary>
    public class Document
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        private static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";

        private readonly XElement body;
        private readonly Dictionary<string, string> relations = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> media = new Dictionary<string, byte[]>();

        public Document(string fileName)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(fileName))
                {
                    ZipArchiveEntry main = zip.GetEntry("word/document.xml");
                    if (main == null) throw new NotSupportedException("Not a .docx document: " + fileName);
                    using (Stream s = main.Open()) body = XDocument.Load(s).Root.Element(W + "body");
                    ZipArchiveEntry rels = zip.GetEntry("word/_rels/document.xml.rels");
                    if (rels != null)
                    {
                        using (Stream s = rels.Open())
                        {
                            foreach (XElement r in XDocument.Load(s).Root.Elements(Rel + "Relationship"))
                                relations[(string)r.Attribute("Id")] = (string)r.Attribute("Target");
                        }
                    }
                    foreach (ZipArchiveEntry e in zip.Entries.Where(x => x.FullName.StartsWith("word/media/")))
                    {
                        using (Stream s = e.Open())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            media[e.FullName.Substring("word/".Length)] = ms.ToArray();
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                // A file that is not a zip package, such as a .doc, throws NotSupportedException
                // in this stub, whereas Aspose.Words loads .doc files.
                throw new NotSupportedException("Only .docx documents are supported: " + fileName);
            }
        }

        public void Save(string fileName, SaveFormat format)
        {
            string filesDir = Path.GetFileNameWithoutExtension(fileName) + "_files";
            StringBuilder html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body>");
            foreach (XElement e in body.Elements())
                Block(e, html, Path.GetDirectoryName(Path.GetFullPath(fileName)), filesDir);
            html.Append("</body></html>");
            File.WriteAllText(fileName, html.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Only paragraphs and tables are written, keeping headings, bold, italic, underline and
        /// pictures; fonts, colours, lists and other body content are dropped here, while
        /// Aspose.Words carries them into its HTML.
        /// </summary>
        private void Block(XElement e, StringBuilder html, string dir, string filesDir)
        {
            if (e.Name == W + "p")
            {
                string style = (string)e.Elements(W + "pPr").Elements(W + "pStyle").Attributes(W + "val").FirstOrDefault() ?? "";
                string tag = style.StartsWith("Heading") && style.Length == 8 && char.IsDigit(style[7]) && style[7] >= '1' && style[7] <= '6' ? "h" + style[7] : "p";
                html.Append("<" + tag + ">");
                foreach (XElement r in e.Descendants(W + "r"))
                    Run(r, html, dir, filesDir);
                html.Append("</" + tag + ">");
            }
            else if (e.Name == W + "tbl")
            {
                html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\">");
                foreach (XElement tr in e.Elements(W + "tr"))
                {
                    html.Append("<tr>");
                    foreach (XElement tc in tr.Elements(W + "tc"))
                    {
                        html.Append("<td>");
                        foreach (XElement c in tc.Elements()) Block(c, html, dir, filesDir);
                        html.Append("</td>");
                    }
                    html.Append("</tr>");
                }
                html.Append("</table>");
            }
        }

        private void Run(XElement r, StringBuilder html, string dir, string filesDir)
        {
            XElement pr = r.Element(W + "rPr");
            bool b = pr != null && pr.Element(W + "b") != null, i = pr != null && pr.Element(W + "i") != null, u = pr != null && pr.Element(W + "u") != null;
            StringBuilder text = new StringBuilder();
            foreach (XElement c in r.Elements())
            {
                if (c.Name == W + "t") text.Append(c.Value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
                else if (c.Name == W + "tab") text.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                else if (c.Name == W + "br") text.Append("<br />");
            }
            foreach (XElement blip in r.Descendants(A + "blip"))
            {
                string id = (string)blip.Attribute(R + "embed");
                string target;
                byte[] data;
                if (id == null || !relations.TryGetValue(id, out target) || !media.TryGetValue(target, out data)) continue;
                Directory.CreateDirectory(Path.Combine(dir, filesDir));
                string name = Path.GetFileName(target);
                File.WriteAllBytes(Path.Combine(Path.Combine(dir, filesDir), name), data);
                text.Append("<img src=\"" + filesDir + "/" + name + "\" />");
            }
            if (text.Length == 0) return;
            html.Append((b ? "<b>" : "") + (i ? "<i>" : "") + (u ? "<u>" : "") + text + (u ? "</u>" : "") + (i ? "</i>" : "") + (b ? "</b>" : ""));
        }
    }
}
