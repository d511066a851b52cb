/*
 * Holds one tagged value: the Type tag says which field of Value is meaningful (float, string,
 * array, matrix or COM object). The struct is laid out sequentially with Pack=1, so its fields sit
 * in declaration order with no padding. Constructors turn .NET values into that pair. Strings and
 * byte arrays are copied into null-terminated memory from PlugIn.ABHost.Alloc, while arrays and
 * matrices keep the pointer they already hold. Each Get method checks the tag first and throws
 * InvalidCastException on a mismatch, quoting ToString so the message shows the actual type and
 * value.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace GarteNo
{
	/// <summary>
	/// <para>Value type that resembles the AFL variable type ATVar. It holds a float, a string, an array, a matrix or a COM object. Array values are of ATArray type, so they are not copied but referenced.</para>
	/// <para>IMPORTANT REMARKS ON USAGE</para>
	/// <para>* ATVar can be constructed from bool, int, long, float, double (also nullable), string, byte[], ATFloat, ATArray, ATMatrix and object values.</para>
	/// <para>* Values of ATVar are accessed using Get methods which throw InvalidCastException when the type of the held value is incorrect (GetFloat(), GetATFloat(), GetString(), GetArray(), GetMatrix(), GetObject()).</para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	[DebuggerStepThrough]
	[ComVisible(true)]
	public struct ATVar
	{
		/// <summary>
		/// True and Ok both hold float 1, and False and Fail both hold float 0, so == cannot tell
		/// them apart. None is the zeroed default struct.
		/// </summary>
		public static ATVar Null = new ATVar(ATFloat.Null);
		public static ATVar True = new ATVar(1f);
		public static ATVar False = new ATVar(0f);
		public static ATVar Ok = new ATVar(1f);
		public static ATVar Fail = new ATVar(0f);
		public static ATVar Zero = new ATVar(0);
		public static ATVar None = new ATVar();

		private const string TypeStr = "type:";
		private const string ValueStr = " value:";

		public ATVarType Type;
		public ATVarValue Value;

		public ATVar(bool b)
		{
			// Assigning a zeroed struct first meets the rule that a struct constructor must assign
			// every field; the following lines then set only Type and one Value field.
			this = new ATVar();
			Type = ATVarType.Float;
			Value.Float = b ? 1f : 0f;
		}
		public ATVar(bool? b)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			// A missing nullable value becomes ATFloat.Null rather than 0; the other nullable
			// constructors below follow the same rule.
			if (b == null)
				Value.Float = ATFloat.Null;
			else
				Value.Float = b.Value ? 1f : 0f;
		}
		public ATVar(int i)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			// Ints above 2^24 lose precision in float, e.g. 16777217 is stored as 16777216.
			Value.Float = i;
		}
		public ATVar(int? i)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			if(i == null)
				Value.Float = ATFloat.Null;
			else
				Value.Float = i.Value;
		}
		public ATVar(long l)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			Value.Float = l;
		}
		public ATVar(long? l)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			if (l == null)
				Value.Float = ATFloat.Null;
			else
				Value.Float = l.Value;
		}
		public ATVar(float f)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			Value.Float = f;
		}
		public ATVar(float? f)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			if (f == null)
				Value.Float = ATFloat.Null;
			else
				Value.Float = f.Value;
		}
		public ATVar(ATFloat f)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			Value.Float = f.Value;
		}
		public ATVar(double d)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			// Narrowing to float rounds to about seven significant digits, and doubles beyond
			// float range become infinity.
			Value.Float = (float)d;
		}
		public ATVar(double? d)
		{
			this = new ATVar();
			Type = ATVarType.Float;
			if (d == null)
				Value.Float = ATFloat.Null;
			else
				Value.Float = (float)d.Value;
		}
		public ATVar(string s)
		{
			this = new ATVar();
			// A null string throws instead of becoming ATFloat.Null, unlike the object
			// constructor.
			if (s == null)
				throw new System.InvalidCastException("Conversion to ATVar failed. No string value exists to set ATVar string value.");
			Type = ATVarType.String;
			SetString(s);
		}
		public unsafe ATVar(byte[] b)
		{
			this = new ATVar();
			if (b == null)
				throw new System.InvalidCastException("Conversion to ATVar failed. No byte[] value exists to set ATVar string value.");
			Type = ATVarType.String;
			// Bytes are copied as they are, with no character encoding, into a block one byte
			// longer than the input; for 3 bytes, indices 0–2 get the data and index 3 gets the
			// terminating zero.
			byte* strPtr = (byte*)PlugIn.ABHost.Alloc((uint)(b.Length + 1)).ToPointer();
			int i;
			for (i = 0; i < b.Length; i++)
			{
				strPtr[i] = b[i];
			}
			strPtr[i] = 0;
			Value.String = strPtr;
		}
		public unsafe ATVar(ATArray a)
		{
			this = new ATVar();
			// Casting to object forces a plain reference check, so any == operator defined on
			// ATArray is not used here.
			if ((object)a == null)
				throw new System.InvalidCastException("Conversion to ATVar failed. No ATArray value exists to set ATVar array value.");
			Type = ATVarType.Array;
			// Only the array's pointer is stored, so this ATVar and the ATArray share the same
			// data.
			Value.Array = a.array;
		}
		public unsafe ATVar(ATArray a, bool allowNull)
		{
			this = new ATVar();
			if ((object)a == null)
			{
				// With allowNull set, a null array becomes the float value ATFloat.Null instead of
				// an exception.
				if (allowNull)
				{
					Type = ATVarType.Float;
					Value.Float = ATFloat.Null;
				}
				else
					throw new System.InvalidCastException("Conversion to ATVar failed. No ATArray value exists to set ATVar array value.");
			}
			else
			{
				Type = ATVarType.Array;
				Value.Array = a.array;
			}
		}
		public unsafe ATVar(object o)
		{
			this = new ATVar();
			if (o == null)
			{
				Type = ATVarType.Float;
				Value.Float = ATFloat.Null;
			}
			else
			{
				// Checks run in order and the first match wins. Boxed types not listed, such as
				// short or decimal, reach the final throw even though they are numeric.
				if (o is float)
				{
					Type = ATVarType.Float;
					Value.Float = (float)o;
				}
				else if (o is ATArray)
				{
					Type = ATVarType.Array;
					Value.Array = ((ATArray)o).array;
				}
				else if (o is string)
				{
					Type = ATVarType.String;
					SetString((string)o);
				}
				else if (o is Enum)
				{
					Type = ATVarType.Float;
					// Convert.ToInt32 throws OverflowException for an enum whose value lies
					// outside int range.
					Value.Float = Convert.ToInt32((Enum)o);
				}
				else if (o is double)
				{
					Type = ATVarType.Float;
					Value.Float = (float)(double)o;
				}
				else if (o is int)
				{
					Type = ATVarType.Float;
					Value.Float = (int)o;
				}
				else if (o is long)
				{
					Type = ATVarType.Float;
					Value.Float = (long)o;
				}
				else if (o is bool)
				{
					Type = ATVarType.Float;
					Value.Float = (bool)o ? 1 : 0;
				}
				else if (o.GetType().IsCOMObject)
				{
					Type = ATVarType.Object;
					try
					{
						// The COM object is stored as its IDispatch pointer, and a failure to
						// obtain one is rethrown as InvalidCastException with the original as
						// inner exception.
						Value.Object = Marshal.GetIDispatchForObject(o);
					}
					catch (Exception ex)
					{
						throw new System.InvalidCastException("Only COM objects (IDispatch) can be used to set ATVar object values.", ex);
					}
				}
				else
					throw new System.InvalidCastException("ATVar(object) constructor does not accept "+o.GetType().FullName
						+". Try casting it to some value type (e.g: float) first.");
			}
		}
		public unsafe ATVar(ATMatrix m)
		{
			this = new ATVar();
			if (m == null)
				throw new System.InvalidCastException("Conversion to ATVar failed. No ATMatrix value exists to set ATVar array value.");
			Type = ATVarType.Matrix;
			Value.Matrix = m.matrix;
		}

		public float GetFloat()
		{
			if(Type == ATVarType.Float)
				return Value.Float;
			else
				throw new System.InvalidCastException("ATVar conversion error. No float value is present (" + this.ToString() + ").");
		}
		public ATFloat GetATFloat()
		{
			if (Type == ATVarType.Float)
				return new ATFloat(Value.Float);
			else
				throw new System.InvalidCastException("ATVar conversion error. No float value is present (" + this.ToString() + ").");
		}
		public unsafe string GetString()
		{
			if (Type == ATVarType.String)
				return PlugIn.Protected.PlugInHost.PtrToString(Value.String);
			else
				throw new System.InvalidCastException("ATVar conversion error. No string value is present (" + this.ToString() + ").");
		}
		public unsafe ATArray GetArray()
		{
			// The element count comes from PlugIn.ABHost.GetArraySize(), not from the stored
			// value; the internal overload below takes it from the caller instead.
			if(Type == ATVarType.Array)
				return new ATArray(Value.Array, PlugIn.ABHost.GetArraySize());
			else
				throw new System.InvalidCastException("ATVar conversion error. No array value is present (" + this.ToString() + ").");
		}
		//length is the array size
		internal unsafe ATArray GetArray(int length)
		{
			if(Type == ATVarType.Array)
				return new ATArray(Value.Array, length);
			else
				throw new System.InvalidCastException("ATVar conversion error. No array value is present (" + this.ToString() + ").");
		}
		//allow upscale allows to scale scalar to the size of AB array
		public unsafe ATArray GetArray(bool allowUpScale)
		{
			// Without allowUpScale a float value throws here; with it, a float never reaches the
			// array branch.
			if (allowUpScale && Type == ATVarType.Float)
				 return new ATArray(Value.Float);
			else if (Type == ATVarType.Array)
				return new ATArray(Value.Array, PlugIn.ABHost.GetArraySize());
			else
				throw new System.InvalidCastException("ATVar conversion error. No float or array value is present (" + this.ToString() + ").");
		}
		public object GetObject()
		{
			if(Type == ATVarType.Object)
			{
				// A zero pointer yields null instead of calling Marshal.GetObjectForIUnknown.
				if (Value.Object == IntPtr.Zero)
					return null;
				else
					return Marshal.GetObjectForIUnknown(Value.Object);
			}
			else
				throw new System.InvalidCastException("ATVar conversion error. No object value is present (" + this.ToString() + ").");
		}
		public unsafe ATMatrix GetMatrix()
		{
			if(Type == ATVarType.Matrix) 
				return new ATMatrix(Value.Matrix); 
			else
				throw new System.InvalidCastException("ATVar conversion error. No matrix value is present (" + this.ToString() + ").");
		}

		/// <summary>
		/// These use the ValueType defaults, which compare field contents, so Equals is separate
		/// from the == operator below.
		/// </summary>
		public override bool Equals(object obj)
		{
			return base.Equals (obj);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		public override string ToString()
		{
			switch(Type)
			{
				case ATVarType.None:
					return TypeStr + ATVarTypeToStr();
				case ATVarType.Float:
					return TypeStr + ATVarTypeToStr() + ValueStr + ((ATFloat)Value.Float).ToString();
				case ATVarType.String:
					unsafe
					{
						// The buffer address is printed by reading the same storage through the
						// Object field.
						return TypeStr + ATVarTypeToStr() + ValueStr +
							"addr: 0x" + ((IntPtr)Value.Object).ToString("x") + " -> '" + GetString() + "'";
					}
				case ATVarType.Array:
					// Formatting an array goes through GetArray(), so it depends on the host's
					// current array size.
					return TypeStr + ATVarTypeToStr() + ValueStr + GetArray().ToString();
				case ATVarType.Matrix:
					return TypeStr + ATVarTypeToStr() + ValueStr + GetMatrix().ToString();
				default:
					// Object values and tags with no case of their own show only their pointer
					// address.
					unsafe { return TypeStr + ATVarTypeToStr() + ValueStr + "addr: 0x" + ((IntPtr)Value.Object).ToString("x"); }
			}
		}

		public static unsafe bool operator == (ATVar a, ATVar b)
		{
			// Values are equal only when their tags match and their Array fields hold the same
			// pointer; != returns the exact negation.
			if (a.Type == b.Type && a.Value.Array == b.Value.Array) //compare unions (value.object)
				return true;
			else
				return false;
		}
		public static unsafe bool operator != (ATVar a, ATVar b)
		{
			if (a.Type == b.Type && a.Value.Array == b.Value.Array) //compare unions (value.object)
				return false;
			else
				return true;
		}

		private unsafe void SetString(string s)
		{
		    int i;
			// The buffer holds the encoded byte count, which can exceed s.Length when charSet uses
			// several bytes per character; one more byte is allocated for the terminating zero.
			byte[] buffer = PlugIn.Protected.PlugInHost.charSet.GetBytes(s);
            byte* strPtr = (byte*)PlugIn.ABHost.Alloc((uint)(buffer.Length + 1)).ToPointer();
            for (i = 0; i < buffer.Length; i++)
				strPtr[i] = buffer[i];
			strPtr[i] = 0;
			Value.String = strPtr;
		}

		private string ATVarTypeToStr()
		{
			// These names feed ToString; a tag outside the listed cases prints as "Unknown".
			switch (Type)
			{
				case ATVarType.None:
					return "None";
				case ATVarType.Float:
					return "Float";
				case ATVarType.String:
					return "String";
				case ATVarType.Array:
					return "Array";
				case ATVarType.Object:
					return "Object";
				case ATVarType.Matrix:
					return "Matrix";
				default:
					return "Unknown";
			}
		}
	}
}
