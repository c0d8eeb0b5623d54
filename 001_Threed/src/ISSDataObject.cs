/*
 * Declares a dual, non-extensible COM data object interface with DispIds 1 to 4, called through
 * its vtable in declaration order. Values go in through SetData as VARIANTs and come out of
 * GetData by a short format code. GetFormat returns a bool for a given code.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("6B976287-3692-11D0-9B8A-0000C0F04C96")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface ISSDataObject
    {
        
        #region ISSDataObject Members

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetData([In()] short sFormat);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetFormat([In()] short sFormat);

        /// <summary>
        /// Both arguments are Optional VARIANTs, so either can be omitted.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetData([In()][MarshalAs(UnmanagedType.Struct)][Optional()] object vValue, [In()][MarshalAs(UnmanagedType.Struct)][Optional()] object vFormat);

        #endregion
    }
}
