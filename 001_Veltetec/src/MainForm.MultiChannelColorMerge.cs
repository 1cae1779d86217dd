/*
 * Lets the user assign image files to rows of a list view, tint grayscale images with a color,
 * toggle which rows are shown, and blend the shown layers into one preview. When a row's combo box
 * drops down, it lists the files in the open folder. Choosing a file loads it into MultiChanneList
 * at the index given by the control's TabIndex, tints it in mode 1, and appends a new row when the
 * last row was used. After its early checks, each file choice, color change or preview toggle
 * rebuilds the layer list from rows that have an image and are flagged for display, adds
 * cbquANList in mode 1, and shows either the single layer or the MultiChannelWorking blend in
 * pBox2. Row 0 also feeds pBox1. The drop-down handler must run before the change handler, because
 * it records the previous choice that the change handler compares against.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;

using System.Net.Http;
using Microsoft.Win32;

using AForge.Video;

using ThoughtWorks.QRCode;
using ThoughtWorks.QRCode.Codec;

using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using NPOI.OpenXmlFormats;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

using OpenCvSharp;
using OpenCvSharp.Extensions;

using System.IO.Compression;
using test;
using static Veltetec.MainForm;
namespace Veltetec
{
          public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
          {
                   /// <summary>
                   /// Sets the display flag and preview-button icon of the currently selected row.
                   /// A row must be selected, since SelectedIndices[0] is read without a count
                   /// check. Row position, control TabIndex and MultiChanneList index are treated
                   /// as the same number throughout this file.
                   /// </summary>
                   private void SetListView1_btDisplay(bool isDisplay)
                   {
                             int SelectedIndices = MultiChannelform.exListView1.SelectedIndices[0];
                             EXListViewItem myItem = MultiChannelform.exListView1.Items[SelectedIndices] as EXListViewItem;
                             EXControlListViewSubItem item1 = myItem.SubItems[1] as EXControlListViewSubItem;
                             EXControlListViewSubItem item2 = myItem.SubItems[2] as EXControlListViewSubItem;
                             ListViewItem.ListViewSubItem item3 = myItem.SubItems[3];
                             ListViewItem.ListViewSubItem item4 = myItem.SubItems[4];
                             ListViewItem.ListViewSubItem item5 = myItem.SubItems[5];
                             ListViewItem.ListViewSubItem item6 = myItem.SubItems[6];

                             // Column 1 hosts the preview toggle button and column 2 the file-name
                             // combo box; both are reached through the EXControlListViewSubItem
                             // wrapper's MyControl.
                             Veltetec.oComponent.TipButton bt = item1.MyControl as Veltetec.oComponent.TipButton;
                             Veltetec.oComponent.ComboBoxEx cb = item2.MyControl as Veltetec.oComponent.ComboBoxEx;



                             // Showing loads the same embedded image into all four button states,
                             // so the icon does not change on hover or press. Hiding clears all
                             // four and leaves the button blank, unlike the click handler, which
                             // swaps in a second icon.
                             if (isDisplay == true)
                             {
                                       // The bounds check guards only the list write; the button
                                       // is restyled even when its TabIndex has no matching list
                                       // entry.
                                       if (bt.TabIndex < MultiChanneList.Count) MultiChanneList[bt.TabIndex].Is_DisplayImage = 1;
                                       string ImageResourcesPath = "oTool.Resources.NewUiNon.有效.";
                                       bt.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                       bt.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                       bt.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                       bt.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                       bt.Refresh();
                             }
                             else
                             {
                                       if (bt.TabIndex < MultiChanneList.Count) MultiChanneList[bt.TabIndex].Is_DisplayImage = 0;
                                       bt.ImageDefault = null;
                                       bt.ImageOver = null;
                                       bt.ImageSelect = null;
                                       bt.ImageDisable = null;
                                       bt.Refresh();
                             }

                             string st0 = MultiChannelform.exListView1.SelectedItems[0].SubItems[3].Text;
                             string st1 = MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text;
                             string st2 = MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text;
                             string st3 = MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text;
                             string st4 = myItem.Text;
                   }
                   /// <summary>
                   /// Copies the selected row's values out through the ref parameters: st0 is the
                   /// row text, st1 the toggle button's Selected state as "True" or "False", st2
                   /// the combo text, st3–st6 the four text columns and st7 the color label's
                   /// background. With no selection, every argument keeps the value the caller
                   /// passed in.
                   /// </summary>
                   private void exListView1_SelectedIndices(ref string st0, ref string st1, ref string st2, ref string st3, ref string st4, ref string st5, ref string st6, ref System.Drawing.Color st7)
                   {
                             if (MultiChannelform.exListView1.SelectedIndices.Count == 0)
                             {
                             }
                             else
                             {

                                       int SelectedIndices = MultiChannelform.exListView1.SelectedIndices[0];
                                       EXListViewItem myItem = MultiChannelform.exListView1.Items[SelectedIndices] as EXListViewItem;
                                       EXControlListViewSubItem item1 = myItem.SubItems[1] as EXControlListViewSubItem;
                                       EXControlListViewSubItem item2 = myItem.SubItems[2] as EXControlListViewSubItem;
                                       ListViewItem.ListViewSubItem item3 = myItem.SubItems[3];
                                       ListViewItem.ListViewSubItem item4 = myItem.SubItems[4];
                                       ListViewItem.ListViewSubItem item5 = myItem.SubItems[5];
                                       ListViewItem.ListViewSubItem item6 = myItem.SubItems[6];
                                       Veltetec.oComponent.TipButton bt = item1.MyControl as Veltetec.oComponent.TipButton;
                                       Veltetec.oComponent.ComboBoxEx cb = item2.MyControl as Veltetec.oComponent.ComboBoxEx;
                                       string st8 = "";
                                       string st9 = "";
                                       string st10 = "";
                                       string st11 = "";
                                       // Red is the fallback color returned whenever the row
                                       // carries no color label, that is in mode 0 or when a mode
                                       // 1 row is too short.
                                       System.Drawing.Color st12 = System.Drawing.Color.Red;
                                       // Column layout depends on the mode. Mode 0 rows keep text
                                       // in columns 3–6, while mode 1 rows insert a color label at
                                       // column 4 and shift the remaining text to columns 5–7, so
                                       // eight sub-items are needed. For any other mode value,
                                       // st3–st6 come back empty and st7 red.
                                       if (MultiChannelMode == 0)
                                       {
                                                 st8 = MultiChannelform.exListView1.SelectedItems[0].SubItems[3].Text;
                                                 st9 = MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text;
                                                 st10 = MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text;
                                                 st11 = MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text;
                                       }
                                       else if (MultiChannelMode == 1)
                                       {
                                                 // A mode 1 row with seven or fewer sub-items is not
                                                 // read, so its text outputs stay empty and the color
                                                 // stays red.
                                                 if (MultiChannelform.exListView1.SelectedItems[0].SubItems.Count > 7)
                                                 {
                                                           st8 = MultiChannelform.exListView1.SelectedItems[0].SubItems[3].Text;
                                                           EXControlListViewSubItem item7 = myItem.SubItems[4] as EXControlListViewSubItem;
                                                           System.Windows.Forms.Label lb = item7.MyControl as System.Windows.Forms.Label;
                                                           st12 = lb.BackColor;
                                                           st9 = MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text;
                                                           st10 = MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text;
                                                           st11 = MultiChannelform.exListView1.SelectedItems[0].SubItems[7].Text;
                                                 }
                                       }

                                       string st = myItem.Text;
                                       st0 = st;
                                       st1 = bt.Selected.ToString();
                                       st2 = cb.Text;
                                       st3 = st8;
                                       st4 = st9;
                                       st5 = st10;
                                       st6 = st11;
                                       st7 = st12;
                             }
                   }



                   /// <summary>
                   /// Performs the same extraction as exListView1_SelectedIndices, but for an
                   /// explicit row index, so it works without a selection. index must be a valid
                   /// item position or the Items indexer throws.
                   /// </summary>
                   private void exListView1_GetItems_index_Value(int index, ref string st0, ref string st1, ref string st2, ref string st3, ref string st4, ref string st5, ref string st6, ref System.Drawing.Color st7)
                   {
                             int SelectedIndices = index;
                             EXListViewItem myItem = MultiChannelform.exListView1.Items[SelectedIndices] as EXListViewItem;
                             EXControlListViewSubItem item1 = myItem.SubItems[1] as EXControlListViewSubItem;
                             EXControlListViewSubItem item2 = myItem.SubItems[2] as EXControlListViewSubItem;
                             ListViewItem.ListViewSubItem item3 = myItem.SubItems[3];
                             ListViewItem.ListViewSubItem item4 = myItem.SubItems[4];
                             ListViewItem.ListViewSubItem item5 = myItem.SubItems[5];
                             ListViewItem.ListViewSubItem item6 = myItem.SubItems[6];

                             Veltetec.oComponent.TipButton bt = item1.MyControl as Veltetec.oComponent.TipButton;
                             Veltetec.oComponent.ComboBoxEx cb = item2.MyControl as Veltetec.oComponent.ComboBoxEx;

                             string st8 = "";
                             string st9 = "";
                             string st10 = "";
                             string st11 = "";
                             System.Drawing.Color st12 = System.Drawing.Color.Red;
                             if (MultiChannelMode == 0)
                             {
                                       st8 = item3.Text;
                                       st9 = item4.Text;
                                       st10 = item5.Text;
                                       st11 = item6.Text;
                             }
                             else if (MultiChannelMode == 1)
                             {
                                       if (myItem.SubItems.Count > 7)
                                       {
                                                 st8 = myItem.SubItems[3].Text;
                                                 EXControlListViewSubItem item7 = myItem.SubItems[4] as EXControlListViewSubItem;
                                                 System.Windows.Forms.Label lb = item7.MyControl as System.Windows.Forms.Label;
                                                 st12 = lb.BackColor;
                                                 st9 = myItem.SubItems[5].Text;
                                                 st10 = myItem.SubItems[6].Text;
                                                 st11 = myItem.SubItems[7].Text;
                                       }
                             }

                             string st = myItem.Text;
                             st0 = st;
                             st1 = bt.Selected.ToString();
                             st2 = cb.Text;
                             st3 = st8;
                             st4 = st9;
                             st5 = st10;
                             st6 = st11;
                             st7 = st12;
                   }



                   /// <summary>
                   /// Owner-draw handler for the column headers: paints a dark gray band and draws
                   /// white text that follows each column's alignment.
                   /// </summary>
                   private void MultiChannelImageList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
                   {
                             e.Graphics.FillRectangle(
                                 new SolidBrush(Color.FromArgb(50, 50, 50)),
                             e.Bounds);

                             // Maps the WinForms HorizontalAlignment to the TextRenderer flag; any
                             // value that is neither Left nor Center falls through to Right.
                             var alignment = e.Header.TextAlign == HorizontalAlignment.Left ? TextFormatFlags.Left
                                         : e.Header.TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter
                                         : TextFormatFlags.Right;
                             alignment |= TextFormatFlags.VerticalCenter;
                             var text = e.Header.Text;
                             // Inflating by minus half a space width trims that many pixels from
                             // both the left and right edges. For example, a 6-pixel space gives a
                             // 3-pixel inset on each side, which keeps the text off the header
                             // borders.
                             var tabSpace = TextRenderer.MeasureText(" ", e.Font).Width;
                             var bounds = Rectangle.Inflate(e.Bounds, -tabSpace / 2, 0);
                             TextRenderer.DrawText(e.Graphics, text, e.Font, bounds, Color.White, alignment);
                   }

                   /// <summary>
                   /// Only headers are custom drawn; rows fall back to the system renderer.
                   /// </summary>
                   private void MultiChannelImageList_DrawItem(object sender, DrawListViewItemEventArgs e)
                   {
                             e.DrawDefault = true;
                   }

                   /// <summary>
                   /// Toggles whether a row's image takes part in the preview, then redraws the
                   /// right-hand preview from all visible layers. The button's TabIndex is used
                   /// directly as both list-view row and MultiChanneList index.
                   /// </summary>
                   private void MultiChannelform_exListView1_bt_MouseClick(object sender, MouseEventArgs e)
                   {
                             Veltetec.oComponent.TipButton bt = sender as Veltetec.oComponent.TipButton;
                             if (bt != null)
                             {
                                       // Rows without a loaded image ignore the click entirely,
                                       // including the row selection below.
                                       if (MultiChanneList[bt.TabIndex].bmp == null) return;
                                       MultiChannelform.exListView1.Items[bt.TabIndex].Selected = true;
                                       MultiChannelform.exListView1.Items[bt.TabIndex].Focused = true;
                                       // Selecting and focusing the row first keeps the list
                                       // highlight in step with the row whose button was clicked.
                                       MultiChannelform.exListView1.Select();

                                       // Only a flag of 0 counts as hidden here; any other value
                                       // takes the else branch and is treated as a request to
                                       // hide.
                                       if (MultiChanneList[bt.TabIndex].Is_DisplayImage == 0)
                                       {
                                                 if (bt.TabIndex < MultiChanneList.Count) MultiChanneList[bt.TabIndex].Is_DisplayImage = 1;
                                                 string ImageResourcesPath = "oTool.Resources.NewUiNon.有效.";
                                                 bt.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                                 bt.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                                 bt.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                                 bt.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览.png");
                                                 bt.Refresh();
                                       }
                                       else
                                       {
                                                 // Counts rows flagged exactly 1, stopping at two.
                                                 // Hiding is refused unless at least two are
                                                 // displayed, so the last visible layer cannot be
                                                 // switched off this way. For example, with rows
                                                 // flagged 1,0,1, x reaches 2 and the click hides the
                                                 // row; with 1,0,0, x is 1 and the method returns
                                                 // without change.
                                                 int x = 0;
                                                 for(int i = 0; i < MultiChanneList.Count; i++)
                                                 {
                                                           if (MultiChanneList[i].Is_DisplayImage == 1) x++;
                                                           if (x >= 2) break;
                                                 }
                                                 if (x < 2) return;
                                       
                                                 if (bt.TabIndex < MultiChanneList.Count) MultiChanneList[bt.TabIndex].Is_DisplayImage = 0;
                                                 string ImageResourcesPath = "oTool.Resources.NewUiNon.有效.";
                                                 // Hidden rows get a second embedded icon rather than
                                                 // a blank button.
                                                 bt.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览1.png");
                                                 bt.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览1.png");
                                                 bt.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览1.png");
                                                 bt.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(ImageResourcesPath + "图片预览1.png");
                                                 bt.Refresh();
                                       }


                                       // Builds the layer list in row order from rows that have a
                                       // bitmap and a nonzero flag. In mode 1, every entry of
                                       // cbquANList is appended after them without a flag check.
                                       List<MultiChanneListView> List1 = new List<MultiChanneListView>();
                                       for (int i = 0; i < MultiChanneList.Count; i++)
                                       {

                                                 if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                                                 List1.Add(MultiChanneList[i]);
                                       }
                                       if (MultiChannelMode == 1 && cbquANList.Count > 0)
                                       {
                                                 for (int i = 0; i < cbquANList.Count; i++)
                                                 {
                                                           List1.Add(cbquANList[i]);
                                                 }
                                       }
                                       // A single layer is shown as it is; two or more go through
                                       // MultiChannelWorking. After the show branch, the clicked
                                       // row has a bitmap and is flagged, so List1 holds at least
                                       // that entry.
                                       if (List1.Count < 2)
                                       {
                                                 ToPic2DispalyImage(List1[0].bmp);
                                       }
                                       else
                                       {
                                                 Mat map = MultiChannelWorking(List1);
                                                 ToPic2DispalyImage(map);
                                       }






                             }
                   }


                   /// <summary>
                   /// Static test routine: builds a square image MAX_PULL_ADDR_NUM pixels per side
                   /// and fills every pixel with Scalar(0,0,255). It prints each pixel's three
                   /// channel bytes to the console, then shows the image in an OpenCV window until
                   /// a key is pressed. OpenCV orders channels blue, green, red, so the fill is
                   /// pure red and each printed line reads "0 0 255".
                   /// </summary>
                   public static void F1()
                   {
                             Scalar m = new Scalar(0, 0, 255);
                             Mat img = new Mat(MAX_PULL_ADDR_NUM, MAX_PULL_ADDR_NUM, MatType.CV_8UC3, m);

                             for (int i = 0; i < img.Height; i++)
                             {
                                       for (int j = 0; j < img.Width; j++)
                                       {
                                                 Vec3b color = img.Get<Vec3b>(i, j);
                                                 Console.Write(color.Item0 + " " + color.Item1 + " " + color.Item2);
                                                 Console.WriteLine(" ");
                                       }
                             }
                             // Disposing the Window at the end of the using block closes it once
                             // WaitKey(0) returns, and WaitKey(0) blocks until any key is pressed.
                             using (new Window("M", img, WindowFlags.AutoSize))
                             {
                                       Cv2.WaitKey(0);
                             }
                   }
                   /// <summary>
                   /// Returns the larger of two ints; on a tie it returns y, which holds the same
                   /// value.
                   /// </summary>
                   int get_max(int x, int y)
                   {
                             return x > y ? x : y;
                   }

                   /// <summary>
                   /// Turns a grayscale file into a 3-channel BGR image tinted by color_, where
                   /// each output channel is the gray value scaled by that channel's share of 255.
                   /// For gray 200 and a color with R=255, G=128, B=0, the pixel becomes B=0,
                   /// G=round(200*128/255)=100, R=200. Black therefore stays black, and white
                   /// becomes the chosen color.
                   /// </summary>
                   private Mat OpenCVGayToColor(string s_path, Color color_)
                   {
                             Mat src = Cv2.ImRead(s_path, ImreadModes.Grayscale);

                             Mat dstImage = new Mat();
                             // An rtype of -1 keeps the source's 8-bit depth, so ConvertTo rounds
                             // and saturates the scaled values into 0–255.
                             src.ConvertTo(dstImage, -1, (float)(color_.B / 255.0), 0);

                             Mat dstImage1 = new Mat();
                             src.ConvertTo(dstImage1, -1, (float)(color_.G / 255.0), 0);

                             Mat dstImage2 = new Mat();
                             src.ConvertTo(dstImage2, -1, (float)(color_.R / 255.0), 0);

                             // Merge order is blue, green, red to match OpenCV's channel layout;
                             // swapping the first and last array entries would swap the tint's red
                             // and blue.
                             Mat[] array = new Mat[3] { dstImage, dstImage1, dstImage2 };
                             Mat mapResult = new Mat();
                             Cv2.Merge(array, mapResult);
                             array = null;
                             return mapResult;
                   }

                   /// <summary>
                   /// Applies the same tint pixel by pixel through System.Drawing GetPixel and
                   /// SetPixel. Scaled values are truncated rather than rounded, so
                   /// 200*128/255=100.39 gives 100. Any exception, such as an unreadable file, is
                   /// caught and null is returned.
                   /// </summary>
                   private Mat ImageToColor(string s_path, Color color_)
                   {
                             try
                             {
                                       Mat mat = Cv2.ImRead(s_path, ImreadModes.Grayscale);
                                       Bitmap bitmap = MatToBitmap(mat);
                                       // Cloning to Format24bppRgb gives a three-channel bitmap
                                       // whose pixels can be written with SetPixel and then
                                       // converted back to a Mat.
                                       Bitmap bitmap1 = bitmap.Clone(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                                       for (int i = 0; i < bitmap1.Width; i++)
                                       {
                                                 for (int j = 0; j < bitmap1.Height; j++)
                                                 {
                                                           Color color1 = bitmap1.GetPixel(i, j);
                                                           int r = (int)(color1.R * (color_.R / 255f));
                                                           int g = (int)(color1.G * (color_.G / 255f));
                                                           int b = (int)(color1.B * (color_.B / 255f));
                                                           Color color = Color.FromArgb(r, g, b);
                                                           bitmap1.SetPixel(i, j, color);
                                                 }
                                       }
                                       mat = null;
                                       return BitmapToMat(bitmap1);
                             }
                             catch
                             {
                                       return null;
                             }
                   }


                   /// <summary>
                   /// Handles a click on a row's color label: asks for a new color, re-tints that
                   /// row's image from disk with it and redraws the preview. The label's TabIndex
                   /// doubles as row and MultiChanneList index.
                   /// </summary>
                   private void MultiChannelform_exListView1_btColor1_MouseClick(object sender, MouseEventArgs e)
                   {
                             System.Windows.Forms.Label bt = sender as System.Windows.Forms.Label;
                             if (bt != null)
                             {
                                       int index = bt.TabIndex;
                                       MultiChannelform.exListView1.Items[index].Selected = true;
                                       MultiChannelform.exListView1.Items[index].Focused = true;
                                       MultiChannelform.exListView1.Select();

                                       // Rows with no chosen file stop here, after the row has
                                       // been selected but before any dialog opens.
                                       if (MultiChanneList[index].ImageName == null || MultiChanneList[index].ImageName == "") return;
                                       System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
                                       // The dialog opens on the label's current color; Cancel
                                       // leaves the label, list entry and image unchanged.
                                       colorDialog.Color = bt.BackColor;
                                       if (colorDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                                       // The image is re-read from the open folder each time, so
                                       // re-tinting starts from the untinted grayscale file
                                       // instead of compounding earlier tints. If the file is no
                                       // longer there, nothing is changed, not even the label.
                                       string imagePath = OpenMultiChanneImagePath + @"\" + MultiChanneList[index].ImageName;
                                       if (File.Exists(imagePath) == false) return;


                                       bt.BackColor = colorDialog.Color;
                                       MultiChanneList[index].color = colorDialog.Color;
                                       bt.Refresh();


                                       // bmp and ScrColorImage are set to the same tinted Mat, so
                                       // both the blend and the single-layer view pick up the new
                                       // color.
                                       MultiChanneList[index].bmp = MultiChanneList[index].ScrColorImage = OpenCVGayToColor(imagePath, MultiChanneList[index].color);



                                       // The layer list is rebuilt the same way as in the toggle
                                       // handler. With no layers nothing is redrawn; with one
                                       // layer, the mode decides whether ScrColorImage or bmp is
                                       // shown.
                                       List<MultiChanneListView> List1 = new List<MultiChanneListView>();
                                       for (int i = 0; i < MultiChanneList.Count; i++)
                                       {
                                                 if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                                                 List1.Add(MultiChanneList[i]);

                                       }
                                       if(MultiChannelMode == 1 && cbquANList.Count > 0)
                                       {
                                                 for(int i = 0; i< cbquANList.Count; i++)
                                                 {
                                                           List1.Add(cbquANList[i]);
                                                 }
                                       }
                                       if (List1.Count == 0) return;
                                       if (List1.Count < 2)
                                       {
                                                 if (MultiChannelMode == 1)
                                                 {
                                                           ToPic2DispalyImage(List1[0].ScrColorImage);
                                                 }
                                                 else if (MultiChannelMode == 0)
                                                 {
                                                           ToPic2DispalyImage(List1[0].bmp);
                                                 }
                                       }
                                       else
                                       {
                                                 Mat map = MultiChannelWorking(List1);
                                                 ToPic2DispalyImage(map);
                                       }

                             }
                   }

                   /// <summary>
                   /// Shows a Mat in the left picture box. On the first call only, it records the
                   /// inner picture box's location and size in the IsFirstLoadImagPic1 fields and
                   /// fits the image with MultiChanneWindowMode; later calls replace the image
                   /// without refitting.
                   /// </summary>
                   private void ToPic1DispalyImage(Mat map)
                   {
                             MultiChannelform.pBox1.Image = MatToBitmap(map);
                             if (IsFirstLoadImagPic1)
                             {
                                       IsFirstLoadImagPic1_Location = MultiChannelform.pBox1.pictureBox1.Location;
                                       IsFirstLoadImagPic1_Size = MultiChannelform.pBox1.pictureBox1.Size;
                                       IsFirstLoadImagPic1 = false;

                                       // Location1 and Size1 only fill the ref parameters;
                                       // whatever MultiChanneWindowMode writes into them is not
                                       // used here.
                                       System.Drawing.Point Location1 = new System.Drawing.Point(0, 0);
                                       System.Drawing.Size Size1 = new System.Drawing.Size(0, 0);

                                       MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox1.image.Width, MultiChannelform.pBox1.image.Height, MultiChannelform.pBox1, ref Location1, ref Size1);
                             }
                   }

                   /// <summary>
                   /// Works like ToPic1DispalyImage but targets the right-hand picture box, which
                   /// holds the blended or single-layer preview. It has its own first-load flag and
                   /// saved geometry.
                   /// </summary>
                   private void ToPic2DispalyImage(Mat map)
                   {
                             MultiChannelform.pBox2.Image = MatToBitmap(map);
                             if (IsFirstLoadImagPic2)
                             {
                                       IsFirstLoadImagPic2_Location = MultiChannelform.pBox2.pictureBox1.Location;
                                       IsFirstLoadImagPic2_Size = MultiChannelform.pBox2.pictureBox1.Size;
                                       IsFirstLoadImagPic2 = false;

                                       System.Drawing.Point Location1 = new System.Drawing.Point(0, 0);
                                       System.Drawing.Size Size1 = new System.Drawing.Size(0, 0);

                                       MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox2.image.Width, MultiChannelform.pBox2.image.Height, MultiChannelform.pBox2, ref Location1, ref Size1);
                             }
                   }

                   /// <summary>
                   /// Refills a row's combo box with the open folder's file names each time it
                   /// drops down. The change handler is detached while the items are cleared and
                   /// re-added, so rebuilding the list is not treated as a user choice.
                   /// </summary>
                   private void MultiChannelform_exListView1_cb1_DropDown(object sender, EventArgs e)
                   {

                             Veltetec.oComponent.ComboBoxEx cb = sender as Veltetec.oComponent.ComboBoxEx;
                             if (cb != null)
                             {
                                       MultiChannelform.exListView1.Refresh();

                                       cb.SelectedIndexChanged -= new EventHandler(MultiChannelform_exListView1_cb1_SelectedIndexChanged);
                                       // Records the current choice and row as text;
                                       // SelectedIndexChanged compares against these to ignore
                                       // picking the same file again on the same row.
                                       if (cb.SelectedItem != null)
                                       {
                                                 old_SelectedItem = cb.SelectedItem.ToString();
                                                 old_TabIndex = cb.TabIndex.ToString();
                                       }

                                       cb.Items.Clear();
                                       // Rows after the first get no entries while the row above
                                       // has no image, which makes files get chosen top to bottom.
                                       // The first row, and any row whose TabIndex is not below
                                       // MultiChanneList.Count, is always filled.
                                       if (cb.TabIndex > 0 && cb.TabIndex < MultiChanneList.Count)
                                       {
                                                 if (MultiChanneList[cb.TabIndex - 1].bmp == null)
                                                 {
                                                           return;
                                                 }
                                       }


                                       for (int i = 0; i < OpenMultiChanneImageList.Count; i++)
                                       {
                                                 cb.Items.Add(OpenMultiChanneImageList[i]);
                                       }
                                       // Restores the previous choice after refilling. This runs
                                       // while the handler is detached, so it does not reload the
                                       // image.
                                       if (old_SelectedItem != "") cb.SelectedItem = old_SelectedItem;
                                       cb.SelectedIndexChanged += new EventHandler(MultiChannelform_exListView1_cb1_SelectedIndexChanged);
                             }
                   }

                   /// <summary>
                   /// Loads the file chosen in a row's combo box into MultiChanneList, applies a
                   /// default tint in mode 1, appends a fresh row when the last row was used, and
                   /// redraws the previews. The combo's TabIndex is the row and list index.
                   /// </summary>
                   private void MultiChannelform_exListView1_cb1_SelectedIndexChanged(object sender, EventArgs e)
                   {
                             Veltetec.oComponent.ComboBoxEx cb = sender as Veltetec.oComponent.ComboBoxEx;
                             if (cb.SelectedIndex < 0)
                             {
                                       return;
                             }


                             // Picking the same file on the same row as recorded at drop-down time
                             // changes nothing.
                             if (old_SelectedItem == cb.SelectedItem.ToString() && old_TabIndex == cb.TabIndex.ToString())
                             {
                                       return;
                             }

                             if (cb != null)
                             {
                                       // Selecting the row here matters because
                                       // SetListView1_btDisplay below acts on the selected row.
                                       MultiChannelform.exListView1.Items[cb.TabIndex].Selected = true;
                                       MultiChannelform.exListView1.Items[cb.TabIndex].Focused = true;
                                       MultiChannelform.exListView1.Select();
                             }



                             if (MultiChanneList.Count >= cb.TabIndex)
                             {
                                       MultiChanneList[cb.TabIndex].ImageName = cb.SelectedItem.ToString();
                                       MultiChanneList[cb.TabIndex].Is_DisplayImage = 1;
                                       // The image is loaded in color only when the file exists;
                                       // otherwise bmp keeps its previous value. Offsets are reset
                                       // to 0 and Brightness to 50 for each newly chosen file.
                                       if(File.Exists(OpenMultiChanneImagePath + @"\" + MultiChanneList[cb.TabIndex].ImageName)) MultiChanneList[cb.TabIndex].bmp = new Mat(OpenMultiChanneImagePath + @"\" + MultiChanneList[cb.TabIndex].ImageName, ImreadModes.Color);
                                       MultiChanneList[cb.TabIndex].y_offset = MultiChanneList[cb.TabIndex].x_offset = 0;
                                       MultiChanneList[cb.TabIndex].Brightness = 50;
                                       SetListView1_btDisplay(true);

                                       if(MultiChannelMode == 1)
                                       {
                                                 // Default colors are handed out in turn and wrap
                                                 // around: with three colors, index 3 is reset to 0,
                                                 // so the fourth file chosen gets the first color
                                                 // again. The index advances on every mode 1 choice,
                                                 // not once per row.
                                                 if (DefColor_index > DefColor.Count - 1) DefColor_index = 0;
                                                 EXListViewItem myItem = MultiChannelform.exListView1.Items[cb.TabIndex] as EXListViewItem;
                                                 EXControlListViewSubItem item2 = myItem.SubItems[4] as EXControlListViewSubItem;
                                                 System.Windows.Forms.Label lb = item2.MyControl as System.Windows.Forms.Label;

                                                 lb.BackColor= DefColor[DefColor_index];


                                                 // In mode 1, the color image loaded above is
                                                 // replaced by a tinted rendering of the grayscale
                                                 // file, and bmp and ScrColorImage share that Mat.
                                                 MultiChanneList[cb.TabIndex].bmp = MultiChanneList[cb.TabIndex].ScrColorImage = OpenCVGayToColor(OpenMultiChanneImagePath + @"\" + MultiChanneList[cb.TabIndex].ImageName, DefColor[DefColor_index]);
                                                 DefColor_index++;
                                       }

                                       // The first row also feeds the left picture box: mode 0
                                       // shows the loaded color image, and mode 1 shows the
                                       // untinted grayscale file.
                                       if (cb.TabIndex == 0)
                                       {
                                                 if(MultiChannelMode == 0)
                                                 {
                                                           ToPic1DispalyImage(MultiChanneList[cb.TabIndex].bmp);
                                                 }
                                                 else if (MultiChannelMode == 1)
                                                 {
                                                           Mat src = Cv2.ImRead(OpenMultiChanneImagePath + @"\" + MultiChanneList[cb.TabIndex].ImageName, ImreadModes.Grayscale);
                                                           ToPic1DispalyImage(src);
                                                           src = null;
                                                 }
                                       }

                             }


                             // Choosing a file in the last row appends a new row, so an empty row
                             // stays available for the next file.
                             if (MultiChannelform.exListView1.Items.Count - 1 == cb.TabIndex)
                             {
                                       MultiChannelform_exListView1_addItem(true);

                             }

                             // Collects layers the same way as the click handlers. With fewer than
                             // two layers, the chosen row's own image is shown, using
                             // ScrColorImage in mode 1 and bmp in mode 0.
                             List<MultiChanneListView> List1 = new List<MultiChanneListView>();
                            
                             for (int i = 0; i < MultiChanneList.Count; i++)
                             {
                                       
                                       if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                                       List1.Add(MultiChanneList[i]);

                             }
                             if (MultiChannelMode == 1 && cbquANList.Count > 0)
                             {
                                       for (int i = 0; i < cbquANList.Count; i++)
                                       {
                                                 List1.Add(cbquANList[i]);
                                       }
                             }
                             if (List1.Count >= 2)
                             {
                                       Mat map = MultiChannelWorking(List1);
                                       ToPic2DispalyImage(map);
                             }
                             else
                             {
                                       if (MultiChannelMode == 1)
                                       {
                                                 ToPic2DispalyImage(MultiChanneList[cb.TabIndex].ScrColorImage);
                                       }
                                       else if (MultiChannelMode == 0)
                                       {
                                                 ToPic2DispalyImage(MultiChanneList[cb.TabIndex].bmp);
                                       }

                             }

                             List1 = null;
                   }


                   /// <summary>
                   /// Folds the layers into one image in list order, using the blend chosen by
                   /// YongHe_mode: 1 keeps the brighter pixel, 2 the darker one, and 3 the absolute
                   /// difference. For the first pair, any other value averages the two. For pixel
                   /// values 100 and 200, these give 200, 100, 100 and 150. Layers must share size
                   /// and type for these OpenCV calls.
                   /// </summary>
                   private Mat MultiChannelWorking(List<MainForm.MultiChanneListView> Temp_MultiChanneList)
                   {

                             Mat mat = new Mat();
                             for (int i = 0; i < Temp_MultiChanneList.Count; i++)
                             {
                                       // The first layer contributes nothing on its own; work
                                       // starts when the second layer is paired with it, so a
                                       // one-layer list returns an empty Mat.
                                       if (i == 0)
                                       {


                                       }
                                       else if (i == 1)
                                       {
                                                 if (YongHe_mode == 1)
                                                 {
                                                           Cv2.Max(Temp_MultiChanneList[0].bmp, Temp_MultiChanneList[1].bmp, mat);
                                                 }
                                                 else if (YongHe_mode == 2)
                                                 {
                                                           Cv2.Min(Temp_MultiChanneList[0].bmp, Temp_MultiChanneList[1].bmp, mat);
                                                 }
                                                 else if (YongHe_mode == 3)
                                                 {
                                                           Cv2.Absdiff(Temp_MultiChanneList[0].bmp, Temp_MultiChanneList[1].bmp, mat);
                                                 }
                                                 else
                                                 {
                                                           // This else covers every mode other than 1–3,
                                                           // including 0 and 4.
                                                           Cv2.AddWeighted(Temp_MultiChanneList[0].bmp, 0.5, Temp_MultiChanneList[1].bmp, 0.5, 0.0, mat);
                                                 }


                                       }
                                       else
                                       {
                                                 // Third and later layers are combined into the
                                                 // running result in place. In mode 4, each average
                                                 // halves the earlier weights, so three layers a, b,
                                                 // c end as 0.25a + 0.25b + 0.5c and the last layer
                                                 // weighs most. A mode outside 1–4 leaves the result
                                                 // as the first pair's average.
                                                 if (YongHe_mode == 1)
                                                 {
                                                           Cv2.Max(mat, Temp_MultiChanneList[i].bmp, mat);
                                                 }
                                                 else if (YongHe_mode == 2)
                                                 {
                                                           Cv2.Min(mat, Temp_MultiChanneList[i].bmp, mat);
                                                 }
                                                 else if (YongHe_mode == 3)
                                                 {
                                                           Cv2.Absdiff(mat, Temp_MultiChanneList[i].bmp, mat);
                                                 }
                                                 else if (YongHe_mode == 4)
                                                 {
                                                           Cv2.AddWeighted(mat, 0.5, Temp_MultiChanneList[i].bmp, 0.5, 0.0, mat);
                                                 }
                                       }
                             }
                             return mat;
                   }



                   /// <summary>
                   /// Test routine: reads a fixed image file and prepares two black Mats matching
                   /// its size and type. It then shows the source, hands it to Trackbar with the
                   /// current Lightness, and blocks until a key press. Finally it closes all OpenCV
                   /// windows and raises Lightness by VERTRES for the next run.
                   /// </summary>
                   private void ssss()
                   {
                             string path = "d:\\图像_157.jpg";
                             src1 = Cv2.ImRead(path, ImreadModes.AnyColor);


                             // Both Mats are allocated from src1's dimensions before the empty
                             // check; after a failed read, those dimensions are zero.
                             Temp_Mat1 = new Mat(src1.Height, src1.Width, src1.Type(),new Scalar(0,0,0));
                             output_Mat1 = new Mat(src1.Height, src1.Width, src1.Type(),new Scalar(0,0,0));

                             // A failed read only writes a console message and leaves Lightness
                             // unchanged.
                             if (src1.Empty())
                             {
                                       Console.WriteLine("图像未成功加载...");
                             }
                             else
                             {
                                       Cv2.ImShow("src image", src1);
                                       Trackbar(Lightness,src1,Temp_Mat1,output_Mat1);


                                       Cv2.WaitKey(0);
                                       Cv2.DestroyAllWindows();
                                       Lightness = Lightness + VERTRES;

                             }

                   }

          }
}
