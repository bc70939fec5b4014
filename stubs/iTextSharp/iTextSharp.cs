// Stand-in for iTextSharp 5, which no registry here serves: the types and members that
// src/LinkBudgetToolApp/Utils/PdfGenerator.cs calls, by the names it calls them, each
// handing its work on to the matching class of iTextSharp.LGPLv2.Core (a port of iTextSharp 4.1.6).
extern alias lgpl;

using System;
using System.IO;
using L = lgpl::iTextSharp.text;
using LP = lgpl::iTextSharp.text.pdf;

namespace iTextSharp.text
{
    public interface IElement
    {
    }

    public class Element : IElement
    {
        public const int ALIGN_LEFT = L.Element.ALIGN_LEFT;
        public const int ALIGN_CENTER = L.Element.ALIGN_CENTER;
        public const int ALIGN_RIGHT = L.Element.ALIGN_RIGHT;
        public const int ALIGN_MIDDLE = L.Element.ALIGN_MIDDLE;

        internal readonly L.IElement Inner;

        internal Element(L.IElement inner)
        {
            Inner = inner;
        }
    }

    public class DocumentException : Exception
    {
        internal DocumentException(L.DocumentException inner) : base(inner.Message, inner)
        {
        }
    }

    public class BaseColor
    {
        public static readonly BaseColor BLACK = new BaseColor(L.BaseColor.Black);
        public static readonly BaseColor WHITE = new BaseColor(L.BaseColor.White);

        internal readonly L.BaseColor Inner;

        public BaseColor(int red, int green, int blue) : this(new L.BaseColor(red, green, blue))
        {
        }

        private BaseColor(L.BaseColor inner)
        {
            Inner = inner;
        }
    }

    public class Font
    {
        public enum FontFamily
        {
            HELVETICA = L.Font.HELVETICA
        }

        internal readonly L.Font Inner;

        public Font(FontFamily family, float size) : this(new L.Font((int)family, size))
        {
        }

        internal Font(L.Font inner)
        {
            Inner = inner;
        }
    }

    public static class FontFactory
    {
        public static Font GetFont(string fontname, float size, BaseColor color)
        {
            return new Font(L.FontFactory.GetFont(fontname, size, color.Inner));
        }
    }

    public class Rectangle
    {
        public const int NO_BORDER = L.Rectangle.NO_BORDER;

        internal readonly L.Rectangle Inner;

        public Rectangle(float urx, float ury)
        {
            Inner = new L.Rectangle(urx, ury);
        }
    }

    public class Document
    {
        internal readonly L.Document Inner;

        public Document(Rectangle pageSize)
        {
            Inner = new L.Document(pageSize.Inner);
        }

        public float Right
        {
            get { return Inner.Right; }
        }

        public void SetMargins(float marginLeft, float marginRight, float marginTop, float marginBottom)
        {
            Inner.SetMargins(marginLeft, marginRight, marginTop, marginBottom);
        }

        public void Open()
        {
            Inner.Open();
        }

        public void NewPage()
        {
            Inner.NewPage();
        }

        /// <summary>
        /// Only elements built by this stub's own types work here: any other IElement fails the
        /// cast with InvalidCastException. The result is void, where iTextSharp's Document.Add
        /// returns a bool.
        /// </summary>
        public void Add(IElement element)
        {
            try
            {
                Inner.Add(((Element)element).Inner);
            }
            catch (L.DocumentException e)
            {
                throw new DocumentException(e);
            }
        }

        public void Close()
        {
            Inner.Close();
        }
    }

    public class Chunk : Element
    {
        public static readonly Chunk NEWLINE = new Chunk(L.Chunk.Newline);

        private Chunk(L.Chunk inner) : base(inner)
        {
        }
    }

    public class Phrase : Element
    {
        public Phrase(string str) : base(new L.Phrase(str))
        {
        }

        public Phrase(string str, Font font) : base(new L.Phrase(str, font.Inner))
        {
        }

        internal Phrase(L.Phrase inner) : base(inner)
        {
        }
    }

    public class Paragraph : Phrase
    {
        public Paragraph() : base(new L.Paragraph())
        {
        }

        private L.Paragraph Para
        {
            get { return (L.Paragraph)Inner; }
        }

        public float SpacingBefore
        {
            set { Para.SpacingBefore = value; }
        }

        public float SpacingAfter
        {
            set { Para.SpacingAfter = value; }
        }

