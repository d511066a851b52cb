// Stand-in for the native charting host: the two function tables it hands to GarteNo.dll (array
// memory and arithmetic at the bar count of the loaded bars, variables, calls of built-ins).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using GarteNo;

namespace GarteNoHost
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void SizeFn(int* size);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void VarGetFn(ATVar* result, byte* name);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void VarSetFn(byte* name, ATVar value);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void CallFn(ATVar* result, byte* name, int argNum, ATVar* args);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void CallSizeFn(ATVar* result, int* count, byte* name, int argNum, ATVar* args);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void StockFn(float** values, int* count, StockField field);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void ResultFn(ATVar* result);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void AllocFn(void** result, uint size);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void FreeFn(void* memory);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void DateTimesFn(ATDateTime** array, int* length);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void NewFn(float** array, int* length);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void NewFillFn(float** array, int* length, float value);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void NewCopyFn(float** array, int* length, float* source);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void FillFn(float value, float** result, int length);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void UnaryFn(float* a, float** result, int length);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void BinaryFn(float* a, float* b, float** result, int length);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)] unsafe delegate void ScalarFn(float* a, float f, float** result, int length);

	static unsafe class HostFunctions
	{
		public const float Null = -1e10f;

		/// <summary>Formula variables of the current run; static variables of the process.</summary>
		public static readonly Dictionary<string, ATVar> Variables = new Dictionary<string, ATVar>(StringComparer.OrdinalIgnoreCase);
		public static readonly Dictionary<string, ATVar> StaticVariables = new Dictionary<string, ATVar>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Delegates whose function pointers the plug-in holds.</summary>
		private static readonly List<Delegate> alive = new List<Delegate>();

		public static int BarCount
		{
			get { return Chart.Bars.Count; }
		}

		/// <summary>
		/// Builds the host function table (13 entries) and the array function table (34 entries).
		/// </summary>
		public static void BuildTables(out IntPtr functions, out IntPtr arrayFunctions)
		{
			Delegate[] host =
			{
				new SizeFn(size => *size = BarCount),
				new StockFn((values, count, field) => { *values = Copy(Chart.Field((int)field)); *count = BarCount; }),
				new VarGetFn((result, name) => { ATVar v; *result = Variables.TryGetValue(Text(name), out v) ? v : default(ATVar); }),
				new VarSetFn((name, value) => Variables[Text(name)] = Keep(value)),
				new CallFn((result, name, argNum, args) => *result = Builtins.Call(Text(name), Args(argNum, args))),
				new CallSizeFn((result, count, name, argNum, args) => { *result = Builtins.Call(Text(name), Args(argNum, args)); *count = BarCount; }),
				new ResultFn(result => { *result = default(ATVar); result->Type = ATVarType.Array; result->Value.Array = NewArray(Null); }),
				new AllocFn((result, size) => *result = Marshal.AllocHGlobal((int)Math.Max(1u, size)).ToPointer()),
				new FreeFn(memory => Marshal.FreeHGlobal(new IntPtr(memory))),
				new DateTimesFn((array, length) => *array = DateTimes(length)),
				new NewFn((array, length) => { *array = NewArray(Null); *length = BarCount; }),
				new NewFillFn((array, length, value) => { *array = NewArray(value); *length = BarCount; }),
				new NewCopyFn((array, length, source) => { *array = Copy(source); *length = BarCount; }),
			};
			Delegate[] arrays =
			{
				new FillFn((value, result, length) => { float* r = Result(result, length); for (int i = 0; i < length; i++) r[i] = value; }),
				Unary(x => x),
				Binary((x, y) => Arith(x, y, x + y)),
				Binary((x, y) => Arith(x, y, x - y)),
				Binary((x, y) => Arith(x, y, x * y)),
				Binary((x, y) => Arith(x, y, x / y)),
				Scalar((x, f) => Arith(x, f, x + f)),
				Scalar((x, f) => Arith(x, f, x - f)),
				Scalar((x, f) => Arith(x, f, f - x)),
				Scalar((x, f) => Arith(x, f, x * f)),
				Scalar((x, f) => Arith(x, f, x / f)),
				Scalar((x, f) => Arith(x, f, f / x)),
				Binary((x, y) => Bool(x < y)),
				Binary((x, y) => Bool(x <= y)),
				Binary((x, y) => Bool(x > y)),
				Binary((x, y) => Bool(x >= y)),
				Binary((x, y) => Bool(x == y)),
				Binary((x, y) => Bool(x != y)),
				Scalar((x, f) => Bool(x < f)),
				Scalar((x, f) => Bool(x <= f)),
				Scalar((x, f) => Bool(f < x)),
				Scalar((x, f) => Bool(f <= x)),
				Scalar((x, f) => Bool(x == f)),
				Scalar((x, f) => Bool(x != f)),
				Scalar((x, f) => Bool(x > f)),
				Scalar((x, f) => Bool(x >= f)),
				Scalar((x, f) => Bool(f > x)),
				Scalar((x, f) => Bool(f >= x)),
				Binary((x, y) => Bool(IsTrue(x) && IsTrue(y))),
				Binary((x, y) => Bool(IsTrue(x) || IsTrue(y))),
				Unary(x => Bool(!IsTrue(x))),
				Unary(x => Bool(IsTrue(x))),
				Scalar((x, f) => x == Null || float.IsNaN(x) ? f : x),
				Unary(x => x == Null ? Null : Math.Abs(x)),
			};
			functions = Table(host, "HostFunctionTable");
			arrayFunctions = Table(arrays, "ArrayFunctionTable");
		}

		/// <summary>
		/// Lays the functions out in the order of the SDK's table. Each function pointer is made
		/// from a delegate of the type the SDK binds that slot to, so that Mono, which hands back
		/// the original delegate for a pointer it made, gives the SDK a delegate it can use.
		/// </summary>
		private static IntPtr Table(Delegate[] entries, string tableType)
		{
			FieldInfo[] slots = Program.SdkType(tableType).GetFields();
			Type interop = Program.SdkType("DotNetHostInterop");
			IntPtr table = Marshal.AllocHGlobal(entries.Length * IntPtr.Size);
			for (int i = 0; i < entries.Length; i++)
			{
				Type type = interop.GetField(slots[i].Name, BindingFlags.NonPublic | BindingFlags.Static).FieldType;
				Marshal.WriteIntPtr(table, i * IntPtr.Size, Pointer(Delegate.CreateDelegate(type, entries[i].Target, entries[i].Method)));
			}
			return table;
		}

		public static IntPtr Pointer(Delegate d)
		{
			alive.Add(d);
			return Marshal.GetFunctionPointerForDelegate(d);
		}

		private static UnaryFn Unary(Func<float, float> op)
		{
			return (a, result, length) => { float* r = Result(result, length); for (int i = 0; i < length; i++) r[i] = op(a[i]); };
		}

		private static BinaryFn Binary(Func<float, float, float> op)
		{
			return (a, b, result, length) => { float* r = Result(result, length); for (int i = 0; i < length; i++) r[i] = op(a[i], b[i]); };
		}

		private static ScalarFn Scalar(Func<float, float, float> op)
		{
			return (a, f, result, length) => { float* r = Result(result, length); for (int i = 0; i < length; i++) r[i] = op(a[i], f); };
		}

		/// <summary>
		/// The routine writes in place when *result points at a buffer; otherwise it gets a new one.
		/// </summary>
		private static float* Result(float** result, int length)
		{
			if (*result == null)
				*result = (float*)Marshal.AllocHGlobal(Math.Max(1, length) * sizeof(float));
			return *result;
		}

		private static float Arith(float x, float y, float value)
		{
			return x == Null || y == Null ? Null : value;
		}

		private static float Bool(bool b)
		{
			return b ? 1f : 0f;
		}

		public static bool IsTrue(float x)
		{
			return x != 0 && x != Null && !float.IsNaN(x);
		}

		public static float* NewArray(float value)
		{
			float* array = (float*)Marshal.AllocHGlobal(Math.Max(1, BarCount) * sizeof(float));
			for (int i = 0; i < BarCount; i++)
				array[i] = value;
			return array;
		}

		public static float* Copy(float* source)
		{
			float* array = NewArray(Null);
			for (int i = 0; i < BarCount; i++)
				array[i] = source[i];
			return array;
		}

		public static float* Copy(IList<float> source)
		{
			float* array = NewArray(Null);
			for (int i = 0; i < BarCount; i++)
				array[i] = source[i];
			return array;
		}

		private static ATDateTime* DateTimes(int* length)
		{
			ATDateTime* array = (ATDateTime*)Marshal.AllocHGlobal(Math.Max(1, BarCount) * sizeof(ATDateTime));
			for (int i = 0; i < BarCount; i++)
				array[i] = new ATDateTime(Chart.Bars[i].Time);
			*length = BarCount;
			return array;
		}

		/// <summary>
		/// A copy of a value that the host keeps: arrays and strings get memory of their own.
		/// </summary>
		public static ATVar Keep(ATVar value)
		{
			if (value.Type == ATVarType.Array)
				value.Value.Array = Copy(value.Value.Array);
			else if (value.Type == ATVarType.String)
				value.Value.String = String(Text(value.Value.String));
			return value;
		}

		private static ATVar[] Args(int argNum, ATVar* args)
		{
			ATVar[] result = new ATVar[argNum];
			for (int i = 0; i < argNum; i++)
				result[i] = args[i];
			return result;
		}

		public static string Text(byte* text)
		{
			return Marshal.PtrToStringAnsi(new IntPtr(text));
		}

		public static byte* String(string s)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			byte* text = (byte*)Marshal.AllocHGlobal(bytes.Length + 1);
			Marshal.Copy(bytes, 0, new IntPtr(text), bytes.Length);
			text[bytes.Length] = 0;
			return text;
		}
	}
}
