/*
 * A fill-docked ScreenPanel with its frame hidden that also keeps the list of currently open CamUi
 * objects. RectOpenCams reports, for each rectangle of the panel, whether some open camera's
 * PreRegion equals it. The collection methods quietly skip null values and a null list instead of
 * throwing, except RemoveAt, the indexer setter and GetEnumerator. Dispose empties the list along
 * with the components.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using System.ComponentModel;

namespace Veltetec
{
    public class OpenCams : ScreenPanel, IEnumerable
    {
        private List<CamUi> cams;
        private System.ComponentModel.IContainer components = null;

        public OpenCams()
            : base()
        {
            base.ShowFrame = false;
            this.Dock = DockStyle.Fill;
            this.cams = new List<CamUi>();
        }

        /// <summary>
        /// Example: with three rectangles and one open camera whose PreRegion equals Rectangles[1],
        /// the result is false, true, false; a rectangle shared by several cameras is still just
        /// true.
        /// </summary>
        public bool[] RectOpenCams
        {
            get
            {
                bool[] result = new bool[base.Rectangles.Length];
                for (int i = 0; i < base.Rectangles.Length; i++)
                {
                    foreach (CamUi openCam in this.cams)
                    {
                        if (base.Rectangles[i].Equals(openCam.PreRegion))
                        {
                            result[i] = true;
                        }
                    }
                }
                return result;
            }
        }

        //Implementation
        public void Add(CamUi value)
        {
            // A null value is dropped silently, so Add never puts a null entry in the list.
            if (this.cams == null || value == null) return;
            this.cams.Add(value);
        }

        public void Clear()
        {
            if (this.cams == null) return;
            this.cams.Clear();
        }

        public bool Contains(CamUi value)
        {
            if (this.cams == null || value == null) return false;
            return this.cams.Contains(value);
        }

        public int IndexOf(CamUi value)
        {
            if (this.cams == null || value == null) return -1;
            return this.cams.IndexOf(value);
        }

        public void Insert(int index, CamUi value)
        {
            if (this.cams == null || value == null) return;
            this.cams.Insert(index, value);
        }

        /// <summary>
        /// A null newValue is ignored and a null oldValue appends; otherwise newValue takes the old
        /// entry's index, and an oldValue not in the list changes nothing.
        /// </summary>
        public void Replace(CamUi oldValue, CamUi newValue)
        {
            if (this.cams == null || newValue == null) return;
            try
            {
                if (oldValue == null)
                {
                    this.cams.Add(newValue);
                }
                else
                {
                    int index = this.cams.IndexOf(oldValue);
                    if (index > -1)
                    {
                        this.cams.RemoveAt(index);
                        this.cams.Insert(index, newValue);
                    }
                }
            }
            catch
            {
                MessageBox.Show("Error: Invalid object.");
            }
        }

        public void Remove(CamUi value)
        {
            if (this.cams == null || value == null) return;
            this.cams.Remove(value);
        }

        /// <summary>
        /// No guards here: an index out of range throws.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.cams.RemoveAt(index);
        }

        /// <summary>
        /// Reads return null for a missing list or an index out of range; writes are unguarded.
        /// </summary>
        public CamUi this[int index]
        {
            get
            {
                if (this.cams == null) return null;
                try
                {
                    return this.cams[index];
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }
            set
            {
                this.cams[index] = value;
            }
        }

        public int Count
        {
            get
            {
                if (this.cams == null) return 0;
                return this.cams.Count;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.cams.GetEnumerator();
        }

        /// <summary>
        /// When disposing with components set, the list is emptied, dropping the references without
        /// disposing the cameras themselves.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.cams.Clear();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OpenCams
            // 
            this.Name = "OpenCams";
            this.Size = new System.Drawing.Size(328, 313);
            this.SplitLinePoint = new System.Drawing.Point(0, 0);
            this.SplitLineWidth = ((float)(4f));
            this.ResumeLayout(false);

        }
    }
}
