/*
 * Shows, in a property grid, the TaskCore objects behind the task controls selected on a
 * DesignSurface, and redraws the grid when any shown task reports a changed run result. Each
 * TasksSelected event first unhooks RunResultChanged from the tasks already in the grid, then
 * hooks the newly selected ones and replaces the grid's selection, so only the shown tasks keep a
 * handler. Dispose removes both the task handlers and the surface handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Design
{
    public class DesignProperties : UserControl
    {
        DesignSurface _referencedDesignSurface;

        /// <summary>
        /// Moves the TasksSelected handler from the old surface to the new one; null hides the
        /// control.
        /// </summary>
        public DesignSurface ReferencedDesignSurface
        {
            get { return _referencedDesignSurface; }
            set {
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.TasksSelected -= new TaskControlsSelectedEventHandler(DesignSurface_TasksSelected);
                }

                _referencedDesignSurface = value;

                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.TasksSelected += new TaskControlsSelectedEventHandler(DesignSurface_TasksSelected);
                    this.Visible = true;
                }
                else
                {
                    this.Visible = false;
                }
            }
        }

        #region Public methods

        public DesignProperties()
        {
            InitializeComponent();
            CommonConstructor();
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Performs the common constructor tasks for this class.
        /// </summary>
        private void CommonConstructor()
        {
        }

        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// The cast relies on every grid object being a TaskCore, which holds because this is the
        /// only method in the class that fills the grid. An empty selection clears the grid.
        /// </summary>
        void DesignSurface_TasksSelected(object sender, TaskControlsSelectedEventArgs e)
        {
            foreach (object selectedObject in this.uxPropertyGrid.SelectedObjects)
            {
                TaskCore task = selectedObject as TaskCore;
                task.RunResultChanged -= new EventHandler(TaskCore_RunResultChanged);
            }

            List<TaskCore> newSelectedTaskImplementations = new List<TaskCore>();
            foreach (TaskControl selectedTaskControl in e.TaskControlsSelected)
            {
                selectedTaskControl.TaskCore.RunResultChanged += new EventHandler(TaskCore_RunResultChanged);
                newSelectedTaskImplementations.Add(selectedTaskControl.TaskCore);
            }

            // Replaced in one assignment so the grid edits all selected tasks together.
            this.uxPropertyGrid.SelectedObjects = newSelectedTaskImplementations.ToArray();
        }

        void TaskCore_RunResultChanged(object sender, EventArgs e)
        {
            // Invoke runs RefreshView on the grid's UI thread and blocks the thread that raised
            // the event until it returns, so the handler works whichever thread raises it.
            this.uxPropertyGrid.Invoke(new ThreadStart(RefreshView));
        }

        private void RefreshView()
        {
            this.uxPropertyGrid.Refresh();
        }

        #endregion Event handlers

        #region Windows generated code

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The selected tasks and the surface would otherwise keep calling this control.
                foreach (object selectedObject in this.uxPropertyGrid.SelectedObjects)
                {
                    ((TaskCore)selectedObject).RunResultChanged -= new EventHandler(TaskCore_RunResultChanged);
                }
                // Clearing the surface also removes the TasksSelected handler and hides the
                // control.
                this.ReferencedDesignSurface = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // uxPropertyGrid
            // 
            this.uxPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.uxPropertyGrid.Name = "uxPropertyGrid";
            this.uxPropertyGrid.Size = new System.Drawing.Size(150, 150);
            this.uxPropertyGrid.TabIndex = 0;
            // 
            // DesignProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxPropertyGrid);
            this.Name = "DesignProperties";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its SelectedObjects are always TaskCore instances, set only by
        /// DesignSurface_TasksSelected.
        /// </summary>
        private PropertyGrid uxPropertyGrid;

        #endregion Component Designer generated code

        #endregion Windows generated code
    }
}
