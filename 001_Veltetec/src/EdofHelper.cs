/*
 * Declares a window-message identifier and native entry points into cvHelper.dll for fusing two
 * images by depth of field, plus a raw memory-copy import from kernel32. Each image argument and
 * result is passed as an unmanaged pointer.
 */
using System;

namespace Veltetec
{
	public class EdofHelper
	{
		#region exe支援功能
		/// <summary>
		/// Being public const, this value is compiled into any calling assembly.
		/// </summary>
		public const int WM_DepthOfFieldFusion = 0xA4A; //景深合成
		#endregion

		#region 景深合成dll的功能
		/// <summary>
		/// Cdecl must match the DLL's export, or the stack is left unbalanced after each call.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("cvHelper.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		extern private static int PlayCamera(int option);
		/// <summary>
		/// Takes a caller-supplied result pointer, unlike the two variants that return one.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("cvHelper.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		extern private static void multiFocusBandBlenderEx2(IntPtr inMat, IntPtr inMat2, IntPtr result, int option);
		[System.Runtime.InteropServices.DllImport("cvHelper.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		extern private static IntPtr multiFocusBandBlenderEx(IntPtr inMat, IntPtr inMat2, int option);
		/// <summary>
		/// Only this variant is public, so code outside this class calls it directly.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("cvHelper.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		extern public static IntPtr multiFocusBandBlenderEx3(IntPtr inMat, IntPtr inMat2, int option);
		/// <summary>
		/// 記憶體複製用
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		public static extern void CopyMemory(IntPtr destination, IntPtr source, uint length);
		#endregion
	}
}
