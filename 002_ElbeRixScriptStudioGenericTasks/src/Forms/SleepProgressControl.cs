/*
 * Shows a SleepTask's progress in a progress bar that fills the control. SetTask subscribes to the
 * task's TimerTick event, whose state is an int that is handed to the UI thread to become the
 * bar's value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
  public class SleepProgressControl : UserControl, IEmbeddedControl
  {
    SleepTask _task;
    private IContainer components;
    private ProgressBar progressBar1;

    internal SleepTask Task
    {
      get
      {
        return _task;
      }
      private set
      {
        _task = value;
        _task.TimerTick += _task_TimerTick;
      }
    }

    public SleepProgressControl()
    {
      InitializeComponent();
    }

    #region IEmbeddedControl Members

    public void SetTask(ITaskImplementation task)
    {
      this.Task = (SleepTask)task;
    }

    public void ResetChildrenToOriginalSizeAndPosition(ITaskImplementation task)
    {

    }

    #endregion

    void _task_TimerTick(object state)
    {
      int value = (int)state;
      // Invoke waits until UpdateProgressBar has run on the control's thread; a state that is not
      // a boxed int throws InvalidCastException in the cast above.
      this.Invoke(new System.Threading.ParameterizedThreadStart(UpdateProgressBar), new object[] { value });
    }

    private void UpdateProgressBar(object state)
    {
      int value = (int)state;
      // The bar keeps its default range of 0 to 100, and ProgressBar throws
      // ArgumentOutOfRangeException for a value outside it.
      progressBar1.Value = value;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.SuspendLayout();
      // 
      // progressBar1
      // 
      this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.progressBar1.Location = new System.Drawing.Point(0, 0);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(203, 14);
      this.progressBar1.Step = 1;
      this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.progressBar1.TabIndex = 0;
      // 
      // SleepProgressControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.progressBar1);
      this.Name = "SleepProgressControl";
      this.Size = new System.Drawing.Size(203, 14);
      this.ResumeLayout(false);
    }
  }
}
