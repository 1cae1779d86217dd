using System.Windows.Forms;

using Veltetec.oTool;
using OpenCvSharp;
using Veltetec.oComponent;


using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization.Json;//支持json
using System.Runtime.Serialization.Formatters.Binary;//支持二进制
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.ComponentModel.Design;


namespace Veltetec
{
    public partial class MainForm: KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Shared by every click of the drawing-tool button. A window that has not been disposed is
        /// shown again instead of a new one being built.
        /// </summary>
        DrawToolSetForm DarwToolSetform;
        /// <summary>
        /// This field is tested before a calibration window is opened. A new one is created only
        /// when the field is null or the earlier window has been disposed.
        /// </summary>
        /// <summary>
        /// A single field serves both the snapshot-format and the save-path settings. Opening
        /// either one closes whichever settings window is currently shown.
        /// </summary>
        public AdtSettingForm AdtSettingform;
        public FloatResultForm floatResultForm;

        #region 自定义底部UI
        /// <summary>
        /// This is a private constant equal to 10. Nothing in the code shown here reads it.
        /// </summary>

        TipButton btRedo;
        TipButton btUndo;
        TipButton btsave;
        TipButton btinsterFont;
        TipButton btTRetLine;
        public TipButton btOpenFile;
        public TipButton btSetting;
        TipButton btDel;
        TipButton btReCamera;
        public TipButton btFileManageForm; 
        public TipButton btefModifyReSize;
        public TipButton btDrag;
        TipButton btSnapshot;
        TipButton btContinueSnap;
        TipButton btRecord;
        public TipButton btRighTop_tList;
        public TipButton btFitMirrow;
        public TipButton btfitFilp;
        public TipButton btDianPingNew;
        public TipButton btTabPicMes_2;
        public TipButton btTabPicMes_1;
        /// <summary>
        /// Bottom toolbar panel. In a FlowLayoutPanel the child index decides the order, so
        /// setObuttomImage sets it for each button.
        /// </summary>
        public FlowLayoutPanel UI_1_bonttom;
        /// <summary>
        /// Top toolbar panel. Its height and width are computed from the Menu button's size and the
        /// number of buttons in it.
        /// </summary>
        public FlowLayoutPanel UI_1_Top;
        /// <summary>
        /// The pop-up menu shown beside the Menu button. Its items are the setting entries declared
        /// below.
        /// </summary>
        public ContextMenuStrip mnbtmnMenu1;
        public ToolStripMenuItem btSavePathSetup;
        public ToolStripMenuItem btSavePictureFromat;
        public ToolStripMenuItem btDrawToolSetUp;
        public ToolStripMenuItem btDiaoDinSetUp;
        public ToolStripMenuItem btTestReault;

        public TipButton btMeasueLine;
        public TipButton btMeasuePolygon;
        public TipButton btMeasuScale;
        public TipButton btqiaozhinsheng;

        public TipButton btmnMenu;
        public TipButton btqeiqi;

        public TipButton btnActualSize;
        public TipButton btnAdaptSize;
        public TipButton btnOneScreen;
        public TipButton btnTwoScreen;
        public TipButton btnFourScreen;
        /// <summary>
        /// Zoom slider. Its value is copied into DoctheLowerToolbar.Tezoom, and that control's
        /// handler then applies the zoom.
        /// </summary>
        TrackEditBarEx trackZoom;//比例 
        Panel UI_1_bonttom_line;
        #endregion
    }
}
