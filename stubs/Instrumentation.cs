// Stand-in for PerpetuumSoft.Instrumentation, the commercial gauge renderer that FuelGaugeForm
// draws itself with, which no registry serves. It holds only what the form calls and paints
// plainly: a dark dial, each visible Group as a ring, each Slider as a needle at its value out of
// 100. The instrument definition is its own plain text, one element a line:
//     <Slider or Group> <name> <colour> <size as a part of the dial's radius>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;

namespace PerpetuumSoft.Instrumentation.Model
{
    public abstract class Element
    {
        internal Instrument instrument;

        public string Name { get; internal set; }

        internal Color colour;

        internal float size;
    }

    public class Slider : Element
    {
        private double value;

        public double Value
        {
            get { return value; }
            set { this.value = value; instrument.Recalculate(); }
        }
    }

    public class Group : Element
    {
        private bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; instrument.Recalculate(); }
        }
    }

    public class Instrument
    {
        internal readonly List<Element> elements = new List<Element>();

        internal Control widget;

        /// <summary>
        /// The element of that name, or null where there is none.
        /// </summary>
        public object GetObject(string name)
        {
            return elements.Find(element => element.Name == name);
        }

        public void Recalculate()
        {
            widget.Invalidate();
        }
    }
}

namespace PerpetuumSoft.Instrumentation.Windows.Forms
{
    public class IndicatorWidget : UserControl
    {
        private string instrumentationStream;
        private double zoomScale = 1.0;

        public IndicatorWidget()
        {
            DoubleBuffered = true;
        }

        public Instrument Instrument { get; private set; } = new Instrument();

        public string SliderName { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public bool HideFocusRectangle { get; set; }

        /// <summary>
        /// Setting the definition builds the instrument's elements from it.
        /// </summary>
        public string InstrumentationStream
        {
            get { return instrumentationStream; }
            set
            {
                instrumentationStream = value;
                Instrument = new Instrument { widget = this };
                foreach (var line in value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    Element element = parts[0] == "Slider" ? new Slider() : (Element)new Group();
                    element.instrument = Instrument;
                    element.Name = parts[1];
                    element.colour = Color.FromName(parts[2]);
                    element.size = float.Parse(parts[3], CultureInfo.InvariantCulture);
                    Instrument.elements.Add(element);
                }
                Invalidate();
            }
        }

        public double ZoomScale
        {
            get { return zoomScale; }
            set { zoomScale = value; Invalidate(); }
        }

        /// <summary>
        /// The dial is designed at 230 x 230 pixels, with a radius of 100, and drawn at ZoomScale.
        /// A needle turns clockwise from the lower left (0) to the lower right (100).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var radius = 100f * (float)zoomScale;
            var centre = new PointF(115f * (float)zoomScale, 115f * (float)zoomScale);
            graphics.FillEllipse(Brushes.Black, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);

            for (var tick = 0; tick <= 10; tick++)
            {
                graphics.DrawLine(Pens.White, Point(centre, 0.8f * radius, tick * 10), Point(centre, 0.9f * radius, tick * 10));
            }

            foreach (var element in Instrument.elements)
            {
                var ring = element.size * radius;
                if (element is Group group && group.Visible)
                {
                    using (var pen = new Pen(element.colour, 0.06f * radius))
                    {
                        graphics.DrawEllipse(pen, centre.X - ring, centre.Y - ring, 2 * ring, 2 * ring);
                    }
                }
                else if (element is Slider slider)
                {
                    using (var pen = new Pen(element.colour, 0.04f * radius))
                    {
                        graphics.DrawLine(pen, centre, Point(centre, ring, Math.Max(0, Math.Min(100, slider.Value))));
                    }
                }
            }
        }

        private static PointF Point(PointF centre, float length, double value)
        {
            var angle = (135 + 270 * value / 100) * Math.PI / 180;
            return new PointF(centre.X + length * (float)Math.Cos(angle), centre.Y + length * (float)Math.Sin(angle));
        }
    }
}
