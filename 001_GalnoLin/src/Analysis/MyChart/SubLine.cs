/*
 * Defines drawable shapes (a segment, an arrow, a rectangle, an ellipse, and horizontal and
 * vertical lines) that share two anchor points, a pen width and a colour from the base class. Each
 * subclass overrides Draw and IsContaintPoint. Drawing goes through DrawItem, which hands the pen
 * and four coordinates to a Graphics method only once both anchors are non-empty. Hit tests decide
 * whether a point lies on or near the outline, each shape with its own pixel tolerance. The base
 * class writes the anchors, width and colour to an XML element named after the runtime type, and
 * reads them back only when the root carries that same name.
 */
using System;
using System.IO;

using System.Xml;
using System.Drawing;

namespace GalnoLin.Analysis.MyChart
{
    public class SubLine
    {
        /// <summary>
        /// The signature matches Graphics.DrawLine, DrawRectangle and DrawEllipse taking a Pen and
        /// four ints, so those method groups are passed straight in. The four ints are two end
        /// points for lines and a corner plus a size for the other two methods.
        /// </summary>
        public delegate void DrawFunction(Pen p, int x, int y, int width, int height);

        /// <summary>
        /// Point.Empty, which is (0,0), marks an anchor as unset. DrawItem skips drawing while
        /// either anchor is empty, so an anchor placed exactly at (0,0) is treated as unset.
        /// </summary>
        protected Point left = Point.Empty;
        protected Point right = Point.Empty;

        /// <summary>
        /// The pen width defaults to 2. It is saved as the Width element and restored only if that
        /// element is present.
        /// </summary>
        protected int penWidth = 2;
        /// <summary>
        /// Stays Color.Empty until it is set. It is serialised as a signed ARGB integer, for
        /// example opaque red as -65536.
        /// </summary>
        protected Color color = Color.Empty;

        /// <summary>
        /// These extents are not serialised. ParallelLine uses X_bottom and X_width, and
        /// VerticalLine uses Y_top and Y_height, as drawing end coordinates in place of the
        /// anchors.
        /// </summary>
        protected double x_top;
        protected double x_bottom;
        protected double x_width;

        public double y_bottom;
        public double y_height;
        public double y_top;

        /// <summary>
        /// The base does nothing; subclasses call it before drawing their own shape.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            ;
        }

        /// <summary>
        /// This is the single gate for all drawing: if either anchor is still Point.Empty, nothing
        /// is drawn, whatever coordinates are passed.
        /// </summary>
        public virtual void DrawItem(DrawFunction func, Pen p, int x, int y, int width, int height)
        {
            if (left != Point.Empty && right != Point.Empty)
                func.Invoke(p, x, y, width, height);
        }

        protected virtual String Name
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Returns true when pt lies inside the bounding box of p1 and p2 (edges included) and
        /// within 2.8 units vertically of the line through them. For example, with p1 (0,0), p2
        /// (10,20) and pt (4,9), ko is 0.4, so the line is at height 8 and the difference is 1,
        /// which gives true. The tolerance is measured along Y, not perpendicular to the line.
        /// </summary>
        public static Boolean IsInTriangleLine(PointF p1, PointF p2, PointF pt)
        {
            Boolean ret = false;
            float p_r_x = p1.X > p2.X ? p1.X : p2.X;
            float p_l_x = p1.X < p2.X ? p1.X : p2.X;
            float p_t_y = p1.Y > p2.Y ? p1.Y : p2.Y;
            float p_d_y = p1.Y < p2.Y ? p1.Y : p2.Y;
            float D_X = p_r_x - p_l_x;
            float D_Y = p_t_y - p_d_y;
            PointF p_d = new PointF(p1.Y < p2.Y ? p_l_x : p_r_x, p_t_y);

            if (pt.X <= p_r_x && pt.X >= p_l_x && pt.Y <= p_t_y && pt.Y >= p_d_y)
            {
                PointF p_e = new PointF(pt.X, p_d.Y);
                // Fraction of the width between p1 and pt, e.g. D_X = 10 and pt 4 from p1 gives
                // ko = 0.4.
                float ko = Math.Abs(pt.X - p1.X) / D_X;

                ret = (Math.Abs(pt.Y - (p1.Y + (p2.Y - p1.Y) * ko)) < 2.8f);
            }

            return ret;
        }

        /// <summary>
        /// By default no point hits a shape.
        /// </summary>
        public virtual Boolean IsContaintPoint(PointF pt)
        {
            return false;
        }

