/*
 * Two independent helpers: a WPF converter that inverts a boolean in both binding directions, and
 * static routines that marshal a sequential struct to bytes and back through a temporary unmanaged
 * block that is freed before returning.
 */
using System;
using System.Windows.Data;
using System.Runtime.InteropServices;

namespace TalraVex.Converters
{
	public class BooleanNotToBool : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-bool value throws at the cast; ConvertBack is the same inversion, so a
			// two-way binding round-trips.
			return (bool)value ? false : true;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (bool)value ? false : true;
		}
	}


	public class TypeConvert
	{
		public static byte[] StructToBytes(object structObj)
		{
			int nSize = Marshal.SizeOf(structObj);
			byte[] bytesBuffer = new byte[nSize];
			IntPtr bufferIntPtr = Marshal.AllocHGlobal(nSize);
			Marshal.StructureToPtr(structObj, bufferIntPtr, false);
			Marshal.Copy(bufferIntPtr, bytesBuffer, 0, nSize);
			Marshal.FreeHGlobal(bufferIntPtr);
			return bytesBuffer;
		}

		/// <summary>
		/// Reads a struct from the start of the buffer; throws ArgumentException when the buffer is
		/// shorter than the struct's marshalled size.
		/// </summary>
		public static StructType ConverBytesToStruct<StructType>(byte[] bytesBuffer)
		{
			int nTransBytesLen = bytesBuffer.Length;
			int nStructLen = Marshal.SizeOf(typeof(StructType));
			if (nTransBytesLen < nStructLen)
				throw new ArgumentException("The buffer is shorter than the struct.", "bytesBuffer");
			// The whole buffer is copied, but PtrToStructure reads only the struct's size from its
			// start, so a 12-byte buffer with an 8-byte struct leaves the last 4 bytes unused.
			IntPtr intPtrTransData = Marshal.AllocHGlobal(bytesBuffer.Length);
			Marshal.Copy(bytesBuffer, 0, intPtrTransData, bytesBuffer.Length);
			StructType objsResult = (StructType)Marshal.PtrToStructure(intPtrTransData, typeof(StructType));
			Marshal.FreeHGlobal(intPtrTransData);
			return objsResult;
		}


	}
}
