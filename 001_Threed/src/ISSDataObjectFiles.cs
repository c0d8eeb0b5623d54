/*
 * Declares a dual COM collection of file names that callers can add to, clear, remove from and
 * enumerate. It inherits IEnumerable so foreach works over it. Its own GetEnumerator, marked new,
 * replaces the inherited one.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("6B976285-3692-11D0-9B8A-0000C0F04C96")]
    public interface ISSDataObjectFiles : System.Collections.IEnumerable
    {
        
        #region ISSDataObjectFiles Members

        /// <summary>
        /// vIndex is an Optional VARIANT, so Add may be called with the file name alone.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In()][MarshalAs(UnmanagedType.BStr)] string bstrFilename, [In()][MarshalAs(UnmanagedType.Struct)] [Optional()] object vIndex);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()][MarshalAs(UnmanagedType.Struct)] object vIndex);

        /// <summary>
        /// -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the returned IEnumVARIANT
        /// as an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        #endregion
    }
}
