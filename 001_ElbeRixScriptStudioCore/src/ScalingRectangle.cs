/*
 * Keeps a rectangle in unscaled float coordinates together with a scale factor, and derives the
 * scaled rectangle on demand by multiplying position and size. It is built from a control, a
 * rectangle, a point and size, or four integers, always with scale 1.0. It can then be moved,
 * inflated or grown to enclose other bounds. FromChildControls uses that growth to get the padded
 * bounding box of a control's children. As a struct, its mutating methods change only the variable
 * they are called on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core
{
    [System.Diagnostics.DebuggerDisplay("Unscaled: {_rectangleF}, Scaled: {ScaledRectangle}")]
    internal struct ScalingRectangle
    {
        private RectangleF _rectangleF;
        internal RectangleF UnscaledRectangleF
        {
            get { return _rectangleF; }
            private set { _rectangleF = value; }
        }

        /// <summary>
        /// A default-constructed instance has 0 here, which collapses the scaled rectangle to zero
        /// size; every declared constructor sets 1.0.
        /// </summary>
        private float _scaleFactor;
        internal float ScaleFactor
        {
            get { return _scaleFactor; }
            set { _scaleFactor = value; }
        }

        internal Rectangle ScaledRectangle
        {
            get
            {
                RectangleF rectF = ScaledRectangleF;
                // Each component is truncated toward zero, e.g. 12.7 becomes 12.
                return new Rectangle((int)rectF.X, (int)rectF.Y, (int)rectF.Width, (int)rectF.Height);
            }
        }

        internal RectangleF ScaledRectangleF
        {
            get
            {
                RectangleF result;
                // Example: unscaled (10,20,100,50) at factor 0.5 gives (5,10,50,25).
                result = new RectangleF(UnscaledRectangleF.Left * ScaleFactor, UnscaledRectangleF.Top * ScaleFactor,
                                              UnscaledRectangleF.Width * ScaleFactor, UnscaledRectangleF.Height * ScaleFactor);
                return result;
            }
        }

        internal ScalingRectangle(Rectangle rect)
        {
            _rectangleF = (RectangleF)rect;
            _scaleFactor = 1.0f;
        }

        internal ScalingRectangle(Control control)
        {
            _rectangleF = new RectangleF(control.Left, control.Top, control.Width, control.Height);
            _scaleFactor = 1.0f;
        }

        internal ScalingRectangle(Point point, Size size)
        {
            _rectangleF = (RectangleF)new Rectangle(point, size);
            _scaleFactor = 1.0f;
        }

        internal ScalingRectangle(int x, int y, int width, int height)
        {
            _rectangleF = (RectangleF)new Rectangle(x, y, width, height);
            _scaleFactor = 1.0f;
        }

        /// <summary>
        /// Only the unscaled rectangle is replaced; the current ScaleFactor stays.
        /// </summary>
        internal void InitializeWith(Control control)
        {
            ScalingRectangle newRect = new ScalingRectangle(control);
            this.UnscaledRectangleF = newRect.UnscaledRectangleF;

        }

        internal void InitializeWith(Rectangle rect)
        {
            ScalingRectangle newRect = new ScalingRectangle(rect);
            this.UnscaledRectangleF = newRect.UnscaledRectangleF;
        }

        internal static ScalingRectangle FromChildControls(Control parentControl, int padding)
        {
            // With no children the result is (0,0,0,0) inflated by the padding, e.g. padding 5
            // gives (-5,-5,10,10).
            ScalingRectangle newRect = new ScalingRectangle(0, 0, 0, 0);

            if (parentControl.Controls.Count > 0)
                newRect = new ScalingRectangle(parentControl.Controls[0]);

            foreach (Control c in parentControl.Controls)
            {
                newRect.InflateToContain(c);
            }

            // Example: box (10,10,100,50) with padding 5 inflates to (5,5,110,60).
            newRect.Inflate(padding, padding);

            return newRect;
        }

        internal void Offset(int x, int y)
        {
            RectangleF rect = UnscaledRectangleF;
            rect.Offset(x, y);
            this.UnscaledRectangleF = rect;
        }

        internal void Inflate(int x, int y)
        {
            RectangleF rect = UnscaledRectangleF;
            rect.Inflate(x, y);
            this.UnscaledRectangleF = rect;
        }

        internal void InflateToContain(Control control)
        {
            InflateToContain(control.Bounds);
        }

        internal void InflateToContain(Rectangle rect)
        {
            InflateToContain(new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height));
        }

        /// <summary>
        /// Grows each side only when the given rectangle passes it and never shrinks. Moving the
        /// left or top edge also widens by the same amount, so the right and bottom edges stay put
        /// and the later checks against currentRect remain valid. Example: (10,10,20,20) with
        /// (0,5,50,10) becomes (0,10,30,20), then (0,5,30,25), then (0,5,50,25). The bottom check
        /// fails because 15 is not past 30.
        /// </summary>
        internal void InflateToContain(RectangleF rect)
        {
            RectangleF currentRect = UnscaledRectangleF;

            if (rect.Left < currentRect.Left)
            {
                UnscaledRectangleF = new RectangleF(rect.Left, currentRect.Top,
                                                    currentRect.Width + (currentRect.Left - rect.Left),
                                                    currentRect.Height);
            }
            if (rect.Top < currentRect.Top)
            {
                UnscaledRectangleF = new RectangleF(UnscaledRectangleF.Left, rect.Top,
                                                    UnscaledRectangleF.Width,
                                                    currentRect.Height + (currentRect.Top - rect.Top));
            }
            if (rect.Right > currentRect.Right)
            {
                // Width is measured from the possibly moved left edge so the new right edge equals
                // rect.Right.
                UnscaledRectangleF = new RectangleF(UnscaledRectangleF.Left, UnscaledRectangleF.Top,
                                                    rect.Right - UnscaledRectangleF.Left,
                                                    UnscaledRectangleF.Height);
            }
            if (rect.Bottom > currentRect.Bottom)
            {
                UnscaledRectangleF = new RectangleF(UnscaledRectangleF.Left, UnscaledRectangleF.Top,
                                                    UnscaledRectangleF.Width,
                                                    rect.Bottom - UnscaledRectangleF.Top);
            }
        }

        internal static RectangleF Scale(RectangleF rect, float scale)
        {
            RectangleF result = new RectangleF(rect.Left * scale, rect.Top * scale, rect.Width * scale, rect.Height * scale);
            return result;
        }

        internal static Rectangle Scale(Rectangle rect, float scale)
        {
            // Each product is truncated separately, so e.g. (3,3,3,3) at 0.5 gives (1,1,1,1).
            Rectangle result = new Rectangle((int)(rect.Left * scale), (int)(rect.Top * scale), (int)(rect.Width * scale), (int)(rect.Height * scale));

            return result;
        }
    }
}
