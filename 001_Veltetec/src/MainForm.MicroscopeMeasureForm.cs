/*
 * Wires the microscope-measurement panel (measureform) into MainForm and handles its button
 * clicks. MeasureFormInit sets the panel's colours and, for each button, its caption, click
 * handler and four state images. The display-result button opens a FloatResultForm, and the
 * calibration button opens a CalibrationForm. Each measurement-tool handler toggles its own ss
 * flag and clears every other flag through ssIsSetingInit, so at most one tool flag stays set.
 * When a tool turns on, the handler gives the drawing surface function mode 0 and that tool's
 * entity type, then closes measureform. When a tool turns off, the handler calls
 * DocfulldrawTool2BtDrag_Click and clears all the flags.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Management;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;
using Newtonsoft.Json;
using Microsoft.VisualBasic;


namespace Veltetec {
	public partial class MainForm: KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm  {

		#region Public Function
		//设置measureform窗体背景颜色和按钮背景颜色
		public void MeasureFormInit() {
			// The panel takes the main form's current background colour, so it matches whatever
			// colour MainForm has when this runs, while the text is always white.
			this.measureform.BackColor = this.BackColor;
			measureform.ForeColor=Color.White;
			//循环遍历UI显微测量所有二级按钮，修改其背景颜色和字体颜色
			foreach(Veltetec.oComponent.TipButton  btn in measureform.flowLayoutPanel1.Controls){
				// foreach casts every control in flowLayoutPanel1 to TipButton, so putting any
				// other control type into that panel would throw InvalidCastException here; each
				// button then gets the same colours as the panel.
				btn.BackColor = this.BackColor;
				btn.ForeColor=Color.White;
			}
			
			//绑定窗体失去焦点事件
			measureform.Deactivate-=new System.EventHandler(measureform_Deactivate);
			// Removing the handler before adding it leaves a single subscription when
			// MeasureFormInit runs more than once; every button below uses the same -= then +=
			// pairing, so repeated initialisation does not make one click run a handler several
			// times.
			measureform.Deactivate+=new System.EventHandler(measureform_Deactivate);

			//拼接的资源文件路径（Resources 文件夹下的图片文件）
			String ResourcePath = "oTool.Resources.MJWifiSystem.Measure.";

			//各个子按钮的样式设置
			#region 6  显微测量-标定

			measureform.btCalibration.Text = Docmeasure.Bt0.Text;
			measureform.btCalibration.Click-=new   System.EventHandler(measureformbtCalibration_Click);
			measureform.btCalibration.Click+=new   System.EventHandler(measureformbtCalibration_Click);
			// Each button loads four embedded images that share one stem and differ by suffix: 02
			// default, 04 hover, 03 selected, 01 disabled; e.g. ResourcePath + "标定02.png" becomes
			// "oTool.Resources.MJWifiSystem.Measure.标定02.png", so a renamed resource has to be
			// changed in all four lines.
			measureform.btCalibration.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"标定02.png");
			measureform.btCalibration.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"标定04.png");
			measureform.btCalibration.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"标定03.png");
			measureform.btCalibration.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"标定01.png");
			#endregion
			#region 30  显微测量-直线测量

			// Captions are taken from Docmeasure.Bt0 through Bt14 in the order of these blocks, so
			// each Bt index must stay paired with the button it labels.
			measureform.btetCalcLine.Text = Docmeasure.Bt1.Text;
			measureform.btetCalcLine.Click-=new   System.EventHandler(measureformbtetCalcLine_Click);
			measureform.btetCalcLine.Click+=new   System.EventHandler(measureformbtetCalcLine_Click);
			measureform.btetCalcLine.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"直线测量02.png");
			measureform.btetCalcLine.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"直线测量04.png");
			measureform.btetCalcLine.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"直线测量03.png");
			measureform.btetCalcLine.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"直线测量01.png");
			#endregion
			#region 31  显微测量-平行线测量

			measureform.btetCalcParallelDist.Text = Docmeasure.Bt2.Text;
			measureform.btetCalcParallelDist.Click-=new   System.EventHandler(measureformbtetCalcParallelDist_Click);
			measureform.btetCalcParallelDist.Click+=new   System.EventHandler(measureformbtetCalcParallelDist_Click);
			measureform.btetCalcParallelDist.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"平行线测量02.png");
			measureform.btetCalcParallelDist.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"平行线测量04.png");
			measureform.btetCalcParallelDist.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"平行线测量03.png");
			measureform.btetCalcParallelDist.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"平行线测量01.png");
			#endregion
			#region 32  显微测量-多平行线测量

			measureform.btetCalcParallelDist2.Text = Docmeasure.Bt3.Text;
			measureform.btetCalcParallelDist2.Click-=new   System.EventHandler(measureformbtetCalcParallelDist2_Click);
			measureform.btetCalcParallelDist2.Click+=new   System.EventHandler(measureformbtetCalcParallelDist2_Click);
			measureform.btetCalcParallelDist2.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"双平行线测量02.png");
			measureform.btetCalcParallelDist2.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"双平行线测量04.png");
			measureform.btetCalcParallelDist2.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"双平行线测量03.png");
			measureform.btetCalcParallelDist2.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"双平行线测量01.png");
			#endregion
			#region 33  显微测量-折线测量

			measureform.btetCalcFold.Text = Docmeasure.Bt4.Text;
			measureform.btetCalcFold.Click-=new   System.EventHandler(measureformbtetCalcFold_Click);
			measureform.btetCalcFold.Click+=new   System.EventHandler(measureformbtetCalcFold_Click);
			measureform.btetCalcFold.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"折线测量02.png");
			measureform.btetCalcFold.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"折线测量04.png");
			measureform.btetCalcFold.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"折线测量03.png");
			measureform.btetCalcFold.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"折线测量01.png");
			#endregion
			#region 38  显微测量-矩形测量

			measureform.btetCalcRectangle.Text = Docmeasure.Bt5.Text;
			measureform.btetCalcRectangle.Click-=new   System.EventHandler(measureformbtetCalcRectangle_Click);
			measureform.btetCalcRectangle.Click+=new   System.EventHandler(measureformbtetCalcRectangle_Click);
			measureform.btetCalcRectangle.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"矩形测量02.png");
			measureform.btetCalcRectangle.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"矩形测量04.png");
			measureform.btetCalcRectangle.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"矩形测量03.png");
			measureform.btetCalcRectangle.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"矩形测量01.png");
			#endregion
			#region 39  显微测量-多边形测量

			measureform.btetCalcPolygon.Text = Docmeasure.Bt6.Text;
			measureform.btetCalcPolygon.Click-=new   System.EventHandler(measureformbtetCalcPolygon_Click);
			measureform.btetCalcPolygon.Click+=new   System.EventHandler(measureformbtetCalcPolygon_Click);
			measureform.btetCalcPolygon.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"多边形测量02.png");
			measureform.btetCalcPolygon.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"多边形测量04.png");
			measureform.btetCalcPolygon.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"多边形测量03.png");
			measureform.btetCalcPolygon.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"多边形测量01.png");
			#endregion
			#region 40  显微测量-弧形测量

			measureform.btetCalcPie.Text = Docmeasure.Bt7.Text;
			measureform.btetCalcPie.Click-=new   System.EventHandler(measureformbtetCalcPie_Click);
			measureform.btetCalcPie.Click+=new   System.EventHandler(measureformbtetCalcPie_Click);
			measureform.btetCalcPie.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"弧形测量02.png");
			measureform.btetCalcPie.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"弧形测量04.png");
			measureform.btetCalcPie.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"弧形测量03.png");
			measureform.btetCalcPie.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"弧形测量01.png");
			#endregion

			#region 34	显微测量-三点垂直线测量

			measureform.btetCalc3PtVertical.Text = Docmeasure.Bt8.Text;
			measureform.btetCalc3PtVertical.Click -= new System.EventHandler(measureformbtetCalc3PtVertical_Click);
			measureform.btetCalc3PtVertical.Click += new System.EventHandler(measureformbtetCalc3PtVertical_Click);
			measureform.btetCalc3PtVertical.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "三点垂直线测量02.png");
			measureform.btetCalc3PtVertical.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "三点垂直线测量04.png");
			measureform.btetCalc3PtVertical.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "三点垂直线测量03.png");
			measureform.btetCalc3PtVertical.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "三点垂直线测量01.png");
			#endregion

			#region 35	显微测量-四点角测量

			// btetCalc4PtAngle2 and btetCalc4PtAngle, set up further down, load images from the
			// same 四点角测量 stem, so the two buttons are told apart only by their captions (Bt9 and
			// Bt11) and their handlers.
			measureform.btetCalc4PtAngle2.Text = Docmeasure.Bt9.Text;
			measureform.btetCalc4PtAngle2.Click -= new System.EventHandler(measureformbtetCalc4PtAngle2_Click);
			measureform.btetCalc4PtAngle2.Click += new System.EventHandler(measureformbtetCalc4PtAngle2_Click);
			measureform.btetCalc4PtAngle2.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量02.png");
			measureform.btetCalc4PtAngle2.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量04.png");
			measureform.btetCalc4PtAngle2.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量03.png");
			measureform.btetCalc4PtAngle2.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量01.png");
			#endregion

			#region 36	显微测量-三点角测量

			measureform.btetCalcAngle.Text = Docmeasure.Bt10.Text;
			measureform.btetCalcAngle.Click -= new System.EventHandler(measureformbtetCalcAngle_Click);
			measureform.btetCalcAngle.Click += new System.EventHandler(measureformbtetCalcAngle_Click);
			measureform.btetCalcAngle.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "三点角测量02.png");
			measureform.btetCalcAngle.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "三点角测量04.png");
			measureform.btetCalcAngle.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "三点角测量03.png");
			measureform.btetCalcAngle.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "三点角测量01.png");
			#endregion

			#region 37	显微测量-四点角测量

			measureform.btetCalc4PtAngle.Text = Docmeasure.Bt11.Text;
			measureform.btetCalc4PtAngle.Click -= new System.EventHandler(measureformbtetCalc4PtAngle_Click);
			measureform.btetCalc4PtAngle.Click += new System.EventHandler(measureformbtetCalc4PtAngle_Click);
			measureform.btetCalc4PtAngle.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量02.png");
			measureform.btetCalc4PtAngle.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量04.png");
			measureform.btetCalc4PtAngle.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量03.png");
			measureform.btetCalc4PtAngle.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "四点角测量01.png");
			#endregion
			#region 41	显微测量-椭圆测量

			measureform.btetCalcEllipse.Text = Docmeasure.Bt12.Text;
			measureform.btetCalcEllipse.Click -= new System.EventHandler(measureformbtetCalcEllipse_Click);
			measureform.btetCalcEllipse.Click += new System.EventHandler(measureformbtetCalcEllipse_Click);
			measureform.btetCalcEllipse.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "圆心半径测量02.png");
			measureform.btetCalcEllipse.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "圆心半径测量04.png");
			measureform.btetCalcEllipse.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "圆心半径测量03.png");
			measureform.btetCalcEllipse.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "圆心半径测量01.png");
			#endregion

			#region	42	显微测量-圆形测量

			measureform.btetCalcRound.Text = Docmeasure.Bt13.Text;
			measureform.btetCalcRound.Click -= new System.EventHandler(measureformbtetCalcRound_Click);
			measureform.btetCalcRound.Click += new System.EventHandler(measureformbtetCalcRound_Click);
			measureform.btetCalcRound.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "圆形测量02.png");
			measureform.btetCalcRound.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "圆形测量04.png");
			measureform.btetCalcRound.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "圆形测量03.png");
			measureform.btetCalcRound.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "圆形测量01.png");
			#endregion

			#region	43	显微测量-三点圆测量

			measureform.btetCalc3PtRound.Text = Docmeasure.Bt14.Text;
			measureform.btetCalc3PtRound.Click -= new System.EventHandler(measureformbtetCalc3PtRound_Click);
			measureform.btetCalc3PtRound.Click += new System.EventHandler(measureformbtetCalc3PtRound_Click);
			measureform.btetCalc3PtRound.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath + "圆环测量02.png");
			measureform.btetCalc3PtRound.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath + "圆环测量04.png");
			measureform.btetCalc3PtRound.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath + "圆环测量03.png");
			measureform.btetCalc3PtRound.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath + "圆环测量01.png");
			#endregion

			#region 48 显示值
			// This is the one caption that does not come from Docmeasure; it is read from the
			// language ini file, section ExportText, key text3.
			measureform.btDisplayresul.Text=oLang.oReadLangFromIni("ExportText","text3");
			measureform.btDisplayresul.Click-=new   System.EventHandler(measureformbtDisplayresul_Click);
			measureform.btDisplayresul.Click+=new   System.EventHandler(measureformbtDisplayresul_Click);
			measureform.btDisplayresul.ImageDefault = Rs.GetEmbeddedResourceImage(ResourcePath+"显示测量值02.png");
			measureform.btDisplayresul.ImageOver = Rs.GetEmbeddedResourceImage(ResourcePath+"显示测量值04.png");
			measureform.btDisplayresul.ImageSelect = Rs.GetEmbeddedResourceImage(ResourcePath+"显示测量值03.png");
			measureform.btDisplayresul.ImageDisable = Rs.GetEmbeddedResourceImage(ResourcePath+"显示测量值01.png");
			#endregion
			if(frame.StartMode==StartMode.Desktop){
			}else{
				// In a non-desktop start mode with AppMode.Preview the method returns here; the
				// return is the method's last step, so every button above is already set up on
				// either path.
				if(frame.AppMode==AppMode.Preview){
					return;
				}
				if(frame.AppMode==AppMode.Doc){
				}
			}
		}
		
		/// <summary>
		/// 显示floatResultForm窗口——测量值
		/// </summary>
		private void measureformbtDisplayresul_Click(object sender, System.EventArgs e)
		{
			//悬浮框显示检索值托盘
			if (floatResultForm == null || floatResultForm.IsDisposed) {
				// A new result form is built only when none exists or the earlier one has been
				// disposed; while one is open, another click does nothing, and FloatResultFormInit
				// runs before Show so the form is set up before it appears.
				floatResultForm=new FloatResultForm();
				FloatResultFormInit();
				//显示检索值托盘
				floatResultForm.Show();
			}
		}
		
		/// <summary>
		/// 显示cf窗口——标定
		/// </summary>
		private void measureformbtCalibration_Click(object sender, System.EventArgs e)
		{		
			//静态菜单调用的CalibrationForm 显示出来

			if(cf==null ||cf.IsDisposed){
				//创建cf对象
				cf=new CalibrationForm();
				//标定窗体初始化
				CalibrationSetting();
				//cf 窗体显示在哪里
				cf.Show(this);
				//如果静态菜单存在，cf的Location在这个位置
				if(FormMenu!=null)
					if(!FormMenu.IsDisposed)
						cf.Location = new System.Drawing.Point(
							this.Width - (372 *2)  - FormMenu.Width - VERTRES ,
							this.Height - 347);
			}
			
			//如果最前端窗口可见或者不止一个窗口
			if(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible==true || wnds.ScreenNumber!=1){
				//如果画图水印工作模式不为4时
				if(4!=MultipleScreen.KoGetWorkingMode())	MultipleScreen.KoSetWorkingMode(4);
				//如果是文档面板加载成功
				if(frame.AppMode==AppMode.Doc && this.Visible==true){
					// MainForm_Activated runs only in Doc mode while the main form is visible. Its
					// position in the sequence is fixed: after working mode 4 is set, and before
					// the mouse state, function mode and entity type are sent.
					this.MainForm_Activated();
				}
				// When cf is created above, it is moved after Show to x = Width - 744 -
				// FormMenu.Width - VERTRES, y = Height - 347. For example, Width 1920,
				// FormMenu.Width 100 and VERTRES 10 give x = 1066. If FormMenu is null or
				// disposed, the new form keeps the position Show gave it.
				MultipleScreen.KoSetMouseState(0);
				MultipleScreen.KoSetFunctionMode(0);
				// Calibration always sends entity type 55 and changes no ss flag, so a second
				// click does not switch it off; it reapplies these settings on every click, even
				// when cf is already open, and then closes measureform.
				MultipleScreen.KoSetEntityType(55);		
			}else{
				// This path runs when the selected video player is hidden and ScreenNumber is 1;
				// each AxKoDraw in wnds.KoWindows is set directly, and the working-mode check,
				// MainForm_Activated and the mouse-state call are all skipped.
				foreach(AxKoDrawLib.AxKoDraw  k1 in wnds.KoWindows){
					k1.KoSetFunctionMode(0);
					k1.KoSetEntityType(55);
				}
			}

	
			//隐藏显微测量窗口
			if(measureform!=null)if(!measureform.IsDisposed)measureform.Close();
		}
		/// <summary>
		/// 重置显微测量面板中的所有标识状态
		/// </summary>
		private void ssIsSetingInit() {
			//将显微测量面板中的所有布尔状态值设为false
			ssIsBteraser = false;
			// Every flag in this list is cleared, including ssIsBteraser, ssIsBtPencil and
			// ssIsbtinsterFont, so switching on a measurement tool also deselects those; a new
			// flag for this group must be added here or it would stay set next to another tool's
			// flag.
			ssIsBtYingYuangbi = false;
			ssIsBtTRetLine = false;
			ssIsBtefModifyReSize = false;
			ssIsBtPencil = false;
			ssIsBtzhixian = false;
			ssIsbtetCalc3PtRound = false;
			ssIsbtetCalcRound = false;
			ssIsbtetCalcEllipse = false;
			ssIsbtetCalc4PtAngle = false;
			ssIsbtetCalcAngle = false;
			// ssIsbtetCalc4PtAngle and ssIsbtetCalc4PtAngle2 are separate flags, so the two
			// four-point buttons toggle on their own and each clears the other through this reset.
			ssIsbtetCalc4PtAngle2 = false;
			ssIsbtetCalc3PtVertical = false;
			ssIsbtetCalcPie = false;
			ssIsbtetCalcPolygon = false;
			ssIsbtetCalcRectangle = false;
			ssIsbtetCalcFold = false;
			ssIsbtetCalcParallelDist2 = false;
			ssIsbtetCalcParallelDist = false;
			ssIsbtetCalcLine = false;
			ssIsbtinsterFont = false;
			ssIsbtetIsosceles = false;
			ssIsbtetEllipse = false;
			ssIsbtetRectangle = false;
			ssIsbtetConcentriCircles = false;
			ssIsbtDelobj = false;
		}
		//设置显微测量中的三点圆测量的布尔状态，开启相应的工具
		private void measureformbtetCalc3PtRound_Click(object sender, System.EventArgs e)
		{
			//先保存三点圆测量的布尔值
			bool ssIsMeasurebtetCalc3PtRound = this.ssIsbtetCalc3PtRound;

			//统一将所有按钮设置为不选中的状态
			ssIsSetingInit();

			//恢复三点圆测量的标识值
			this.ssIsbtetCalc3PtRound = ssIsMeasurebtetCalc3PtRound;

			//三点圆测量的标识值取非
			ssIsbtetCalc3PtRound = !ssIsbtetCalc3PtRound;
		
		
			//当工具状态为fasle时，关闭所有标注线&&显微测量工具关闭
			if (this.ssIsbtetCalc3PtRound == false) {
				//点击排除光标状态
				this.DocfulldrawTool2BtDrag_Click(this.btDrag.Handle,null);
				//重置所有图标布尔状态值
				ssIsSetingInit();
			}
			//当工具状态为true时，开启所有标注线&&显微测量工具开启
			else {
			//如果最前端窗口可见或者不止一个窗口
			if(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible==true || wnds.ScreenNumber!=1){
				//如果画图水印工作模式不为4时
				if(4!=MultipleScreen.KoGetWorkingMode())	MultipleScreen.KoSetWorkingMode(4);
				//如果是文档面板加载成功
				if(frame.AppMode==AppMode.Doc && this.Visible==true){
					// The flag was saved before the reset and restored after it, so the reset
					// clears every other tool while this tool keeps its earlier state; the
					// negation then flips only this tool, and a flip to false takes the
					// drag-handler path and clears every flag.
					this.MainForm_Activated();
				}
				// This point is reached only when the click turned ssIsbtetCalc3PtRound from false
				// to true. For example, if ssIsbtetCalcRound was true before the click, the reset
				// cleared it, so only the three-point round flag remains set. The
				// VideoSourPlayerlist lookup above needs SelectedWindowIndex in range, or it
				// throws.
				MultipleScreen.KoSetMouseState(0);
				// Both branches send the same entity type value, 85; this value is what sets this
				// handler apart from the other measurement handlers, whose steps are otherwise the
				// same.
				MultipleScreen.KoSetFunctionMode(0);
				//设置三点圆测量工具的类型代码
				MultipleScreen.KoSetEntityType(85);		
			}else{
				// On the single-window path each KoWindow gets the same function mode and entity
				// type that MultipleScreen gets on the other path; measureform is closed only on
				// this enabling branch, so a click that switches the tool off leaves the panel
				// open.
				foreach(AxKoDrawLib.AxKoDraw  k1 in wnds.KoWindows){
					k1.KoSetFunctionMode(0);
					k1.KoSetEntityType(85);
				}
			}
			//隐藏显微测量窗口
			if(measureform!=null)if(!measureform.IsDisposed)measureform.Close();
			}
	}

		//设置显微测量中的圆形测量的布尔状态，开启相应的工具
		private void measureformbtetCalcRound_Click(object sender, System.EventArgs e)
		{
			//先保存圆形测量的布尔值
			bool ssIsMeasurebtetCalcRound = this.ssIsbtetCalcRound;

			//统一将所有按钮设置为不选中的状态
			ssIsSetingInit();

			//恢复圆形测量的标识值
			this.ssIsbtetCalcRound = ssIsMeasurebtetCalcRound;

			//圆形测量的标识值取非
			ssIsbtetCalcRound = !ssIsbtetCalcRound;
		
		
			//当工具状态为fasle时，关闭所有标注线&&显微测量工具关闭
			if (this.ssIsbtetCalcRound == false) {
				//点击排除光标状态
				this.DocfulldrawTool2BtDrag_Click(this.btDrag.Handle,null);
				//重置所有图标布尔状态值
				ssIsSetingInit();
			}
			//当工具状态为true时，开启所有标注线&&显微测量工具开启
			else {
			//如果最前端窗口可见或者不止一个窗口
			if(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible==true || wnds.ScreenNumber!=1){
				//如果画图水印工作模式不为4时
				if(4!=MultipleScreen.KoGetWorkingMode())	MultipleScreen.KoSetWorkingMode(4);
				//如果是文档面板加载成功
				if(frame.AppMode==AppMode.Doc && this.Visible==true){
					// Same toggle flow as the three-point round handler, but with
					// ssIsbtetCalcRound and entity type 51; a change to the shared steps has to be
					// repeated in each handler of this group to keep them behaving alike.
					this.MainForm_Activated();
				}
				MultipleScreen.KoSetMouseState(0);
				MultipleScreen.KoSetFunctionMode(0);
				//设置圆形测量工具的类型代码
				MultipleScreen.KoSetEntityType(51);		
			}else{
				// Each window in wnds.KoWindows receives mode 0 and type 51, matching what
				// MultipleScreen receives on the visible-player or multi-screen path.
				foreach(AxKoDrawLib.AxKoDraw  k1 in wnds.KoWindows){
					k1.KoSetFunctionMode(0);
					k1.KoSetEntityType(51);
				}
			}
			//隐藏显微测量窗口
			if(measureform!=null)if(!measureform.IsDisposed)measureform.Close();
			}
	}

		//设置显微测量中的椭圆测量的布尔状态，开启相应的工具
		private void measureformbtetCalcEllipse_Click(object sender, System.EventArgs e)
		{
			//先保存椭圆测量的布尔值
			bool ssIsMeasurebtetCalcEllipse = this.ssIsbtetCalcEllipse;

			//统一将所有按钮设置为不选中的状态
			ssIsSetingInit();

			//恢复椭圆测量的标识值
			this.ssIsbtetCalcEllipse = ssIsMeasurebtetCalcEllipse;

			//椭圆测量的标识值取非
			ssIsbtetCalcEllipse = !ssIsbtetCalcEllipse;
		
		
			//当工具状态为fasle时，关闭所有标注线&&显微测量工具关闭
			if (this.ssIsbtetCalcEllipse == false) {
				//点击排除光标状态
				this.DocfulldrawTool2BtDrag_Click(this.btDrag.Handle,null);
				//重置所有图标布尔状态值
				ssIsSetingInit();
			}
			//当工具状态为true时，开启所有标注线&&显微测量工具开启
			else {
			//如果最前端窗口可见或者不止一个窗口
			if(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible==true || wnds.ScreenNumber!=1){
				//如果画图水印工作模式不为4时
				if(4!=MultipleScreen.KoGetWorkingMode())	MultipleScreen.KoSetWorkingMode(4);
				//如果是文档面板加载成功
				if(frame.AppMode==AppMode.Doc && this.Visible==true){
					// This handler uses ssIsbtetCalcEllipse and entity type 50. For example,
					// clicking it while the round tool is on clears ssIsbtetCalcRound in the
					// reset, sets ssIsbtetCalcEllipse to true and sends type 50.
					this.MainForm_Activated();
				}
				MultipleScreen.KoSetMouseState(0);
				MultipleScreen.KoSetFunctionMode(0);
				//设置椭圆测量工具的类型代码
				MultipleScreen.KoSetEntityType(50);		
			}else{
				// On the single-window path every KoWindow is switched to type 50 directly, with
				// no working-mode check and no MainForm_Activated call.
				foreach(AxKoDrawLib.AxKoDraw  k1 in wnds.KoWindows){
					k1.KoSetFunctionMode(0);
					k1.KoSetEntityType(50);
				}
			}
			//隐藏显微测量窗口
			if(measureform!=null)if(!measureform.IsDisposed)measureform.Close();
			}
	}
		//设置显微测量中的四点角测量的布尔状态，开启相应的工具
		private void measureformbtetCalc4PtAngle_Click(object sender, System.EventArgs e)
		{
			//先保存四点角测量的布尔值
			bool ssIsMeasurebtetCalc4PtAngle = this.ssIsbtetCalc4PtAngle;

			//统一将所有按钮设置为不选中的状态
			ssIsSetingInit();

			//恢复四点角测量的标识值
			this.ssIsbtetCalc4PtAngle = ssIsMeasurebtetCalc4PtAngle;

			//四点角测量的标识值取非
			ssIsbtetCalc4PtAngle = !ssIsbtetCalc4PtAngle;
		
		
			//当工具状态为fasle时，关闭所有标注线&&显微测量工具关闭
			if (this.ssIsbtetCalc4PtAngle == false) {
				//点击排除光标状态
				this.DocfulldrawTool2BtDrag_Click(this.btDrag.Handle,null);
				//重置所有图标布尔状态值
				ssIsSetingInit();
			}
			//当工具状态为true时，开启所有标注线&&显微测量工具开启
			else {
			//如果最前端窗口可见或者不止一个窗口
			if(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible==true || wnds.ScreenNumber!=1){
				//如果画图水印工作模式不为4时
				if(4!=MultipleScreen.KoGetWorkingMode())	MultipleScreen.KoSetWorkingMode(4);
				//如果是文档面板加载成功
				if(frame.AppMode==AppMode.Doc && this.Visible==true){
					// This handler toggles only ssIsbtetCalc4PtAngle and sends entity type 57;
					// ssIsbtetCalc4PtAngle2, which belongs to the other four-point button, is
					// cleared by the reset rather than kept.
					this.MainForm_Activated();
				}
				MultipleScreen.KoSetMouseState(0);
				MultipleScreen.KoSetFunctionMode(0);
				//设置四点角测量工具的类型代码
				MultipleScreen.KoSetEntityType(57);		
			}else{
				// On the single-window path each window is given type 57 directly, the same value
				// that MultipleScreen receives on the other path.
				foreach(AxKoDrawLib.AxKoDraw  k1 in wnds.KoWindows){
					k1.KoSetFunctionMode(0);
					k1.KoSetEntityType(57);
				}
			}
			//隐藏显微测量窗口
			if(measureform!=null)if(!measureform.IsDisposed)measureform.Close();
			}
		}
		//设置显微测量中的三点角测量的布尔状态，开启相应的工具
		private void measureformbtetCalcAngle_Click(object sender, System.EventArgs e)
		{
			//先保存三点角测量的布尔值
			bool ssIsMeasurebtetCalcAngle = this.ssIsbtetCalcAngle;

			//统一将所有按钮设置为不选中的状态
			ssIsSetingInit();

			//恢复三点角测量的标识值
			this.ssIsbtetCalcAngle = ssIsMeasurebtetCalcAngle;

			//三点角测量的标识值取非
			ssIsbtetCalcAngle = !ssIsbtetCalcAngle;
		
		
			//当工具状态为fasle时，关闭所有标注线&&显微测量工具关闭
			if (this.ssIsbtetCalcAngle == false) {
				//点击排除光标状态
				this.DocfulldrawTool2BtDrag_Click(this.btDrag.Handle,null);
				//重置所有图标布尔状态值
				ssIsSetingInit();
			}
			//当工具状态为true时，开启所有标注线&&显微测量工具开启
			else {
			//如果最前端窗口可见或者不止一个窗口
			if(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible==true || wnds.ScreenNumber!=1){
				//如果画图水印工作模式不为4时
				if(4!=MultipleScreen.KoGetWorkingMode())	MultipleScreen.KoSetWorkingMode(4);
				//如果是文档面板加载成功
				if(frame.AppMode==AppMode.Doc && this.Visible==true){
					// The three-point angle handler follows the same flow with ssIsbtetCalcAngle
					// and entity type 56; on a second click the flag flips back to false and the
					// drag handler runs instead of this branch.
					this.MainForm_Activated();
				}
				MultipleScreen.KoSetMouseState(0);
				MultipleScreen.KoSetFunctionMode(0);
				//设置三点角测量工具的类型代码
				MultipleScreen.KoSetEntityType(56);		
			}else{
				// Each KoWindow gets mode 0 and type 56 here; as in every handler of this group,
				// measureform is closed after either branch only when the tool has just been
				// switched on.
				foreach(AxKoDrawLib.AxKoDraw  k1 in wnds.KoWindows){
					k1.KoSetFunctionMode(0);
					k1.KoSetEntityType(56);
				}
			}
			//隐藏显微测量窗口
			if(measureform!=null)if(!measureform.IsDisposed)measureform.Close();
			}
		}
		#endregion
		
	}
}
