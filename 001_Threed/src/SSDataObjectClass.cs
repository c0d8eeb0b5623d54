/*
 * Declares the COM wrapper class for the control's data object, created from its class Guid. The
 * runtime forwards its four extern members to the COM object: clear, read data for a format
 * number, test for a format, and store a value.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport(), ClassInterface(((short)(0))), Guid("6B976286-3692-11D0-9B8A-0000C0F04C96")]
    
    public class SSDataObjectClass : object, ISSDataObject, SSDataObject
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        virtual public extern void Clear();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        virtual public extern object GetData([In()] short sFormat);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        virtual public extern bool GetFormat([In()] short sFormat);
        
        /// <summary>
        /// Both SetData arguments are optional VARIANTs, so either one may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        virtual public extern void SetData([MarshalAs(UnmanagedType.Struct), In(), Optional()] object vValue, [MarshalAs(UnmanagedType.Struct), In(), Optional()] object vFormat);
    }
}
