// Stand-in for Microsoft.Office.Interop.Excel and Microsoft.Office.Core (the Office primary interop
// assemblies): Excel is a host program that can't be had here, so this Application only records
// what it is handed - the workbook added, each picture placed with its position and size, and
// Visible - one line each in its own log file ($EXCEL_STANDIN_LOG, else /tmp/excel-standin.txt).
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1 }
}

namespace Microsoft.Office.Interop.Excel
{
    using System;
    using Microsoft.Office.Core;

    public enum XlWBATemplate { xlWBATWorksheet = -4167 }

    internal static class StandInLog
    {
        internal static void Write(string line)
        {
            string path = Environment.GetEnvironmentVariable("EXCEL_STANDIN_LOG");
            if (string.IsNullOrEmpty(path)) path = "/tmp/excel-standin.txt";
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " Excel stand-in: " + line + Environment.NewLine);
        }
    }

    public class Application
    {
        private bool visible;

        public Application() { Workbooks = new Workbooks(); }

        public Workbooks Workbooks { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; StandInLog.Write("Application.Visible = " + value); }
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        internal Workbooks() { }

        public int Count { get { return books.Count; } }

        /// <summary>
        /// Template is only written to the log: every workbook here gets the single sheet "Sheet1",
        /// unlike Excel, where a workbook added without a template gets as many sheets as the
        /// user's setting gives.
        /// </summary>
        public Workbook Add(object Template = null)
        {
            Workbook wb = new Workbook("Book" + (books.Count + 1));
            books.Add(wb);
            StandInLog.Write("Workbooks.Add(" + (Template ?? "") + ") -> " + wb.Name);
            return wb;
        }
    }

    public interface _Workbook
    {
        string Name { get; }
        Sheets Worksheets { get; }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(string name)
        {
            Name = name;
            Worksheets = new Sheets(name);
        }

        public string Name { get; private set; }
        public Sheets Worksheets { get; private set; }
    }

    // A workbook's sheets, by 1-based index or by name; a new workbook has one sheet, "Sheet1".
    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal Sheets(string book) { sheets.Add(new Worksheet(book + "!Sheet1", "Sheet1")); }

        public int Count { get { return sheets.Count; } }

        public object this[object Index] { get { return get__Default(Index); } }

        public object get__Default(object Index)
        {
            string name = Index as string;
            // An unknown name or an index out of range throws an ArgumentException here, where
            // Excel raises a COMException.
            if (name != null) return sheets.Find(s => s.Name == name) ?? throw new ArgumentException("No sheet named " + name);
            int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
            if (i < 1 || i > sheets.Count) throw new ArgumentOutOfRangeException("Index", "Sheet indexes run from 1 to " + sheets.Count);
            return sheets[i - 1];
        }
    }

    public class Worksheet
    {
        internal Worksheet(string fullName, string name)
        {
            Name = name;
            Shapes = new Shapes(fullName);
        }

        public string Name { get; private set; }
        public Shapes Shapes { get; private set; }
    }

    public class Shapes
    {
        private readonly string sheet;
        private readonly List<Shape> shapes = new List<Shape>();

        internal Shapes(string sheet) { this.sheet = sheet; }

        public int Count { get { return shapes.Count; } }

        // Places a picture; a Width or Height of -1 keeps the picture's own size, which is
        // recorded too when the file can be read.
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            // A missing or unreadable file does not throw in this stub, unlike Excel. The shape is
            // still added, and a Width or Height of -1 stays -1.
            string own = "file missing";
            try
            {
                if (File.Exists(Filename))
                    using (FileStream fs = File.OpenRead(Filename))
                    using (Image img = Image.FromStream(fs, false, false))
                    {
                        own = "picture " + img.Width + "x" + img.Height + " px";
                        if (Width < 0) Width = img.Width;
                        if (Height < 0) Height = img.Height;
                    }
            }
            catch (Exception e) { own = "unreadable picture: " + e.Message; }
            Shape shape = new Shape("Picture " + (shapes.Count + 1), Left, Top, Width, Height);
            shapes.Add(shape);
            StandInLog.Write(string.Format(CultureInfo.InvariantCulture,
                "{0}: AddPicture \"{1}\" LinkToFile={2} SaveWithDocument={3} at ({4}, {5}) size {6} x {7} ({8})",
                sheet, Filename, LinkToFile, SaveWithDocument, Left, Top, Width, Height, own));
            return shape;
        }
    }

    public class Shape
    {
        internal Shape(string name, float left, float top, float width, float height)
        {
            Name = name; Left = left; Top = top; Width = width; Height = height;
        }

        public string Name { get; private set; }
        public float Left { get; private set; }
        public float Top { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }
    }
}
