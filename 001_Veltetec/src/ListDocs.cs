/*
 * Holds a list of CamUi objects bound to the frame's device combo box, with the same collection
 * methods as ListCams. Refresh clears the box and list and creates CamUi objects for the indices
 * below totalVideoDevices, keeping those whose driver is supported. It then binds the list, swaps
 * each frame.openCams entry that IsDevice matches to a listed CamUi for that object, and selects
 * the entry matching frame.SelectedCam. Unlike ListCams, it compares against the live CamUi
 * objects rather than saved names.
 */
using Veltetec;
using System;
using System.Collections.Generic;
using System.Collections;
using OpenCvSharp;

namespace Veltetec
{
    public class ListDocs : IDisposable, IEnumerable
    {
        private FrameClass frame;
        private List<CamUi> cams;
        private bool disposed = false;

        public ListDocs(FrameClass frame)
        {
            this.frame = frame;
            this.cams = new List<CamUi>();
        }

        /// <summary>
        /// Suppresses finalization only while the disposed flag is unset; the private Dispose sets
        /// the flag.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (!this.disposed)
            {
                GC.SuppressFinalize(this);
            }
        }

        void Dispose()
        {
            this.disposed = true;
        }

        public int Refresh()
        {
            return EnumVideoDevice(this.frame);
        }


        private int EnumVideoDevice(FrameClass frame)
        {
            System.Windows.Forms.ComboBox cbUvcEnum = frame.camUiCtl.cbUvcEnum;
            // Returns -1 when the combo box is missing, before anything is cleared.
            if (cbUvcEnum == null) return -1;

            CamUi cam = null;
            Clear();//clear

            int totalVideoDevices = 0;
            for (int i = 0; i < totalVideoDevices; i++)
            {
                cam = new CamUi(i);

                if (cam.IsDriverSupported)
                {
                    cams.Add(cam);
                }
                else
                {
                    cam.Dispose();//close unsupported list before
                    cam = null;
                }
            }

            cbUvcEnum.DataSource = this.cams; //update
            cbUvcEnum.DisplayMember = "SpecifiedName";

            // Open cameras are matched against the CamUi objects themselves; Replace keeps the
            // index, so the loop continues at the same position in frame.openCams.
            for (int i= 0; i< frame.openCams.Count; i++)
            {
                //update listcams ptr
                foreach (CamUi openDevice in this.cams)
                {
                    if (openDevice.IsDevice(frame.openCams[i]))
                    {
                        frame.openCams.Replace(frame.openCams[i], openDevice);
                    }
                }
            }

            // The entry matching frame.SelectedCam becomes both the combo selection and the new
            // SelectedCam; unlike ListCams, its video status is left as it is.
            foreach (CamUi openDevice in this.cams)
            {
                //update selected index
                if (openDevice.IsDevice(frame.SelectedCam))
                {
                    cbUvcEnum.SelectedItem = frame.SelectedCam = openDevice;
                }
            }
            // The count returned is taken from frame.listCams.
            return frame.listCams.Count;
        }


        //Implementation
        public void Add(CamUi value)
        {
            this.cams.Add(value);
        }

        public void Clear()
        {
            // The data source is detached before Items.Clear, which WinForms refuses while one is
            // bound.
            this.frame.camUiCtl.cbUvcEnum.DataSource = null;
            this.frame.camUiCtl.cbUvcEnum.Items.Clear();
            //clear list
            this.cams.Clear();
            foreach(CamUi cam in this.cams)
            {
                cam.Dispose();//close
            }
        }

        /// <summary>
        /// Membership uses IsDevice, so another object for the same device counts as present.
        /// </summary>
        public bool Contains(CamUi value)
        {
            foreach (CamUi cam in this.cams)
            {
                if (value.IsDevice(cam))
                {
                    return true;
                }
            }
            return false;
        }

        public int IndexOf(CamUi value)
        {
            return this.cams.IndexOf(value);
        }

        public void Insert(int index, CamUi value)
        {
            this.cams.Insert(index, value);
        }

        /// <summary>
        /// A null oldValue appends and an unknown oldValue changes nothing; any exception ends in a
        /// message box.
        /// </summary>
        public void Replace(CamUi oldValue, CamUi newValue)
        {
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
                System.Windows.Forms.MessageBox.Show("Error: Invalid object.");
            }
        }

        public void Remove(CamUi value)
        {
            this.cams.Remove(value);
        }

        public void RemoveAt(int index)
        {
            this.cams.RemoveAt(index);
        }

        /// <summary>
        /// Out-of-range reads yield null; out-of-range writes throw.
        /// </summary>
        public CamUi this[int index]
        {
            get
            {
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
            get { return this.cams.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.cams.GetEnumerator();
        }
    }
}
