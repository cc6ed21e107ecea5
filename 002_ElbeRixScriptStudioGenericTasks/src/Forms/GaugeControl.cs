/*
 * Shows a GaugeTask as a dial with a rotating needle and four numbers. The minimum, maximum,
 * middle and current values are stored only as the text of labels, and the int properties parse
 * that text back. Setting MinValue, MaxValue or Value writes the label, moving to the UI thread
 * when needed, and RefreshView then derives the middle value and the needle percent. SetTask
 * subscribes to the task's ValueChanged event, which copies changed numbers into these properties.
 * Painting reads the task's zoom factor, so a task must be set before the control paints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
  public class GaugeControl : UserControl, IEmbeddedControl
  {
    GaugeTask _task;
    private IContainer components;
    private Label uxMinValue;
    private Label uxMaxValue;
    private Label uxMidValue;
    private Label uxValue;
    private GaugeNeedle uxNeedle;

    /// <summary>
    /// The control owns these fonts and this brush: Paint replaces both fonts when the zoom
    /// changes, and Dispose releases all three.
    /// </summary>
    Font _boldFont = new Font(SystemFonts.DefaultFont.FontFamily, 8.25f, FontStyle.Bold);
    Font _normalFont = new Font(SystemFonts.DefaultFont.FontFamily, 8.25f);
    Brush _whiteBrush = new SolidBrush(Color.White);

    Font BoldFont { get { return _boldFont; } set { _boldFont = value; } }
    Font NormalFont { get { return _normalFont; } set { _normalFont = value; } }
    Brush WhiteBrush { get { return _whiteBrush; } set { _whiteBrush = value; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int MinValue {
      get {
        return Convert.ToInt32(uxMinValue.Text);
      }
      set {
        UpdateControl(this.uxMinValue, value);
        RefreshView();
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int MaxValue {
      get {
        return Convert.ToInt32(uxMaxValue.Text);
      }
      set {
        UpdateControl(this.uxMaxValue, value);
        RefreshView();
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int Value {
      get {
        return Convert.ToInt32(uxValue.Text);
      }
      set {
        UpdateControl(this.uxValue, value);
        RefreshView();
      }
    }

    /// <summary>
    /// The setter does not call RefreshView, which itself sets MidValue, so no loop arises.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int MidValue {
      get {
        return Convert.ToInt32(uxMidValue.Text);
      }
      private set {
        UpdateControl(uxMidValue, value);
      }
    }

    /// <summary>
    /// Detaching from the old task before attaching to the new one leaves exactly one subscription,
    /// so a replaced task no longer drives this control.
    /// </summary>
    internal GaugeTask Task {
      get {
        return _task;
      }
      private set {
        if (_task != null) {
          _task.ValueChanged -= _task_ValueChanged;
        }
        _task = value;
        if (_task != null) {
          _task.ValueChanged += _task_ValueChanged;
        }
      }
    }

    public GaugeControl() {
      InitializeComponent();
    }

    /// <summary>
    /// The middle value is the integer average, so min 0 and max 5 give 2. Percent is the value's
    /// position in the range: min 0, max 100 and value 25 give 25, and a value of 150 gives 150. A
    /// value equal to the minimum sets 0 directly.
    /// </summary>
    private void RefreshView() {
      int minValue = Convert.ToInt32(this.uxMinValue.Text);
      int maxValue = Convert.ToInt32(this.uxMaxValue.Text);

      int midValue = (minValue + maxValue)/2;

      MidValue = midValue;

      if (Value - MinValue != 0) {
        this.uxNeedle.Percent = ((float)Value - (float)MinValue) / ((float)MaxValue - (float)MinValue) * 100;
      } else {
        this.uxNeedle.Percent = 0;
      }
    }

    /// <summary>
    /// Each property is set only when it differs, because every set rewrites a label and reruns
    /// RefreshView.
    /// </summary>
    private void _task_ValueChanged(object sender, EventArgs e)
    {
      var task = sender as GaugeTask;
      if (this.MinValue != task.MinValue)
      {
        this.MinValue = task.MinValue;
      }
      if (MaxValue != task.MaxValue)
      {
        MaxValue = task.MaxValue;
      }
      if (Value != task.Value)
      {
        Value = task.Value;
      }
    }

    private void GaugeControl_SizeChanged(object sender, EventArgs e)
    {
    }

    private void GaugeControl_Load(object sender, EventArgs e)
    {
      RefreshView();
    }

    delegate void UpdateControlEventHandler(Control control, int value);

    /// <summary>
    /// Invoke runs UpdateControlThreadProc on the control's thread and waits for it; on that thread
    /// the label is written directly.
    /// </summary>
    private void UpdateControl(Control control, int value)
    {
      if (this.InvokeRequired)
      {
        object[] parameters = new object[] { control, value };
        UpdateControlEventHandler method = new UpdateControlEventHandler(this.UpdateControlThreadProc);
        this.Invoke(method, parameters);
      }
      else {
        control.Text = value.ToString();
      }
    }
    void UpdateControlThreadProc(Control control, int value)
    {
      control.Text = value.ToString();
    }

    /// <summary>
    /// The font size is 8.25 times the zoom rounded to two places, so zoom 2 gives 16.5, and the
    /// fonts are rebuilt only when that size changes. Positions are unzoomed units times the zoom:
    /// the minimum starts at x 39 and the maximum ends at x 109 after its measured width is
    /// subtracted. The middle value is centred near x 77, shifted left by its character count, and
    /// the current value is centred at x 75 in the normal font and control-text colour.
    /// </summary>
    private void GaugeControl_Paint(object sender, PaintEventArgs e)
    {
      var zoomFactor = Task.TaskCore.ZoomFactor;

      float oldSize = (float)Math.Round(8.25 * zoomFactor, 2);

      if (oldSize != NormalFont.Size)
      { 
        NormalFont.Dispose();
        BoldFont.Dispose();
        NormalFont = new Font(SystemFonts.DefaultFont.FontFamily, oldSize);
        BoldFont = new Font(SystemFonts.DefaultFont.FontFamily, oldSize, FontStyle.Bold);
      }

      float left = 39 * zoomFactor;
      float top = 95 * zoomFactor;
      e.Graphics.DrawString(uxMinValue.Text, BoldFont, WhiteBrush, left, top);

      left = (109) * zoomFactor;
      left -= e.Graphics.MeasureString(uxMaxValue.Text, BoldFont).Width;

      top = 95 * zoomFactor;
      e.Graphics.DrawString(uxMaxValue.Text, BoldFont, WhiteBrush, left, top);

      left = (77 - uxMidValue.Text.Length) * zoomFactor;
      left -= e.Graphics.MeasureString(uxMidValue.Text, BoldFont).Width / 2;
      top = 36 * zoomFactor;
      e.Graphics.DrawString(uxMidValue.Text, BoldFont, WhiteBrush, left, top);
    
      left = 75 * zoomFactor;
      left -= e.Graphics.MeasureString(uxValue.Text, NormalFont).Width /2 ;
      top = 114 * zoomFactor;
      e.Graphics.DrawString(uxValue.Text, NormalFont, SystemBrushes.ControlText, left, top);
    }

    #region IEmbeddedControl Members

    /// <summary>
    /// The cast throws InvalidCastException for any task that is not a GaugeTask.
    /// </summary>
    public void SetTask(ITaskImplementation task)
    {
      Task = (GaugeTask)task;
    }

    public void ResetChildrenToOriginalSizeAndPosition(ITaskImplementation task)
    {
      
    }

    #endregion

    protected override void Dispose(bool disposing) {
      if (disposing) {
        NormalFont.Dispose();
        BoldFont.Dispose();
        WhiteBrush.Dispose();
      }
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GaugeControl));
      this.uxMinValue = new System.Windows.Forms.Label();
      this.uxMaxValue = new System.Windows.Forms.Label();
      this.uxMidValue = new System.Windows.Forms.Label();
      this.uxValue = new System.Windows.Forms.Label();
      this.uxNeedle = new GaugeNeedle();
      this.SuspendLayout();
      // 
      // uxMinValue
      // 
      this.uxMinValue.AutoSize = true;
      this.uxMinValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.uxMinValue.ForeColor = System.Drawing.Color.White;
      this.uxMinValue.Location = new System.Drawing.Point(39, 87);
      this.uxMinValue.Name = "uxMinValue";
      this.uxMinValue.Size = new System.Drawing.Size(14, 13);
      this.uxMinValue.TabIndex = 0;
      this.uxMinValue.Text = "0";
      // 
      // uxMaxValue
      // 
      this.uxMaxValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.uxMaxValue.ForeColor = System.Drawing.Color.White;
      this.uxMaxValue.Location = new System.Drawing.Point(63, 87);
      this.uxMaxValue.Name = "uxMaxValue";
      this.uxMaxValue.Size = new System.Drawing.Size(50, 13);
      this.uxMaxValue.TabIndex = 1;
      this.uxMaxValue.Text = "100";
      this.uxMaxValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // uxMidValue
      // 
      this.uxMidValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.uxMidValue.ForeColor = System.Drawing.Color.White;
      this.uxMidValue.Location = new System.Drawing.Point(61, 34);
      this.uxMidValue.Name = "uxMidValue";
      this.uxMidValue.Size = new System.Drawing.Size(28, 13);
      this.uxMidValue.TabIndex = 2;
      this.uxMidValue.Text = "0";
      this.uxMidValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // uxValue
      // 
      this.uxValue.Location = new System.Drawing.Point(1, 105);
      this.uxValue.Name = "uxValue";
      this.uxValue.Size = new System.Drawing.Size(150, 15);
      this.uxValue.TabIndex = 3;
      this.uxValue.Text = "0";
      this.uxValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // uxNeedle
      // 
      this.uxNeedle.BackColor = System.Drawing.Color.Transparent;
      this.uxNeedle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uxNeedle.Location = new System.Drawing.Point(0, 0);
      this.uxNeedle.Name = "uxNeedle";
      this.uxNeedle.Percent = 0F;
      this.uxNeedle.Size = new System.Drawing.Size(150, 150);
      this.uxNeedle.TabIndex = 4;
      // 
      // GaugeControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.Controls.Add(this.uxNeedle);
      this.Controls.Add(this.uxValue);
      this.Controls.Add(this.uxMidValue);
      this.Controls.Add(this.uxMaxValue);
      this.Controls.Add(this.uxMinValue);
      this.DoubleBuffered = true;
      this.Name = "GaugeControl";
      this.Load += new System.EventHandler(this.GaugeControl_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.GaugeControl_Paint);
      this.SizeChanged += new System.EventHandler(this.GaugeControl_SizeChanged);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
