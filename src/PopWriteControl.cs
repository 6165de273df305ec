/*
 * Drawable shape records that share a colour, red unless set, and a stroke width, 1 unless set.
 * Each subclass fixes its ShapeType and adds its own geometry: two end points, a list of points,
 * or a position, area and string.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ObroVel
{
    public class MyShape
    {
        /// <summary>
        /// Has no setter. The base returns the enum's default value, and each subclass overrides it
        /// with one fixed kind.
        /// </summary>
        public virtual ShapeType ShapeType { get; }
        public Color Color { get; set; } = Color.Red;
        public float Width { get; set; } = 1;
        

    }


    public class MyLine : MyShape
    {
        public override ShapeType ShapeType => ShapeType.Line;

        public Point From { get; set; }

        public Point To { get; set; }
    }

    public class MyWriter : MyShape
    {
        public override ShapeType ShapeType => ShapeType.Writer;
        public List<Point> Points { get; set; } = new List<Point>();
    }

    public class MyText : MyShape
    {
        public override ShapeType ShapeType => ShapeType.Text;
        public int X { get; set; }
        public int Y { get; set; }

        public Rectangle Area { get; set; }
    
        public string Text { get; set; }
    }
}