        /// <summary>
        /// Like Document.Add, this takes only this stub's elements and returns nothing, unlike
        /// iTextSharp, where Paragraph.Add returns a bool.
        /// </summary>
        public void Add(IElement element)
        {
            Para.Add(((Element)element).Inner);
        }
    }

    public class Image : Element
    {
        private Image(L.Image inner) : base(inner)
        {
        }

        private L.Image Img
        {
            get { return (L.Image)Inner; }
        }

        public static Image GetInstance(string filename)
        {
            return new Image(L.Image.GetInstance(filename));
        }

        public BaseColor BackgroundColor
        {
            set { Img.BackgroundColor = value.Inner; }
        }

        public void ScaleToFit(float fitWidth, float fitHeight)
        {
            Img.ScaleToFit(fitWidth, fitHeight);
        }

        public void SetAbsolutePosition(float absoluteX, float absoluteY)
        {
            Img.SetAbsolutePosition(absoluteX, absoluteY);
        }
    }
}

namespace iTextSharp.text.pdf
{
    public class PdfWriter
    {
        private readonly LP.PdfWriter inner;

        private PdfWriter(LP.PdfWriter inner)
        {
            this.inner = inner;
        }

        public static PdfWriter GetInstance(Document document, Stream os)
        {
            return new PdfWriter(LP.PdfWriter.GetInstance(document.Inner, os));
        }

        /// <summary>
        /// Each read wraps the writer's content in a new PdfContentByte, so two reads are not the
        /// same object, unlike iTextSharp, which hands back one instance.
        /// </summary>
        public PdfContentByte DirectContent
        {
            get { return new PdfContentByte(inner.DirectContent); }
        }

        public void Flush()
        {
            inner.Flush();
        }
    }

    public class PdfContentByte
    {
        internal readonly LP.PdfContentByte Inner;

        internal PdfContentByte(LP.PdfContentByte inner)
        {
            Inner = inner;
        }

        public void Rectangle(float x, float y, float w, float h)
        {
            Inner.Rectangle(x, y, w, h);
        }

        public void SetRGBColorFill(int red, int green, int blue)
        {
            Inner.SetRgbColorFill(red, green, blue);
        }

        public void Fill()
        {
            Inner.Fill();
        }

        public void SetColorStroke(BaseColor value)
        {
            Inner.SetColorStroke(value.Inner);
        }

        public void FillStroke()
        {
            Inner.FillStroke();
        }

        public void MoveTo(double x, double y)
        {
            Inner.MoveTo(x, y);
        }

        public void LineTo(double x, double y)
        {
            Inner.LineTo(x, y);
        }

        public void ClosePathStroke()
        {
            Inner.ClosePathStroke();
        }

        /// <summary>
        /// The template that iTextSharp's CreateTemplate returns is dropped here, so callers get
        /// nothing back to draw on.
        /// </summary>
        public void CreateTemplate(float width, float height)
        {
            Inner.CreateTemplate(width, height);
        }
    }

    public static class ColumnText
    {
        public static void ShowTextAligned(PdfContentByte canvas, int alignment, Phrase phrase, float x, float y, float rotation)
        {
            LP.ColumnText.ShowTextAligned(canvas.Inner, alignment, (L.Phrase)phrase.Inner, x, y, rotation);
        }
    }

    public class PdfPTable : Element
    {
        public PdfPTable(int numColumns) : base(new LP.PdfPTable(numColumns))
        {
        }

        private LP.PdfPTable Table
        {
            get { return (LP.PdfPTable)Inner; }
        }

        public float TotalWidth
        {
            set { Table.TotalWidth = value; }
        }

        public void SetWidths(float[] relativeWidths)
        {
            Table.SetWidths(relativeWidths);
        }

        public void AddCell(PdfPCell cell)
        {
            Table.AddCell(cell.Inner);
        }

        public void CompleteRow()
        {
            Table.CompleteRow();
        }
    }

    public class PdfPCell
    {
        internal readonly LP.PdfPCell Inner;

        public PdfPCell(Phrase phrase)
        {
            Inner = new LP.PdfPCell((L.Phrase)phrase.Inner);
        }

        public int Border
        {
            set { Inner.Border = value; }
        }

        public int Colspan
        {
            set { Inner.Colspan = value; }
        }

        public float FixedHeight
        {
            set { Inner.FixedHeight = value; }
        }

        public int HorizontalAlignment
        {
            set { Inner.HorizontalAlignment = value; }
        }

        public int VerticalAlignment
        {
            set { Inner.VerticalAlignment = value; }
        }

        public BaseColor BackgroundColor
        {
            set { Inner.BackgroundColor = value.Inner; }
        }
    }
}
