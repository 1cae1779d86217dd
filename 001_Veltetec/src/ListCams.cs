/*
 * Keeps the list of usable video capture devices as CamUi objects and binds it to the frame's
 * device combo box. Refresh saves the display names of the open cameras and of the selected one,
 * then clears and re-enumerates. It then swaps each frame.openCams entry for the new object of the
 * same device and reselects the saved device. Clear disposes only cameras that are not open, so
 * objects still held by openCams stay usable until Refresh replaces them.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Veltetec
{
    public class ListCams : IDisposable, IEnumerable
    {
        private FrameClass frame;
        private List<CamUi> cams;
        private bool disposed = false;

        public ListCams(FrameClass frame)
        {
            this.frame = frame;
            this.cams = new List<CamUi>();
        }

        /// <summary>
        /// Suppresses finalization while the disposed flag is unset; the flag itself is only set by
        /// the private Dispose below.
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

        /*
         * Refresh video device list
         */
        private int EnumVideoDevice(FrameClass frame)
        {
            System.Windows.Forms.ComboBox cbUvcEnum = frame.camUiCtl.cbUvcEnum;
            // Without the combo box nothing is cleared or enumerated, and -1 is returned instead
            // of a count.
            if (cbUvcEnum == null) return -1;

            CamUi cam = null;
            Clear();//clear

            // Names are captured before Clear so open cameras can be matched to the re-created
            // objects by position: openDevices[i] belongs to frame.openCams[i].
            List<string> openDevices = new List<string>(128);
            string selectedDevice = "";
            if (frame.SelectedCam != null) { selectedDevice = frame.SelectedCam.DisplayName; }
            foreach (CamUi openDevice in frame.openCams)
            {
                //save display names of open cams
                openDevices.Add(openDevice.DisplayName);
            }

            int totalVideoDevices = oDshowEx.EnumVideos();
            for (int i = 0; i < totalVideoDevices; i++)
            {
                cam = new CamUi(i); 

                // The WifiMode setting is read from the product's ini file under the settings
                // path, once per device. With WifiMode "2" every device goes on to the driver
                // check. With any other value only devices matching IsDevice("wireless", "cam")
                // do, and the rest are left out of the list.
                string wifiMode = oLang.oReadStringFromIni(
                    "AdsetForm",
                    "WifiMode",
                    AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // WifiMode 모드가 아니면서 wireless와 cam이 포함하지 않는 usb물리 포트 카메라 일경우 건너뜀
                if ((("2" != wifiMode) && (!cam.IsDevice("wireless", "cam"))))
                {
                }
                else if (cam.IsDriverSupported)
                {
                    cams.Add(cam);
                }
                else
                {
                    // Unsupported devices are disposed at once, since they never enter the list.
                    cam.Dispose();//close unsupported list before
                    cam = null;
                }
            }
            // The list itself becomes the data source, so the combo box shows each entry's
            // SpecifiedName.
            cbUvcEnum.DataSource = this.cams; //update
            cbUvcEnum.DisplayMember = "SpecifiedName";

            // Replace keeps the position in frame.openCams, so index i still pairs with the name
            // saved for it. Example: openCams holds A and B; after enumeration the new objects for
            // A and B take positions 0 and 1.
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                //update listcams ptr
                foreach (CamUi openDevice in this.cams)
                {
                    if (openDevice.IsDevice(openDevices[i]))
                    {
                        frame.openCams.Replace(frame.openCams[i], openDevice);
                    }
                }
            }
            openDevices.Clear();

            // The saved selection is matched over frame.listCams; a match becomes both the combo
            // selection and frame.SelectedCam, and its status is set back to Previewing.
            foreach (CamUi openDevice in frame.listCams)
            {
                //update selected index
                if (openDevice.IsDevice(selectedDevice))
                {
                    cbUvcEnum.SelectedItem = frame.SelectedCam = openDevice;
                    openDevice.VideoStatus = VideoStatus.Previewing;//revert
                }
            }
            return frame.listCams.Count;
        }

        //Implementation
        public void Add(CamUi value)
        {
            this.cams.Add(value);
        }

        /// <summary>
        /// DataSource is detached first because WinForms rejects changes to Items while a data
        /// source is bound.
        /// </summary>
        public void Clear()
        {
            this.frame.camUiCtl.cbUvcEnum.DataSource = null;
            this.frame.camUiCtl.cbUvcEnum.Items.Clear();
            // A camera that is open stays open: Refresh hands it on to the new list (openCams).
            foreach (CamUi cam in this.cams)
            {
                if (cam.OpenStatus != OpenStatus.Open)
                    cam.Dispose();//close
            }
            //clear list
            this.cams.Clear();
        }

        /// <summary>
        /// Matches by IsDevice rather than by reference, so another object for the same device
        /// counts as contained; IndexOf and Remove use the list's own equality.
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
        /// A null oldValue appends newValue, and an oldValue not in the list leaves it unchanged.
        /// Exceptions are shown in a message box rather than rethrown.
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
        /// Reading out of range returns null; writing out of range still throws.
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
