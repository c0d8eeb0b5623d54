/*
 * Declares the COM wrapper class for a collection of file names. Entries are added at an optional
 * index, removed by index or cleared, and the collection can be enumerated from .NET.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport(), ClassInterface(((short)(0))), Guid("6B976284-3692-11D0-9B8A-0000C0F04C96")]
    
    public class SSDataObjectFilesClass : object, ISSDataObjectFiles, SSDataObjectFiles, System.Collections.IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        virtual public extern void Add([MarshalAs(UnmanagedType.BStr), In()] string bstrFilename, [MarshalAs(UnmanagedType.Struct), In(), Optional()] object vIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        virtual public extern void Clear();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        virtual public extern void Remove([MarshalAs(UnmanagedType.Struct), In()] object vIndex);
        
        /// <summary>
        /// DispId -4 marks the COM enumerator member. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the collection through
        /// System.Collections.IEnumerable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(((short)(64))), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler,"+
            " CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d5"+
            "0a3a")]
        virtual public extern System.Collections.IEnumerator GetEnumerator();
    }
}
