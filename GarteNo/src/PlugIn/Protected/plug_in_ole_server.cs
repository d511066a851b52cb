/*
 * Declares the COM IDispatch interface for late-bound calls, plus three native callback delegate
 * types using the platform's Winapi calling convention. The delegates take raw pointers and need
 * unsafe code. One delegate fills a float array for a StockField, one sets a named ATVar, and one
 * calls a named function with an ATVar argument array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace GarteNo.PlugIn.Protected;

[Guid("00020400-0000-0000-c000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDispatch
{
    /// <summary>
    /// Without PreserveSig, a failing HRESULT is thrown as an exception, and the trailing out
    /// parameter becomes the return value.
    /// </summary>
    int GetTypeInfoCount();

    ITypeInfo GetTypeInfo([MarshalAs(UnmanagedType.U4)] int index, [MarshalAs(UnmanagedType.U4)] int localeId);

    /// <summary>
    /// PreserveSig returns the raw HRESULT as an int instead of throwing, so callers must check it
    /// themselves.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetIdsOfNames(
        ref Guid interfaceId,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] names,
        int nameCount,
        int localeId,
        [MarshalAs(UnmanagedType.LPArray)] int[] dispIds);

    /// <summary>
    /// The result is a raw pointer: the caller owns the VARIANT memory it points to, or passes zero
    /// when no result is wanted.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int Invoke(
        int dispId,
        ref Guid interfaceId,
        [MarshalAs(UnmanagedType.U4)] int localeId,
        [MarshalAs(UnmanagedType.U4)] int flags,
        ref System.Runtime.InteropServices.ComTypes.DISPPARAMS parameters,
        nint result,
        ref System.Runtime.InteropServices.ComTypes.EXCEPINFO exceptionInfo,
        out int argumentError);
}

/// <summary>
/// SuppressUnmanagedCodeSecurity skips the runtime security stack walk on each call through these
/// delegates.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Winapi)]
internal unsafe delegate void GetStockArrayDelegate([In] float** values, [In] int* count, [In] StockField field);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Winapi)]
internal unsafe delegate void SetVariableDelegate([In] byte* name, [In] ATVar variable);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Winapi)]
internal unsafe delegate void CallFunctionAndSizeDelegate([In] ATVar* result, [In] int* count, [In] byte* name, [In] int argumentCount, [In] ATVar* arguments);
