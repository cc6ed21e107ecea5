/*
 * A Windows Forms control that paints a line through its middle: horizontal when LineStyle is
 * Horizontal, vertical otherwise, either flat in the paint colour or as a 3D pair of dark gray and
 * white lines. In horizontal mode the Text is drawn at the left, and the line goes under the
 * caption (flat) or to its right (3D). The paint colour is kept apart from ForeColor so a disabled
 * control paints in the system gray-text colour. The style setters invalidate the control so a
 * change shows on the next paint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dalnovio.Patron.Framework.Forms
{
    [ToolboxBitmap( typeof( Line ), "LcsLine.bmp" )]
    public class Line : Control
    {
        #region Private properties

        /// <summary>
        /// Colour used for the pen and the text brush. It follows ForeColor while the control is
        /// enabled and holds SystemColors.GrayText while it is disabled.
        /// </summary>
        private Color _currentForeColor;
        private LineStyle _lineStyle;
        /// <summary>
        /// Defaults to FixedSingle. With BorderStyle.None no pen is created and neither drawing
        /// branch runs, so only the caption can appear.
        /// </summary>
        private BorderStyle _borderStyle = BorderStyle.FixedSingle;
        private System.ComponentModel.IContainer components;


        #endregion

        #region Private

        private Color CurrentForeColor
        {
            get { return _currentForeColor; }
            set { _currentForeColor = value; }
        }

        #endregion

        #region Public

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }
        public LineStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; Invalidate(); }
        }

        #endregion

        public Line()
        {
            InitializeComponent();

            // Seeds the paint colour here, since OnEnabledChanged and OnForeColorChanged only run
            // on later changes.
            _currentForeColor = ForeColor;
            
        }

        /// <summary>
        /// This method reflects the actual picture changes
        /// </summary>
        /// <param name="e">About the change</param>
        protected override void OnPaint(PaintEventArgs e)
        {

            // call base event
            base.OnPaint(e);

            // obtain the graphics device
            Graphics g = e.Graphics;

            Brush textBrush = null;
            Brush textBackColorBrush = null;
            Pen linePen = null;
            Pen lineTopPen = null;
         
            
            if ( BorderStyle == BorderStyle.FixedSingle)
            {
                linePen = new Pen( CurrentForeColor, 1);
            }
            else if ( BorderStyle == BorderStyle.Fixed3D)
            {
                linePen = new Pen( Color.DarkGray );
                lineTopPen = new Pen( Color.White );
            }
            if ( LineStyle == LineStyle.Horizontal)
            {    
                // determine the text height
                SizeF size = new SizeF( 0, 0);
                // An empty caption leaves size at zero, so the flat line sits at Height/2 + 2 and
                // the 3D pair starts at x = 0.
                if ( Text != null && Text.Length > 0)
                {
                    textBrush = new SolidBrush( CurrentForeColor );

                    size = g.MeasureString( Text, Font );  
                  
                    // When the control is disabled, a white copy is drawn one pixel right and down
                    // before the gray text, which gives the embossed look.
                    if ( Enabled == false)
                    {
                        textBackColorBrush = new SolidBrush( Color.White );  
                        
                        g.DrawString( Text, Font, textBackColorBrush,
                            1, ( Height / 2 ) - ( size.Height / 2 ) + 1 );
                    }
                    
                    g.DrawString( Text, Font, textBrush,
                        0, ( Height / 2 ) - ( size.Height / 2 ));
                }
                if ( BorderStyle == BorderStyle.FixedSingle)
                {
                    // The integer half-height plus half the text height plus 2 puts the line just
                    // under the caption. For Height 20 and a text height of 14 it lands at y = 10
                    // + 7 + 2 = 19.
                    g.DrawLine( linePen, 0, ( Height / 2) + ( size.Height / 2 ) + 2, Width, ( Height / 2) + ( size.Height / 2 ) + 2);
                }
                else if ( BorderStyle == BorderStyle.Fixed3D)
                {
                    // The 3D pair starts after the caption width and sits just above the middle.
                    // For Height 20 the dark line is at y = 8 and the white one at y = 9.
                    g.DrawLine( linePen, size.Width, ( Height / 2 ) - 2, Width, ( Height / 2 ) -2);
                    g.DrawLine( lineTopPen, size.Width, ( Height / 2 ) - 1, Width, ( Height / 2 ) -1 );
                }
            }
            else
            {// line style is vertical
                if ( BorderStyle == BorderStyle.FixedSingle)
                {
			        g.DrawLine( linePen, Width / 2 , 0, Width / 2, Height );
                }
                else if ( BorderStyle == BorderStyle.Fixed3D)
                {
                    // The dark line goes on the integer middle column and the white line one pixel
                    // to its right.
                    g.DrawLine( linePen, Width / 2 , 0, Width / 2, Height );
                    g.DrawLine( lineTopPen, ( Width / 2 ) + 1, 0, ( Width / 2) + 1, Height );
                }
                
            }
            // Pens and brushes are created on every paint and released here. The null checks cover
            // the style and caption cases that never create them.
            if ( linePen != null)
            {
                linePen.Dispose();
            }
            if ( lineTopPen != null)
            {
                lineTopPen.Dispose();
            }
            if ( textBrush != null)
            {
                textBrush.Dispose();
            }
            if ( textBackColorBrush != null)
            {
                textBackColorBrush.Dispose();
            }
        }

        /// <summary>
        /// Raises the EnabledChanged event. You can enable or disabled a label in 
        /// code, so to overcome this, I have overridden the OnEnabledChanged() event.
        /// Here I have defined a new private member for the control's ForeColor, so 
        /// that when the control is enabled, the ForeColor is the same as specified in
        /// the Visual Studio IDE. When the control is disabled, the ForeColor is set to
        /// the value of the Color.FromKnownColor(KnownColor.GrayText) thus producing an
        /// embossed look for the text.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
           
            if ( this.Enabled == true)
            {
                CurrentForeColor = ForeColor;
            }
            else
            {
                CurrentForeColor = SystemColors.GrayText;
            }

            base.OnEnabledChanged( e );
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            // While disabled, the gray colour is kept. The new ForeColor is picked up by
            // OnEnabledChanged once the control is enabled again.
            if ( this.Enabled == true)
            {
                CurrentForeColor = ForeColor;
            }

            base.OnForeColorChanged( e );
        }

        protected override void Dispose( bool disposing )
        {
            
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            
            base.Dispose( disposing );
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "Line";
            this.ResumeLayout(false);
        }
    }
}