        /// <summary>
        /// Builds a root named by the runtime type's full name, holding Left and Right elements
        /// with X and Y attributes, then Width and Color text elements. This is the exact shape
        /// ReadFromXml expects. The root belongs to a new XmlDocument, so a caller must import it
        /// before adding it elsewhere.
        /// </summary>
        public virtual XmlNode WriteToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(GetType().FullName);

            // GetPoint builds each node in its own XmlDocument, so each is imported into doc
            // before it is appended to root.
            root.AppendChild(doc.ImportNode(SubLine.GetPoint("Left", left), true));
            root.AppendChild(doc.ImportNode(SubLine.GetPoint("Right", right), true));

            XmlElement pen = doc.CreateElement("Width");
            pen.InnerText = penWidth.ToString();
            root.AppendChild(pen);

            pen = doc.CreateElement("Color");
            pen.InnerText = color.ToArgb().ToString();
            root.AppendChild(pen);

            return root;
        }

        /// <summary>
        /// Fields change only when the root name equals this object's full type name, so XML
        /// written by another subclass leaves the object untouched. Malformed XML is absorbed by
        /// the XmlException catch, while a FormatException from int.Parse propagates.
        /// </summary>
        public virtual void ReadFromXml(String xml)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.LoadXml(xml);
                XmlElement root = doc.DocumentElement;

                if (root.Name.Equals(GetType().FullName))
                {
                    // If the Left or Right element is missing, that anchor becomes Point.Empty,
                    // which DrawItem then treats as unset.
                    left = SubLine.GetPoint("Left", root);
                    right = SubLine.GetPoint("Right", root);

                    // The XPath is built as "TypeName/Width" with a forward slash.
                    XmlNode wnode = doc.SelectSingleNode(GetType().FullName + "/Width");
                    if (wnode != null)
                    {
                        penWidth = int.Parse(wnode.InnerText);
                    }

                    wnode = doc.SelectSingleNode(GetType().FullName + "/Color");
                    color = Color.FromArgb(int.Parse(wnode.InnerText));
                }
            }
            catch (XmlException) { }
        }

        /// <summary>
        /// Creates a detached element such as &lt;Left X="3" Y="7"/&gt; inside its own XmlDocument.
        /// </summary>
        public static XmlNode GetPoint(String name, Point p)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateElement(name);
            XmlAttribute xa = doc.CreateAttribute("X");
            XmlAttribute ya = doc.CreateAttribute("Y");

            xa.Value = p.X.ToString();
            ya.Value = p.Y.ToString();

            node.Attributes.Append(xa);
            node.Attributes.Append(ya);

            return node;
        }

        /// <summary>
        /// Looks up the child element by name. A missing element gives (0,0), a missing attribute
        /// leaves that coordinate at 0, and a non-integer value throws FormatException.
        /// </summary>
        public static Point GetPoint(String name, XmlNode node)
        {
            Point p = Point.Empty;
            XmlNode pn = node.SelectSingleNode(name);

            if (pn != null)
            {
                XmlAttribute xa = pn.Attributes["X"];
                if (xa != null)
                {
                    p.X = int.Parse(xa.Value);
                }

                xa = pn.Attributes["Y"];
                if (xa != null)
                {
                    p.Y = int.Parse(xa.Value);
                }
            }

            return p;
        }

        public Point Left
        {
            get { return left; }
            set { left = value; }
        }

        public Point Right
        {
            get { return right; }
            set { right = value; }
        }

        public int Width
        {
            get { return penWidth; }
            set { penWidth = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public double X_top
        {
            get { return x_top; }
            set { x_top = value; }
        }

        public double X_bottom
        {
            get { return x_bottom; }
            set { x_bottom = value; }
        }

        public double X_width
        {
            get { return x_width; }
            set { x_width = value; }
        }

        public Double Y_bottom
        {
            get { return y_bottom; }
            set { y_bottom = value; }
        }

        public Double Y_height
        {
            get { return y_height; }
            set { y_height = value; }
        }

        public Double Y_top
        {
            get { return y_top; }
            set { y_top = value; }
        }

    }

    public class LineSegment : SubLine
    {
        protected override String Name
        {
            get { return GetType().FullName; }
        }

        /**
         * 直线的画法
         */
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // Left is the start point and Right the end point of the line.
            base.DrawItem(g.DrawLine, new Pen(color, penWidth), left.X, left.Y, right.X, right.Y);
        }

        /// <summary>
        /// Vertical and horizontal segments are tested apart, with 1 unit of tolerance across the
        /// line. Along the line, the point must be strictly nearer to each end than the segment's
        /// length. For Left (5,0), Right (5,10): pt (5.5,3) hits, but pt (5,10) misses, because 10
        /// &gt; 10 is false. So the end points themselves are excluded. Sloped segments use
        /// IsInTriangleLine.
        /// </summary>
        public override bool IsContaintPoint(PointF pt)
        {
            bool ret = false;

            if (Left.X == Right.X)
            {
                // 垂直
                if (Math.Abs(pt.X - Left.X) <= 1 &&
                    Math.Abs(Left.Y - Right.Y) > Math.Abs(pt.Y - Left.Y) &&
                    Math.Abs(Left.Y - Right.Y) > Math.Abs(pt.Y - Right.Y))
                {
                    ret = true;
                }
            }
            else if (Left.Y == Right.Y)
            {
                // 平行
                if (Math.Abs(pt.Y - Left.Y) <= 1 &&
                    Math.Abs(Left.X - Right.X) > Math.Abs(pt.X - Left.X) &&
                    Math.Abs(Left.X - Right.X) > Math.Abs(pt.X - Right.X))
                {
                    ret = true;
                }
            }
            else
            {
                ret = SubLine.IsInTriangleLine(left, right, pt);
            }

            return ret;
        }

    }

    /**
     * 箭头
     */
    public class ArrowLine : LineSegment
    {
        protected override String Name
        {
            get { return GetType().FullName; }
        }

        public override void Draw(Graphics g)
        {
            /**
             * 参数化箭头帽
             * 
             * 
             * 如果由于某种原因使用 System.Drawing.Pen 的默认构造函数或者 System.Drawing.Drawing2D.LineCap 枚举中未
             * 列出的具有属性的帽，System.Drawing.Pen.SetLineCap(System.Drawing.Drawing2D.LineCap,System.Drawing.Drawing2D.LineCap,
             * System.Drawing.Drawing2D.DashCap) 方法始终引发异常。
             *  此时，可以使用 System.Drawing.Drawing2D.CustomLineCap.SetStrokeCaps(System.Drawing.Drawing2D.LineCap,
             * System.Drawing.Drawing2D.LineCap) 方法来设置端盖中划线帽。
             */
            Pen p = new Pen(color, penWidth);

            // The arrowhead goes on the end cap, so it is drawn at Right. AdjustableArrowCap(5, 5,
            // true) is a filled head whose width and height scale with the pen width.
            p.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
            p.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(5, 5, true);

            base.DrawItem(g.DrawLine, p, left.X, left.Y, right.X, right.Y);
        }

        /// <summary>
        /// Unlike LineSegment, every slope goes through IsInTriangleLine, including vertical and
        /// horizontal arrows.
        /// </summary>
        public override Boolean IsContaintPoint(PointF pt)
        {
            return SubLine.IsInTriangleLine(left, right, pt);
        }
    }

    public class SubLineRectangle : SubLine
    {
        protected override String Name
        {
            get { return GetType().FullName; }
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // The corner uses the smaller coordinates and the size the absolute differences, so
            // Right may lie above or left of Left.
            base.DrawItem(g.DrawRectangle, new Pen(color, penWidth), Math.Min(left.X, right.X), Math.Min(left.Y, right.Y), Math.Abs(right.X - left.X), Math.Abs(right.Y - left.Y));
        }

        /// <summary>
        /// Only points near the outline hit, not points inside. ox and oy are the larger
        /// coordinates and dx and dy the smaller ones. For corners (0,0) and (10,20), pt (11,5)
        /// lies within 2 of the edge at x = 10 with y inside 0..20, so it hits; pt (5,5) misses. A
        /// point near a vertical edge is judged by the first branch alone.
        /// </summary>
        public override Boolean IsContaintPoint(PointF pt)
        {
            Boolean ret = false;
            float ox = left.X > right.X ? left.X : right.X;
            float dx = left.X < right.X ? left.X : right.X;
            float oy = left.Y > right.Y ? left.Y : right.Y;
            float dy = left.Y < right.Y ? left.Y : right.Y;

            if (Math.Abs(pt.X - dx) <= 2 || Math.Abs(pt.X - ox) <= 2)
            {
                ret = (dy <= pt.Y && oy >= pt.Y);
            }
            else if (Math.Abs(pt.Y - dy) <= 2 || Math.Abs(pt.Y - oy) <= 2)
            {
                ret = (dx <= pt.X && ox >= pt.X);
            }

            return ret;
        }
    }

    public class SubLineEllipse : SubLine
    {
        protected override String Name
        {
            get { return base.Name; }
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // DrawEllipse takes a bounding box: Left is its corner, and the size is Right minus
            // Left, with no Min or Abs as the rectangle uses.
            base.DrawItem(g.DrawEllipse, new Pen(color, penWidth), left.X, left.Y, right.X - Left.X, right.Y - Left.Y);
        }

        /// <summary>
        /// Uses the focal property: for a point on the ellipse, the distances to the two foci add
        /// up to the major axis. Sums within 5 units count as a hit. For Left (0,0), Right (10,6):
        /// the centre is (5,3), the semi-axes are 5 and 3, and the focal offset is 4, so the foci
        /// are (1,3) and (9,3). pt (10,3) gives 9 + 1 = 10, which equals the major axis, so it
        /// hits.
        /// </summary>
        public override Boolean IsContaintPoint(PointF pt)
        {
            Boolean ret = false;
            // The centre and semi-axes come from integer division, so odd spans truncate. A span
            // of 5 gives a semi-axis of 2.
            PointF poi = new Point((Left.X + Right.X) / 2, (Left.Y + Right.Y) / 2);
            double long_axis = System.Math.Abs((Left.X - Right.X) / 2);
            double short_axis = System.Math.Abs((Left.Y - Right.Y) / 2);
            double linear_radius = Math.Sqrt(Math.Abs(long_axis * long_axis - short_axis * short_axis));

            // The foci lie on the longer axis: horizontal when the shape is at least as wide as it
            // is tall, otherwise vertical.
            if (long_axis >= short_axis)
            {
                // Convert.ToInt32 rounds the focal offset to the nearest integer, with halves
                // going to even.
                PointF p1 = new PointF(poi.X - Convert.ToInt32(linear_radius), poi.Y);
                PointF p2 = new PointF(poi.X + Convert.ToInt32(linear_radius), poi.Y);

                ret = (Math.Abs(TwoPointDistance(pt, p1) + TwoPointDistance(pt, p2) - (long_axis * 2)) <= 5);
            }
            else
            {
                PointF p1 = new PointF(poi.X, poi.Y - Convert.ToInt32(linear_radius));
                PointF p2 = new PointF(poi.X, poi.Y + Convert.ToInt32(linear_radius));

                ret = (Math.Abs(TwoPointDistance(pt, p1) + TwoPointDistance(pt, p2) - (short_axis * 2)) <= 5);
            }

            return ret;
        }

        /// <summary>
        /// The Euclidean distance, rounded to two decimals.
        /// </summary>
        private Double TwoPointDistance(PointF p1, PointF p2)
        {
            Double distance = Math.Round(Math.Sqrt(Math.Abs(p1.X - p2.X) * Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y) * Math.Abs(p1.Y - p2.Y)), 2);

            return distance;
        }

        //点到直线L的距离  
        public static double PointToSegDist(double x, double y, double x1, double y1, double x2, double y2)
        {
            double cross = (x2 - x1) * (x - x1) + (y2 - y1) * (y - y1);

            if (cross <= 0) return Math.Sqrt((x - x1) * (x - x1) + (y - y1) * (y - y1));

            double d2 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);

            if (cross >= d2) return Math.Sqrt((x - x2) * (x - x2) + (y - y2) * (y - y2));

            double r = cross / d2;
            double px = x1 + (x2 - x1) * r;
            double py = y1 + (y2 - y1) * r;

            return Math.Sqrt((x - px) * (x - px) + (y - py) * (y - py));
        }
    }

    /**
   * 平行线
   */
    public class ParallelLine : SubLine
    {
        Double mcf;

        protected override String Name
        {
            get { return GetType().FullName; }
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // Draws a horizontal line at Right.Y from x = X_bottom to x = X_width, so X_width is
            // an end coordinate, not a length. It is still drawn only when both anchors are set.
            base.DrawItem(g.DrawLine, new Pen(color, penWidth), Convert.ToInt32(X_bottom), Right.Y, Convert.ToInt32(X_width), Right.Y);
        }

        /// <summary>
        /// The line counts as hit anywhere within 2 units of Right.Y, whatever the X.
        /// </summary>
        public override Boolean IsContaintPoint(PointF pt)
        {
            Boolean ret = false;

            ret = (Math.Abs(pt.Y - Right.Y) <= 2);

            return ret;
        }
    }

    /**
     * 垂直线
     */
    public class VerticalLine : SubLine
    {
        Double mcf;

        protected override String Name
        {
            get { return GetType().FullName; }
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // Draws a vertical line at Right.X from y = Y_top to y = Y_height, where Y_height is
            // the end coordinate.
            base.DrawItem(g.DrawLine, new Pen(color, penWidth), Right.X, Convert.ToInt32(Y_top), Right.X, Convert.ToInt32(Y_height));
        }

        /// <summary>
        /// The line counts as hit anywhere within 2 units of Right.X, whatever the Y.
        /// </summary>
        public override Boolean IsContaintPoint(PointF pt)
        {
            Boolean ret = false;

            ret = (Math.Abs(pt.X - Right.X) <= 2);

            return ret;
        }
    }
}
