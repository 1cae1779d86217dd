/*
 * Handles MainForm's text chat and voice hand-up features over raw TCP sockets. As a client,
 * StartLisin_str_Send connects to the configured server on port 15191 and starts two threads: Recv
 * reads incoming frames, and ThreadClient_To_Online_void resends a presence frame every three
 * seconds. A failure on either path runs StartLisin_str_Send again on a new thread after five
 * seconds. As a server, WitchPort accepts connections on socServer, keeps listSock and
 * listSock_Add_User as index-parallel lists keyed by remote host, and runs Receive on one thread
 * per socket, while StartLisin_File_Send hands each connection on port 5159 to a work object.
 * Frames built by ClientSendMsg are one header byte followed by UTF-8 text, and both receive loops
 * dispatch on that first byte.
 */
using AForge.Controls;
using AForge.Video;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HPSF;
using NPOI.HSSF.Model;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Formula.Functions;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using Veltetec;
using Veltetec.oTool;
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using ThoughtWorks.QRCode.Codec;
using Point = System.Drawing.Point;
using Convert = System.Convert;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		/// <summary>
		/// Inserts an emoji tag into msg after each character position recorded in
		/// _ImageList_faceName, whose entries have the form "Face_N#position". It first
		/// bubble-sorts the list in place by position, so inserts run left to right and the running
		/// offset stays correct.
		/// </summary>
		private string SendToOutmsg(string msg)
		{
			string text;
			try
			{
				for (int i = 0; i < this._ImageList_faceName.Count; i++)
				{
					for (int j = 0; j < this._ImageList_faceName.Count - 1 - i; j++)
					{
						int num = int.Parse(this._ImageList_faceName[j].Split(new char[]
						{
							'#'
						})[1]);
						int num2 = int.Parse(this._ImageList_faceName[j + 1].Split(new char[]
						{
							'#'
						})[1]);
						if (num > num2)
						{
							string text2 = this._ImageList_faceName[j];
							this._ImageList_faceName[j] = this._ImageList_faceName[j + 1];
							this._ImageList_faceName[j + 1] = text2;
						}
					}
				}
				int k = 0;
				while (k < this._ImageList_faceName.Count)
				{
					k++;
				}
				// num3 counts the characters added by earlier inserts. Each tag is 12 characters
				// long, so every later position shifts by 12 per prior insert. Example: "Face_0#2"
				// and "Face_1#5" insert at index 3, then at 6 + 12 = 18.
				int num3 = 0;
				for (int j = 0; j < this._ImageList_faceName.Count; j++)
				{
					string[] array = this._ImageList_faceName[j].Split(new char[]
					{
						'#'
					});
					if (array.Length >= 2)
					{
						// Adding 1 puts the tag after the recorded character rather than before
						// it. Only Face_0 and Face_1 produce a tag; other names are skipped
						// without moving the offset.
						int num4 = int.Parse(array[1]) + 1;
						if (array[0] == "Face_0")
						{
							msg = msg.Insert(num4 + num3, "[e]1f600[/e]");
							num3 += 12;
						}
						if (array[0] == "Face_1")
						{
							msg = msg.Insert(num4 + num3, "[e]1f601[/e]");
							num3 += 12;
						}
					}
				}
				text = msg.ToString();
			}
			catch (Exception)
			{
				// A non-numeric position or an index past the end lands here, and msg keeps any
				// tags already inserted because each Insert reassigned it.
				text = msg.ToString();
			}
			return text;
		}

		/// <summary>
		/// Shows each recorded face entry in its own message box, one after another.
		/// </summary>
		public void Str_StudentAskform_button5_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < this._ImageList_faceName.Count; i++)
			{
				MessageBox.Show(this._ImageList_faceName[i].ToString());
			}
		}

		public void Str_StudentAskform_button4_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Passes the clicked PictureBox's Text to Process.Start, so Text must be something the
		/// shell can open. Any failure is ignored.
		/// </summary>
		private void bt_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				PictureBox pictureBox = (PictureBox)sender;
				Process process = Process.Start(pictureBox.Text);
			}
			catch (Exception)
			{
			}
		}

		public void Str_StudentAskform_Ck_allSudit_CheckedChanged(object sender, EventArgs e)
		{

		}

		public void Str_StudentAskform_btnListin_Click(object sender, EventArgs e)
		{
			this.StartLisin_str_Send();
		}

		/// <summary>
		/// Appends one line to textBox1 of the chat window only while that window exists and is not
		/// disposed; otherwise the text is dropped.
		/// </summary>
		public void ShowMag(string mag)
		{
			if (this.Str_StudentAskform != null && !this.Str_StudentAskform.IsDisposed)
			{
				this.Str_StudentAskform.textBox1.AppendText(mag + "\r\n");
			}
		}

		/// <summary>
		/// Client side of the chat link: connects to serverIP on port 15191, starts the receive
		/// thread, then announces this client. Frame 4 carries Phone_IP, and frame 3 carries
		/// "StudentName#Phone_IP#DisplayUserName", the shape Receive expects for header 3 on the
		/// server side.
		/// </summary>
		public void StartLisin_str_Send()
		{
			try
			{
				Console.WriteLine("test112=连接微信功能ip=" + this.Camera_User_Info.serverIP.ToString());
				// IPAddress.Parse throws on a malformed serverIP, which takes the same retry path
				// as a failed connect.
				IPAddress address = IPAddress.Parse(this.Camera_User_Info.serverIP);
				IPEndPoint remoteEP = new IPEndPoint(address, 15191);
				MainForm.SocketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				Console.WriteLine("test112121=连接微信功能ip=" + address.ToString());
				MainForm.SocketClient.Connect(address, 15191);
				MainForm.ThreadClient = new Thread(new ThreadStart(this.Recv));
				MainForm.ThreadClient.IsBackground = true;
				MainForm.ThreadClient.Start();
				// Sent only after Connect succeeds, because ClientSendMsg writes to the static
				// SocketClient.
				MainForm.ClientSendMsg(4, this.Camera_User_Info.Phone_IP);
				MainForm.ClientSendMsg(3, string.Concat(new object[]
				{
					this.Camera_User_Info.StudentName,
					"#",
					this.Camera_User_Info.Phone_IP,
					"#",
					this.Camera_User_Info.DisplayUserName
				}));
				// Aborts any earlier heartbeat thread so that reconnects do not leave several
				// threads sending frame 4.
				if (MainForm.ThreadClient_To_Online != null)
				{
					MainForm.ThreadClient_To_Online.Abort();
				}
				MainForm.ThreadClient_To_Online = new Thread(new ThreadStart(this.ThreadClient_To_Online_void));
				MainForm.ThreadClient_To_Online.IsBackground = true;
				MainForm.ThreadClient_To_Online.Start();
			}
			catch (Exception)
			{
				// Retries by running this method again on a new background thread after a
				// five-second delay. Each retry repeats this on failure, so attempts continue
				// until a connect succeeds.
				this.DelaySeconds(5);
				MainForm.StartLisin_str_Send_thread = new Thread(new ThreadStart(this.StartLisin_str_Send));
				MainForm.StartLisin_str_Send_thread.IsBackground = true;
				MainForm.StartLisin_str_Send_thread.Start();
			}
		}

		/// <summary>
		/// Sends frame 4 with Phone_IP about every three seconds. A failed send is swallowed, and
		/// the loop waits the same three seconds before trying again. Nothing here ends the loop;
		/// StartLisin_str_Send aborts the thread before starting a new one.
		/// </summary>
		public void ThreadClient_To_Online_void()
		{
			while (true)
			{
				try
				{
					MainForm.ClientSendMsg(4, this.Camera_User_Info.Phone_IP);
					this.DelaySeconds(3);
					Console.WriteLine("隔3秒发一次信息消息给教师端");
				}
				catch (Exception)
				{
					this.DelaySeconds(3);
				}
			}
		}

		/// <summary>
		/// Reads frames from SocketClient and handles each Receive call as one whole frame: byte 0
		/// is the header and the rest is UTF-8 text. Header 4 is ignored, and header 0 is a chat
		/// message.
		/// </summary>
		public void Recv()
		{
			while (true)
			{
				// A fresh 1 MiB buffer for every read, so bytes from an earlier frame never appear
				// in a later one.
				byte[] buffer = new byte[1048576];
				try
				{
					int num = MainForm.SocketClient.Receive(buffer);
					if (buffer[0] == 4)
					{
					}
					else
					{
						if (buffer[0] == 0)
						{
							string text = Encoding.UTF8.GetString(buffer, 1, num - 1);
							text = this.GetEmoji(text);
							// Text containing "$99#" is not shown as chat. Instead it is stored in
							// msg_Redo_info, and the main window is sent message 30855.
							if (text.Contains("$99#"))
							{
								AppSetZentatoId.Variables.msg_Redo_info = text;
								MainForm.SendMessage(base.Handle, 30855, 0, 0);
							}
							else
							{
								// A chat message has the form "sender:body". The header line
								// becomes the sender, the current local time and " :", with the
								// body on the next line. Example: "Li:hello" gives "Li <time> :"
								// and "hello".
								string[] array2 = text.Split(new char[]
								{
									':'
								});
								string str = DateTime.Now.ToString();
								text = array2[0] + " " + str + " :";
								// Invoke runs the update on the UI thread and blocks this thread
								// until it finishes.
								base.Invoke((MethodInvoker)delegate
								{
								// Each message is also kept in SaveMsg_formNoOpen as three
								// entries: a blank separator, the header and the body.
								MainForm.SaveMsg_formNoOpen.Add("\r\n");
								MainForm.SaveMsg_formNoOpen.Add(text);
								Console.WriteLine("test1111-666=" + text);
								MainForm.SaveMsg_formNoOpen.Add(array2[1]);
								Console.WriteLine("test1111-667=" + array2[1]);
								// When there is no chat window, message 30853 with lParam 1 goes
								// to the main window instead of any text box.
								if (this.Str_StudentAskform == null)
								{
									MainForm.SendMessage(base.Handle, 30853, 0, 1);
								}
								else
								{
									if (this.Str_StudentAskform != null && !this.Str_StudentAskform.IsDisposed)
									{
										// Two blank lines separate this message from earlier text,
										// but none come before the first message.
										if (this.Str_StudentAskform.textBox3.Text != "")
										{
											this.Str_StudentAskform.textBox3.AppendText(" \r\n");
											this.Str_StudentAskform.textBox3.AppendText(" \r\n");
										}
										this.Str_StudentAskform.textBox3.AppendText(text + "\r\n");
										this.Str_StudentAskform.textBox3.AppendText(array2[1] + "\r\n");
									}
								}
								});
							}
						}
					}
				}
				catch (Exception)
				{
					// Any receive or handling failure starts a fresh StartLisin_str_Send after
					// five seconds and ends this thread; the new connection starts its own Recv.
					this.DelaySeconds(5);
					MainForm.StartLisin_str_Send_thread = new Thread(new ThreadStart(this.StartLisin_str_Send));
					MainForm.StartLisin_str_Send_thread.IsBackground = true;
					MainForm.StartLisin_str_Send_thread.Start();
					break;
				}
			}
		}

		/// <summary>
		/// Builds a frame from one header byte followed by the UTF-8 bytes of str, with no length
		/// field. Example: header 4 with "ab" gives the bytes 4, 0x61, 0x62. Send throws to the
		/// caller if SocketClient cannot send.
		/// </summary>
		public static void ClientSendMsg(byte ss_head, string str)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			byte[] buffer = new byte[bytes.Length + 1];
			buffer[0] = ss_head;
			Buffer.BlockCopy(bytes, 0, buffer, 1, bytes.Length);
			MainForm.SocketClient.Send(buffer);
		}

		/// <summary>
		/// Server accept loop on socServer, starting a Receive thread for each new connection.
		/// listSock and listSock_Add_User stay parallel by index with one entry per remote host. A
		/// reconnect from a known host replaces the socket and user record at that index instead of
		/// adding new ones.
		/// </summary>
		public void WitchPort()
		{
			while (true)
			{
				try
				{
					this.socConnection = this.socServer.Accept();
					this.threadMag = new Thread(new ParameterizedThreadStart(this.Receive));
					bool flag = false;
					int index = 0;
					lock (this.listSock)
					{
						// Compares only the host part of "host:port", so a new port from the same
						// host counts as the same client. The last matching index wins.
						for (int i = 0; i < this.listSock.Count; i++)
						{
							string[] array = this.listSock[i].RemoteEndPoint.ToString().Split(new char[]
							{
								':'
							});
							string[] array2 = this.socConnection.RemoteEndPoint.ToString().Split(new char[]
							{
								':'
							});
							if (array[0].ToString().ToLower() == array2[0].ToString().ToLower())
							{
								flag = true;
								index = i;
							}
						}
						string userName;
						userName = "user";
						// Takes the display name from PhoneList by matching the host against
						// Phone_IP, falling back to "user". The last match wins.
						if (this.PhoneList != null)
						{
							lock (this.PhoneList)
							{
								bool flag5 = false;
								string[] array2 = this.socConnection.RemoteEndPoint.ToString().Split(new char[]
								{
									':'
								});
								for (int j = 0; j < this.PhoneList.Count; j++)
								{
									if (this.PhoneList[j] != null)
									{
										if (this.PhoneList[j].ToString() != "")
										{
											if (array2[0].ToString().ToLower() == this.PhoneList[j].Phone_IP.ToString().ToLower())
											{
												flag5 = true;
												userName = this.PhoneList[j].StudentName.ToString();
											}
										}
									}
								}
							}
						}
						string[] array3 = this.socConnection.RemoteEndPoint.ToString().Split(new char[]
						{
							':'
						});
						// The record stores the host and the port split from the endpoint text.
						MainForm.ListScUser item = new MainForm.ListScUser();
						item.UserName = userName;
						item.ip = array3[0].ToString();
						item.prot = array3[1].ToString();
						if (flag)
						{
							this.listSock[index] = this.socConnection;
							this.listSock_Add_User[index] = item;
						}
						else
						{
							this.listSock.Add(this.socConnection);
							this.listSock_Add_User.Add(item);
							// dictionary is keyed by the full "host:port" text and is written only
							// when the host was new.
							this.dictionary.Add(this.socConnection.RemoteEndPoint.ToString(), this.threadMag);
						}
					}
					// The thread starts only after the lists are updated, outside the lock.
					this.threadMag.IsBackground = true;
					this.threadMag.Start(this.socConnection);
				}
				catch (Exception ex)
				{
					// Errors are reported to the chat window through ShowMag, and the loop keeps
					// accepting.
					this.ShowMag((this.socConnection != null ? this.socConnection.RemoteEndPoint.ToString() : "") + "#" + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Per-connection server loop, started by WitchPort with the accepted Socket. Header 2
		/// looks up a name by the IP in the text, header 0 is a chat message, and header 3 updates
		/// the sender's user name. Any exception ends this thread.
		/// </summary>
		public void Receive(object socketclientpara)
		{
			System.Net.Sockets.Socket socket = socketclientpara as Socket;
			while (true)
			{
				try
				{
					// Waits 100 ms before each read and reads into a fresh 4 MiB buffer.
					Thread.Sleep(100);
					byte[] array = new byte[4194304];
					int num = socket.Receive(array);
					if (array[0] == 2)
					{
						int index = 0;
						// The header 2 text is an IP, compared case-insensitively with each
						// Phone_IP while PhoneList is locked.
						string text = Encoding.UTF8.GetString(array, 1, num - 1);
						string userName = "user";
						if (this.PhoneList != null)
						{
							lock (this.PhoneList)
							{
								bool flag3 = false;
								index = 0;
								while (index < this.PhoneList.Count)
								{
									if (this.PhoneList[index] != null)
									{
										if (this.PhoneList[index].ToString() != "")
										{
											if (text.ToString().ToLower() == this.PhoneList[index].Phone_IP.ToString().ToLower())
											{
												flag3 = true;
												userName = this.PhoneList[index].StudentName.ToString();
											}
										}
									}
									index++;
								}
							}
						}
					}
					else
					{
						if (array[0] == 0)
						{
							string text = Encoding.UTF8.GetString(array, 1, num - 1);
							text = this.GetEmoji(text);
							// Same "$99#" test and "sender:body" layout as Recv uses for header 0.
							if (text.Contains("$99#"))
							{
								AppSetZentatoId.Variables.msg_Redo_info = text;
								MainForm.SendMessage(base.Handle, 30855, 0, 0);
							}
							else
							{

								string[] array3 = text.Split(new char[]
								{
									':'
								});
								string str = DateTime.Now.ToString();
								text = array3[0] + " " + str + " :";
								MainForm.SaveMsg_formNoOpen.Add("\r\n");
								MainForm.SaveMsg_formNoOpen.Add(text);
								MainForm.SaveMsg_formNoOpen.Add(array3[1]);
								if (this.Str_StudentAskform == null)
								{
										MainForm.SendMessage(base.Handle, 30853, 0, 1);
								}
								else
								{
									if (this.Str_StudentAskform != null && !this.Str_StudentAskform.IsDisposed)
									{
										if (this.Str_StudentAskform.textBox3.Text != "")
										{
											this.Str_StudentAskform.textBox3.AppendText(" \r\n");
											this.Str_StudentAskform.textBox3.AppendText(" \r\n");
										}
										this.Str_StudentAskform.textBox3.AppendText(text + "\r\n");
										this.Str_StudentAskform.textBox3.AppendText(array3[1] + "\r\n");
									}
								}
							}
						}
						else
						{
							if (array[0] == 3)
							{
								// Header 3 text is "name#ip" or "name#ip#display". It is applied
								// only when the ip field equals this socket's remote host, so a
								// client can rename only its own entry. Example: "Ann#host#Room"
								// sets UserName to "Room/Ann"; without the third field it is just
								// "Ann".
								string @string = Encoding.UTF8.GetString(array, 1, num - 1);
								string[] array4 = @string.ToString().Split(new char[]
								{
									'#'
								});
								string senderIp = socket.RemoteEndPoint.ToString().Split(new char[]
								{
									':'
								})[0];
								bool flagSender = array4.Length >= 2 && array4[1].ToString().ToLower() == senderIp.ToLower();
								for (int k = 0; flagSender && k < this.listSock_Add_User.Count; k++)
								{
									if (this.listSock_Add_User[k].ip.ToString().ToLower() == array4[1].ToString().ToLower())
									{
										this.listSock_Add_User[k].UserName = array4[0].ToString();
										if (array4.Length > 2)
										{
											this.listSock_Add_User[k].UserName = array4[2].ToString() + "/" + array4[0].ToString();
											if (this.Str_StudentAskform != null)
											{
												if (!this.Str_StudentAskform.IsDisposed)
												{
													lock (this.listSock)
													{
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				catch (Exception)
				{
					// Any failure, including a closed connection, ends this thread.
					return;
				}
			}
		}

		/// <summary>
		/// Listens on HostIP port 5159. Each accepted socket goes to a new work object together
		/// with the listener, the form's working screen area and its window handle, and work.main
		/// runs on its own thread. _filePath is refreshed from PictureSavePath before each accept.
		/// A SocketException, such as a failed bind, ends listening silently.
		/// </summary>
		public void StartLisin_File_Send()
		{
			try
			{
				IPAddress address = IPAddress.Parse(this.HostIP.ToString());
				TcpListener tcpListener = new TcpListener(address, 5159);
				tcpListener.Start();
				int num = 0;
				while (true)
				{
					AppSetZentatoId.Variables._filePath = this.frame.PictureSavePath;
					num++;
					Socket mySocket = tcpListener.AcceptSocket();
					MainForm.work work = new MainForm.work();
					work.mySocket = mySocket;
					work.mylsn = tcpListener;
					work.ScreenArea = Screen.GetWorkingArea(this);
					work.Handle_ = base.Handle;
					// Unlike the chat threads, these threads are not marked as background threads.
					Thread thread = new Thread(new ThreadStart(work.main));
					thread.Start();
				}
			}
			catch (SocketException)
			{
			}
		}

		/// <summary>
		/// Prepares the question list window: localized texts come from the language ini, handlers
		/// are re-attached, and rows are loaded from AskList_path_Name when that file exists. The
		/// list is cleared only in that case.
		/// </summary>
		public void StudentAskForm_Init(string AskList_path_Name)
		{
			this.DocfulldrawTool2BtDrag_Click(this.btDrag, null);
			this.StudentAskform.BackColor = this.BackColor;
			this.StudentAskform.ForeColor = this.ForeColor;
			this.StudentAskform.Icon = base.Icon;
			this.StudentAskform.Owner = this;
			this.StudentAskform.Text = "";

			this.StudentAskform.dataGV.Columns[0].Text = oLang.oReadLangFromIni("StudentAskform", "Text_col_zhuohao");
			this.StudentAskform.dataGV.Columns[1].Text = oLang.oReadLangFromIni("StudentAskform", "Text_col_Name");
			this.StudentAskform.dataGV.Columns[2].Text = oLang.oReadLangFromIni("StudentAskform", "Text_col_Count");

			this.StudentAskform.btOK.Text = oLang.oReadLangFromIni("StudentAskform", "Text_btOK");
			// Removing each handler before adding it keeps repeated calls from attaching it twice.
			this.StudentAskform.btOK.Click -= new EventHandler(this.StudentAskform_btOK_Click);
			this.StudentAskform.btOK.Click += new EventHandler(this.StudentAskform_btOK_Click);
			this.StudentAskform.btClera.Text = oLang.oReadLangFromIni("StudentAskform", "Text_btClera");
			this.StudentAskform.btClera.Click -= new EventHandler(this.StudentAskform_btClera_Click);
			this.StudentAskform.btClera.Click += new EventHandler(this.StudentAskform_btClera_Click);
			this.StudentAskform.dataGV.ForeColor = Color.White;
			if (File.Exists(AskList_path_Name.ToString()))
			{
				this.StudentAskform.dataGV.Items.Clear();
				// Each line has the form "a=b#c", and lines without exactly one '=' are skipped.
				// Row columns are c, a, b: "Tom=3#A12" gives A12, Tom, 3, and with no '#' the
				// first column is empty.
				string[] array = File.ReadAllLines(AskList_path_Name.ToString(), Encoding.Default);
				foreach (string text in array)
				{
					string[] array2 = text.Split(new char[] {
						'='
					});
					if (array2.Length == 2)
					{
						string[] array3 = array2[1].ToString().Split(new char[] {
						'#' });
						ListViewItem listViewItem = new ListViewItem();
						if (array3.Length >= 2) listViewItem.SubItems[0].Text = array3[1].ToString();
						else listViewItem.SubItems[0].Text = "";
						listViewItem.SubItems.Add(array2[0].ToString());
						listViewItem.SubItems.Add(array3[0].ToString());
						this.StudentAskform.dataGV.Items.Add(listViewItem);
						this.Delay(1);
					}
				}
			}
		}

		/// <summary>
		/// Deletes the ask list file for the current day, named &lt;yyyyMMdd&gt;_AskList.ini under
		/// SettingIniFilePath\setting\app\AskList. The list on screen is emptied even when no file
		/// existed.
		/// </summary>
		public void StudentAskform_btClera_Click(object sender, EventArgs e)
		{
			string path = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\AskList\\" + DateTime.Now.ToString("yyyyMMdd") + "_AskList.ini";
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			this.StudentAskform.dataGV.Items.Clear();
		}

		public void StudentAskform_btOK_Click(object sender, EventArgs e)
		{
			this.StudentAskform.Close();
		}

		/// <summary>
		/// Prepares the hand-up list window: it is placed beside the chat window and filled from
		/// AudioList. The grid, button and window are then sized around each other, and each layout
		/// step uses sizes set by the one before.
		/// </summary>
		public void StudentHandUPListInit()
		{
			this.DocfulldrawTool2BtDrag_Click(this.btDrag, null);
			this.studentHandUPList.ForeColor = this.ForeColor;
			this.studentHandUPList.BackColor = this.BackColor;
			this.studentHandUPList.Owner = this;
			if (this.Str_StudentAskform != null && !this.Str_StudentAskform.IsDisposed)
			{
				this.studentHandUPList.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
				// Puts the list to the left of the chat window when it fits, otherwise 1 px to its
				// right. Example: a chat window at X 100 and a list 300 px wide give -200, so the
				// list goes to X 100 + chat width + 1.
				int num = this.Str_StudentAskform.Location.X - this.studentHandUPList.Width;
				if (num < 0)
					this.studentHandUPList.Location = new System.Drawing.Point(this.Str_StudentAskform.Location.X + this.Str_StudentAskform.Width + 1, this.Str_StudentAskform.Location.Y);
				else
					this.studentHandUPList.Location = new System.Drawing.Point(num, this.Str_StudentAskform.Location.Y);
			}
			foreach (Control control in this.studentHandUPList.Controls)
			{
				control.Font = this.frame.CurFont;
			}
			// Stops any running OpenSteditAskList_oThread before the list is rebuilt.
			if (this.OpenSteditAskList_oThread != null)
			{
				this.OpenSteditAskList_oThread.Abort();
			}
			string text = this.SetIcoPath(3);
			this.btMsg_Ask.ImageDefault = Rs.GetEmbeddedResourceImage(text + "站内互动.png");
			if (this.Str_StudentAskform != null && !this.Str_StudentAskform.IsDisposed)
			{
				this.Str_StudentAskform.btStuditAsk.ImageDefault = Rs.GetEmbeddedResourceImage(text + "语音模式.png");
				this.Str_StudentAskform.btStuditAsk.Visible = true;
			}
			
			this.studentHandUPList.Text = "";
			this.studentHandUPList.dataGV.Columns[0].Text = oLang.oReadLangFromIni("studentHandUPList", "Text_col_Name");
			this.studentHandUPList.dataGV.Columns[1].Text = oLang.oReadLangFromIni("studentHandUPList", "Text_col_url");

			// Owner draw routes header and item painting to listView_DrawColumnHeader and
			// listView_DrawItem; removing before adding keeps one subscription each.
			this.studentHandUPList.dataGV.OwnerDraw = true;
			this.studentHandUPList.dataGV.DrawColumnHeader -= this.listView_DrawColumnHeader;
			this.studentHandUPList.dataGV.DrawColumnHeader += this.listView_DrawColumnHeader;
			this.studentHandUPList.dataGV.DrawItem -= this.listView_DrawItem;
			this.studentHandUPList.dataGV.DrawItem += this.listView_DrawItem;
			// The button text shows whether a voice session is active, matching the toggle in
			// studentHandUPList_btAsk_Click.
			if (!this.IsToStuditAsking)
				this.studentHandUPList.btAsk.Text = oLang.oReadLangFromIni("studentHandUPList", "Text_btAsk");
			else
				this.studentHandUPList.btAsk.Text = oLang.oReadLangFromIni("studentHandUPList", "Text_btAsking");
			this.studentHandUPList.btAsk.Click -= this.studentHandUPList_btAsk_Click;
			this.studentHandUPList.btAsk.Click += this.studentHandUPList_btAsk_Click;
			this.studentHandUPList.FormClosing -= this.studentHandUPList_FormClosing;
			this.studentHandUPList.FormClosing += this.studentHandUPList_FormClosing;
			this.studentHandUPList.dataGV.ForeColor = Color.White;
			this.studentHandUPList.dataGV.BackColor = this.BackColor;
			// One row per AudioList entry, holding the name and then the audio URL;
			// studentHandUPList_btAsk_Click later finds the entry by that URL.
			for (int i = 0; i < this.AudioList.Count; i++)
			{
				ListViewItem listViewItem = new ListViewItem();
				listViewItem.SubItems[0].Text = this.AudioList[i].StudentName;
				listViewItem.SubItems.Add(this.AudioList[i].StudentAudioUrl);
				this.studentHandUPList.dataGV.Items.Add(listViewItem);
				this.Delay(1);
			}
			// Mode 2 sets a 50 px title bar and enlarges the grid by 200 px in width and 300 px in
			// height before the layout below.
			if (IsImageMode == 2)
            {
				this.studentHandUPList.IsMaxMinBoxMode = 2;
				this.studentHandUPList.TitleBarHeight = 50;
				this.studentHandUPList.dataGV.Width = this.studentHandUPList.dataGV.Width + 200;
				this.studentHandUPList.dataGV.Height = this.studentHandUPList.dataGV.Height + 300;
			}
			// The button is sized to its measured text plus 10 px.
			Graphics graphics = this.studentHandUPList.CreateGraphics();
			SizeF sizeF = graphics.MeasureString(this.studentHandUPList.btAsk.Text, this.studentHandUPList.btAsk.Font);
			this.studentHandUPList.btAsk.Width = (int)sizeF.Width + 10;
			graphics.Dispose();
			graphics = null;
			// Columns share the grid width equally by integer division, so a 600 px grid with 2
			// columns gives 300 px each.
			for (int i = 0; i < this.studentHandUPList.dataGV.Columns.Count; i++)
			{
				this.studentHandUPList.dataGV.Columns[i].Width = this.studentHandUPList.dataGV.Width / this.studentHandUPList.dataGV.Columns.Count;
			}
			// Lays out with 10 px margins: the grid sits under the title bar, the button is
			// right-aligned beneath the grid, and the window wraps both.
			this.studentHandUPList.dataGV.Location = new Point(10, this.studentHandUPList.TitleBarHeight + 10);
			this.studentHandUPList.btAsk.Location = new Point(this.studentHandUPList.dataGV.Location.X + this.studentHandUPList.dataGV.Width - this.studentHandUPList.btAsk.Width, this.studentHandUPList.dataGV.Location.Y + this.studentHandUPList.dataGV.Height + 10);
			this.studentHandUPList.Width = this.studentHandUPList.dataGV.Location.X + this.studentHandUPList.dataGV.Width + 10;
			this.studentHandUPList.Height = this.studentHandUPList.btAsk.Location.Y + this.studentHandUPList.btAsk.Height + 10;
		}

		/// <summary>
		/// Asks through MsgFromIni2(95) before the hand-up list closes. Up to five subscriptions of
		/// this handler are removed first, and one is re-attached if the close is cancelled so the
		/// next attempt asks again.
		/// </summary>
		private void studentHandUPList_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.studentHandUPList.FormClosing -= this.studentHandUPList_FormClosing;
			this.studentHandUPList.FormClosing -= this.studentHandUPList_FormClosing;
			this.studentHandUPList.FormClosing -= this.studentHandUPList_FormClosing;
			this.studentHandUPList.FormClosing -= this.studentHandUPList_FormClosing;
			this.studentHandUPList.FormClosing -= this.studentHandUPList_FormClosing;
			// Results 0 and 2 cancel the close; 1 or any other value lets it proceed.
			switch (this.MsgFromIni2(95))
			{
				case 0:
					e.Cancel = true;
					break;
				case 1:
					break;
				case 2:
					e.Cancel = true;
					break;
			}
			if (e.Cancel)
			{
				this.studentHandUPList.FormClosing += this.studentHandUPList_FormClosing;
			}
			// On close, stops playback and push on the first relays, clears AudioList and ends the
			// session. It then sends the stop notice (third argument 1) with
			// "name#url#teacherAudioURL" to the student.
			if (!e.Cancel)
			{
				if (this.AudioRelays[0] != null)
				{
					SmartRelayDemo.nt_stream_relay_wrapper nt_stream_relay_wrapper = this.AudioRelays[0];
					nt_stream_relay_wrapper.StopPlay();
				}
				if (this.AudioRelaysPush[0] != null)
				{
					SmartRelayDemo.nt_stream_relay_wrapper nt_stream_relay_wrapper2 = this.AudioRelaysPush[0];
					nt_stream_relay_wrapper2.StopPush();
				}
				this.AudioList.Clear();
				this.IsToStuditAsking = false;
				this.SendMsgToStudent(0, 1, 1, 0, this.StudentName + "#" + this.StudentUrl + "#" + this.mTeacherAudioURL);
				if (this.Str_StudentAskform != null)
				{
					if (!this.Str_StudentAskform.IsDisposed)
					{
						this.Str_StudentAskform.btStuditAsk.Selected = false;
						this.Str_StudentAskform.StuditAskPic.Visible = false;
						this.Str_StudentAskform.btStuditAsk.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Toggles a voice session with the selected student. With nothing selected it does
		/// nothing, and any exception is swallowed.
		/// </summary>
		public void studentHandUPList_btAsk_Click(object sender, EventArgs e)
		{
			if (this.studentHandUPList.dataGV.SelectedItems.Count <= 0)
			{
			}
			else
			{
				try
				{
					if (!this.IsToStuditAsking)
					{
						this.StudentAudioUrl_index = -1;
						// The selected row's second column is the audio URL. The matching
						// AudioList entry supplies the name, URL and index, and the last match
						// wins.
						this.StudentAudioUrl = this.studentHandUPList.dataGV.SelectedItems[0].SubItems[1].Text;
						string text = "";
						this.StudentName = "";
						this.StudentUrl = "";
						for (int i = 0; i < this.AudioList.Count; i++)
						{
							if (this.StudentAudioUrl == this.AudioList[i].StudentAudioUrl)
							{
								text = this.studentHandUPList.dataGV.SelectedItems[0].SubItems[0].Text.ToString();
								this.StudentName = this.AudioList[i].StudentName;
								this.StudentUrl = this.AudioList[i].StudentUrl;
								this.StudentAudioUrl_index = i;
							}
						}
						// A session starts only when a match with a non-empty name and URL was
						// found. IsToStuditAsking and the button text are set before AudioPush;
						// only the indicator and the student notice depend on its result.
						if (this.StudentAudioUrl_index != -1 && !(this.StudentName == "") && !(this.StudentUrl == ""))
						{
							this.IsToStuditAsking = true;
							this.studentHandUPList.btAsk.Text = oLang.oReadLangFromIni("studentHandUPList", "Text_btAsking");
							this.PlayAudio(true, this.audiopanel.Handle, 0, this.StudentAudioUrl);
							// The push wrapper is created on first use and reused afterwards.
							if (this.AudioRelaysPush[0] == null)
							{
								this.AudioRelaysPush[0] = new SmartRelayDemo.nt_stream_relay_wrapper();
							}
							SmartRelayDemo.nt_stream_relay_wrapper nt_stream_relay_wrapper = this.AudioRelaysPush[0];
							if (nt_stream_relay_wrapper.AudioPush(this.mTeacherAudioURL))
							{
								if (this.Str_StudentAskform != null)
								{
									if (!this.Str_StudentAskform.IsDisposed)
									{
										this.Str_StudentAskform.StuditAskPic.Visible = true;
										this.Str_StudentAskform.StuditAskNane.Text = text;
									}
								}
								// A third argument of 0 marks a start; the stop paths send the
								// same text with 1.
								this.SendMsgToStudent(0, 1, 0, 0, this.StudentName + "#" + this.StudentUrl + "#" + this.mTeacherAudioURL);
							}
						}
					}
					else
					{
						// Ending a session removes the entry at the index stored when it started
						// and rebuilds the grid rows. It then stops playback and push, hides the
						// indicator and notifies the student.
						this.IsToStuditAsking = false;
						this.studentHandUPList.btAsk.Text = oLang.oReadLangFromIni("studentHandUPList", "Text_btAsk");
						if (this.StudentAudioUrl_index != -1)
						{
							this.AudioList.RemoveAt(this.StudentAudioUrl_index);
							this.Delay(10);
							if (this.studentHandUPList != null)
							{
								if (!this.studentHandUPList.IsDisposed)
								{
									this.studentHandUPList.dataGV.Items.Clear();
									for (int j = 0; j < this.AudioList.Count; j++)
									{
										ListViewItem listViewItem = new ListViewItem();
										listViewItem.SubItems[0].Text = this.AudioList[j].StudentName;
										listViewItem.SubItems.Add(this.AudioList[j].StudentAudioUrl);
										this.studentHandUPList.dataGV.Items.Add(listViewItem);
										this.Delay(1);
									}
								}
							}
						}
						if (this.AudioRelays[0] != null)
						{
							SmartRelayDemo.nt_stream_relay_wrapper nt_stream_relay_wrapper2 = this.AudioRelays[0];
							nt_stream_relay_wrapper2.StopPlay();
						}
						if (this.AudioRelaysPush[0] != null)
						{
							SmartRelayDemo.nt_stream_relay_wrapper nt_stream_relay_wrapper3 = this.AudioRelaysPush[0];
							nt_stream_relay_wrapper3.StopPush();
						}
						if (this.Str_StudentAskform != null)
						{
							if (!this.Str_StudentAskform.IsDisposed)
							{
								this.Str_StudentAskform.StuditAskPic.Visible = false;
							}
						}
						this.SendMsgToStudent(0, 1, 1, 0, this.StudentName + "#" + this.StudentUrl + "#" + this.mTeacherAudioURL);
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
