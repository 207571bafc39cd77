/*
 * Declares COM interop types for the ADOX catalog library, so that managed code can create a
 * database catalog, give a column its parent catalog, and read or set object owners through
 * late-bound IDispatch calls. Catalog and Column carry CoClass attributes, so in C# `new
 * Catalog()` or `new Column()` builds the matching CatalogClass or ColumnClass. The runtime
 * forwards the extern methods of those classes to the COM object by DispId. The enums supply the
 * integer constants these calls take.
 */
namespace ADOX {
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


	public enum ActionEnum
	{
		/// <summary>アクセス権を付与します</summary>
		adAccessGrant = 1,

		/// <summary>指定されたアクセス権に設定します</summary>
		adAccessSet = 2,

		/// <summary>アクセス権を拒否します</summary>
		adAccessDeny = 3,

		/// <summary>アクセス権を取り消します</summary>
		adAccessRevoke = 4,
	}


	/// <summary>
	/// These values reach COM as plain integers, and the sequence skips 3 and jumps to 4, so keep
	/// each number exactly as written rather than renumbering.
	/// </summary>
	public enum AllowNullsEnum
	{
		adIndexNullsAllow = 0,

		adIndexNullsDisallow = 1,

		adIndexNullsIgnore = 2,

		adIndexNullsIgnoreAny = 4,
	}


	public enum ColumnAttributesEnum
	{
		/// <summary>列の最大長は定数です。</summary>
		adColFixed = 1,

		/// <summary>列は null 値を付加することができます。</summary>
		adColNullable = 2,
	}



	/// <summary>
	/// The value -1 marks a provider-specific object. That is the case the optional ObjectTypeId
	/// argument of GetObjectOwner and SetObjectOwner exists to identify.
	/// </summary>
	public enum ObjectTypeEnum
	{
		adPermObjProviderSpecific = -1,

		adPermObjTable = 1,

		adPermObjColumn = 2,

		adPermObjDatabase = 3,

		adPermObjProcedure = 4,

		adPermObjView = 5,
	}


	/// <summary>
	/// Because this interface is dispatched through IDispatch, DispId 6, not the member's position,
	/// selects the COM member. It must agree with CatalogClass.Create.
	/// </summary>
	[ComImport]
	[Guid("00000603-0000-0010-8000-00AA006D2EA4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _Catalog
	{
		[DispId(6)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Create([In, MarshalAs(UnmanagedType.BStr)] string ConnectString);
	}


	[ComImport]
	[Guid("0000061C-0000-0010-8000-00AA006D2EA4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _Column
	{
	}


	[ComImport]
	[CoClass(typeof(CatalogClass))]
	[Guid("00000602-0000-0010-8000-00AA006D2EA4")]
	public interface Catalog : _Catalog
	{
	}


	/// <summary>
	/// As a ComImport class, its methods have no managed body. Each InternalCall extern is routed
	/// by the runtime to the COM object under its DispId.
	/// </summary>
	[Guid("00000602-0000-0010-8000-00AA006D2EA4")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[DefaultMember("Tables")]
	[ComImport]
	public class CatalogClass : _Catalog, Catalog
	{
		// Methods
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		public virtual extern void let_ActiveConnection([In, MarshalAs(UnmanagedType.Struct)] object pVal);
        /// <summary>
        /// The connect string is passed as a BSTR, and the VARIANT that comes back
        /// (UnmanagedType.Struct) arrives as a plain object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		[return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Create([In, MarshalAs(UnmanagedType.BStr)] string ConnectString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		[return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetObjectOwner([In, MarshalAs(UnmanagedType.BStr)] string ObjectName, [In] ObjectTypeEnum ObjectType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        /// <summary>
        /// ObjectTypeId is marked Optional, so callers may leave it out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void SetObjectOwner([In, MarshalAs(UnmanagedType.BStr)] string ObjectName, [In] ObjectTypeEnum ObjectType, [In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
	}


	[ComImport]
	[CoClass(typeof(ColumnClass))]
	[Guid("0000061B-0000-0010-8000-00AA006D2EA4")]
	[DefaultMember("Name")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	public interface Column : _Column
	{
	}

	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("0000061B-0000-0010-8000-00AA006D2EA4")]
	[DefaultMember("Name")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class ColumnClass : _Column, Column
	{
        /// <summary>
        /// Passes the owning catalog to the column as a COM interface pointer, using DispId 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		public virtual extern void let_ParentCatalog([In, MarshalAs(UnmanagedType.Interface)] Catalog ppvObject);
	}

}
