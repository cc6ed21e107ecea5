/*
 * Draws a needle image rotated in proportion to Percent; setting Percent invalidates the control,
 * so it repaints at the new angle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.GenericTasks.Properties;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms {
	public class GaugeNeedle : UserControl {
    Image _needleImage;
    float _percent;
    private IContainer components;

    Image NeedleImage { get { return _needleImage; } set { _needleImage = value; } }
    public float Percent { get { return _percent; } set { _percent = value; Invalidate(); } }

    public GaugeNeedle() {
      InitializeComponent();

      NeedleImage = Resources.GaugeNeedle;
    }

    private void GaugeNeedle_Paint(object sender, PaintEventArgs e) {
      const float startAngle = -120;
      float endAngle = -startAngle;

      // The sweep runs from -120 to 120 degrees, 2.4 degrees per percent: 0 gives -120, 50 gives 0
      // and 100 gives 120.
      float currentAngle = ((endAngle - startAngle) / 100) * Percent - (endAngle - startAngle) / 2;
      // The needle is drawn at the control's zoomed size, so the bitmap has that size too.
      using (var bitmap = new Bitmap(this.Width, this.Height)) {
        using (var g = Graphics.FromImage(bitmap)) {
          // Inside a GaugeControl the pivot follows its task's zoom factor; any other parent keeps
          // a zoom of 1.
          GaugeControl gaugeControl = Parent as GaugeControl;
          float zoomFactor = 1;
          if (gaugeControl != null) {
            zoomFactor = gaugeControl.Task.TaskCore.ZoomFactor;
          }
          // The pivot sits at the image's horizontal centre and five units below its vertical
          // centre, both scaled by the zoom. Translating there, rotating and translating back
          // turns the image about that point.
          float imageCenterX = NeedleImage.Width / 2f * zoomFactor;
          float imageCenterY = (NeedleImage.Height / 2 + 5) * zoomFactor;
          g.TranslateTransform(imageCenterX, imageCenterY);
          g.RotateTransform(currentAngle);
          g.TranslateTransform(-imageCenterX, -imageCenterY);

          var sourceRect = new Rectangle(0, 0, NeedleImage.Width, NeedleImage.Height);
          var destRect = new Rectangle(0, 0, this.Width, this.Height);

          // The image is stretched to fill the control on the offscreen bitmap, which is then
          // copied onto the control.
          g.DrawImage(NeedleImage, destRect, sourceRect, GraphicsUnit.Pixel);
          e.Graphics.DrawImage(bitmap, 0, 0);
        }
      }
    }

    private void GaugeNeedle_Load(object sender, EventArgs e) {

    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // GaugeNeedle
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Name = "GaugeNeedle";
      this.Load += new System.EventHandler(this.GaugeNeedle_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.GaugeNeedle_Paint);
      this.ResumeLayout(false);
    }
	}
}
