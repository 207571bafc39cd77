/*
 * Finds plugin types in an assembly, a single file or a directory, and can also create instances
 * of them. A type qualifies when it is a public, non-abstract class with a public parameterless
 * constructor, implements an interface whose full name equals that of TPlugin, and, when these
 * filters are given, carries attType and has the GUID guid. Every overload ends in
 * LoadPluginType(Type, Assembly, Guid). The path overloads load the file with Assembly.LoadFile,
 * the directory overloads scan *.exe files and then *.dll files, and CreatePluginInstance invokes
 * each found constructor. A null attType or Guid.Empty turns the matching filter off.
 */
namespace DorteRa.Core
{
	using System;
    using System.Collections.Generic;
    using System.IO;
	using System.Linq;
    using System.Reflection;

	/// <summary>
	/// プラグインローダー,プラグインの読み込み
	/// </summary>
	/// <typeparam name="TPlugin">プラグインの型</typeparam>
	public class PluginLoader<TPlugin>
		where TPlugin : class
	{
		#region Load

		/// <summary>
		/// プラグインの型をアセンブリから読み込みます
		/// </summary>
		/// <param name="attType">属性の型 nullの時は属性で絞り込まない</param>
		/// <param name="assembly">アセンブリ</param>
		/// <param name="guid">アダオンのＵＩＤ</param>
		/// <returns>読み込んだプラグインタイプ</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="assembly"/>がヌル参照</exception>
		public static Type[] LoadPluginType(Type attType, Assembly assembly, Guid guid)
		{
			// 変数初期化
            if (assembly == null)
			{
				// Only a null assembly throws. Every later failure either yields an empty array or
				// propagates from reflection.
				throw new ArgumentNullException("assembly");
			}

            // GetInterface(string) searches interfaces only, so TPlugin must be an interface for
            // any type to qualify. Matching is by name, so an interface with the same full name
            // from another assembly also matches here.
            string pluginFullName = typeof(TPlugin).FullName;
			List<Type> pluginTypeList = new List<Type>();
            // With Guid.Empty every type passes this filter. With any other value, only types
            // whose Type.GUID equals guid are kept.
            bool filterByGuid = (guid != Guid.Empty);

            // 読み込み
            try
			{
				// GetTypes throws ReflectionTypeLoadException if any single type in the assembly
				// cannot be loaded. That exception is handled below.
				foreach (var type in assembly.GetTypes())
                {
					// クラスかつInterfaceを継承している場合
					if (type.IsClass && type.IsPublic &&
                        type.IsAbstract == false &&
						type.GetInterface(pluginFullName) != null)
                    {
						// コンストラクタ探し
						ConstructorInfo constructor = type.GetConstructor(new Type[] { });
                        // GetConstructor with an empty array finds only a public parameterless
                        // instance constructor. Classes without one are skipped, which lets
                        // CreatePluginInstance call it with no arguments.
                        if (constructor != null)
						{
							// ユニークアダオ識別用判定
							if (filterByGuid)
                            {
                                if (type.GUID != guid)
                                {
                                    // The GUID filter runs before the attribute filter, and a
                                    // mismatch on either drops the type.
                                    continue;
                                }
                            }

							// 属性を持っていない場合
							if ((attType != null) && (type.GetCustomAttributes(attType, false).Length == 0))
							{
								// The attribute is looked up with inherit set to false, so an
								// attType placed only on a base class does not count.
								continue;
							}

							// 条件言い回ったら値を突っ込む
							pluginTypeList.Add(type);
						}
					}
				}
			}
			catch (ReflectionTypeLoadException)
			{
				// A single type that cannot load discards every match already found in this
				// assembly, and the caller receives an empty array rather than a partial one.
				return new Type[] { };
			}

			// Types come back in the order GetTypes returned them.
			return pluginTypeList.ToArray();
		}

		/// <summary>
		/// プラグインの型をアセンブリから読み込みます
		/// </summary>
		/// <param name="attType">属性の型 nullの時は属性で絞り込まない</param>
		/// <param name="assembly">アセンブリ</param>
		/// <returns>読み込んだプラグインタイプ</returns>
		public static Type[] LoadPluginType(Type attType, Assembly assembly)
		{
			// Same search with the GUID filter turned off.
			return PluginLoader<TPlugin>.LoadPluginType(attType, assembly, Guid.Empty);
		}

		#region T as type Load

		/// <summary>
		/// プラグインの型をアセンブリから読み込みます
		/// </summary>
		/// <param name="assembly">アセンブリ</param>
		/// <param name="guid">アダオンのＵＩＤ</param>
		/// <returns>読み込んだプラグインタイプ</returns>
		public static Type[] LoadPluginType(Assembly assembly, Guid guid)
		{
			// A null attType turns the attribute filter off.
			return PluginLoader<TPlugin>.LoadPluginType(null, assembly, guid);
		}

		/// <summary>
		/// プラグインの型をアセンブリから読み込みます
		/// </summary>
		/// <param name="assembly">アセンブリ</param>
		/// <returns>読み込んだプラグインタイプ</returns>
		public static Type[] LoadPluginType(Assembly assembly)
		{
			return PluginLoader<TPlugin>.LoadPluginType(assembly, Guid.Empty);
		}

		#endregion

		/// <summary>
		/// プラグインの型を.NETDLLから読み込みます
		/// </summary>
		/// <param name="attType"></param>
		/// <param name="dllPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static Type[] LoadPluginType(Type attType, string dllPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dllPath))
			{
				// Only a null or empty path throws here. A path to a missing file gets as far as
				// LoadFile.
				throw new ArgumentNullException("dllPath");
			}

			// 読み込み
			try
			{
				// LoadFile loads from this exact path. A file that is not a .NET assembly throws
				// BadImageFormatException, which is caught below and yields an empty array. Other
				// exceptions, such as FileNotFoundException or FileLoadException, propagate to the
				// caller.
				Assembly assembly = Assembly.LoadFile(dllPath);

				// アセンブリが存在した場合
				if (assembly != null)
				{
					return PluginLoader<TPlugin>.LoadPluginType(attType, assembly, guid);
				}
			}
			catch (BadImageFormatException)
			{
			}

			// 読み込めなかった場合は空を返す
			return new Type[] { };
		}

		/// <summary>
		/// プラグインの型を.NETDLLから読み込みます
		/// </summary>
		/// <param name="attType"></param>
		/// <param name="dllPath"></param>
		/// <returns></returns>
		public static Type[] LoadPluginType(Type attType, string dllPath)
		{
			return PluginLoader<TPlugin>.LoadPluginType(attType, dllPath, Guid.Empty);
		}

		#region T as type Load

		/// <summary>
		/// プラグインの型を.NETDLLから読み込みます
		/// </summary>
		/// <param name="dllPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static Type[] LoadPluginType(string dllPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dllPath))
			{
				// This overload follows the same path as the attType version, but without
				// attribute filtering.
				throw new ArgumentNullException("dllPath");
			}

			// 読み込み
			try
			{
				Assembly assembly = Assembly.LoadFile(dllPath);

				// アセンブリが存在した場合
				if (assembly != null)
				{
					return PluginLoader<TPlugin>.LoadPluginType(assembly, guid);
				}
			}
			catch (BadImageFormatException)
			{
			}

			// 読み込めなかった場合は空を返す
			return new Type[] { };
		}

		/// <summary>
		/// プラグインの型を.NETDLLから読み込みます
		/// </summary>
		/// <param name="dllPath"></param>
		/// <returns></returns>
		public static Type[] LoadPluginType(string dllPath)
		{
			return PluginLoader<TPlugin>.LoadPluginType(dllPath, Guid.Empty);
		}

		#endregion

		/// <summary>
		/// プラグインの型をディレクトリから読み込みます
		/// </summary>
		/// <param name="attType"></param>
		/// <param name="dirPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static Type[] LoadPluginTypeDirectory(Type attType, string dirPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dirPath))
			{
				// Directory.GetFiles throws if dirPath does not exist. That exception is not
				// caught and reaches the caller.
				throw new ArgumentNullException("dirPath");
			}

			// 読み込んだ値
			List<Type> pluginTypeList = new List<Type>();

			// 値分回す
			// exe
			foreach (string file in Directory.GetFiles(dirPath, "*.exe"))
			{
				// Executables are scanned before DLLs, so types from .exe files come first in the
				// result. Files that are not assemblies contribute nothing.
				pluginTypeList.AddRange(PluginLoader<TPlugin>.LoadPluginType(attType, file, guid));
			}

			// dll
			foreach (string file in Directory.GetFiles(dirPath, "*.dll"))
			{
				// Each file is loaded separately, so the result holds one entry for each
				// qualifying type in each file.
				pluginTypeList.AddRange(PluginLoader<TPlugin>.LoadPluginType(attType, file, guid));
			}

			// 値をリターン
			return pluginTypeList.ToArray();
		}

		/// <summary>
		/// プラグインの型をディレクトリから読み込みます
		/// </summary>
		/// <param name="attType">属性の型</param>
		/// <param name="dirPath">ディレクトリパス</param>
		/// <returns>読み込んだプラグインタイプ</returns>
		public static Type[] LoadPluginTypeDirectory(Type attType, string dirPath)
		{
			return PluginLoader<TPlugin>.LoadPluginTypeDirectory(attType, dirPath, Guid.Empty);
		}

		#region T as type Load

		/// <summary>
		/// プラグインの型をディレクトリから読み込みます
		/// </summary>
		/// <param name="dirPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static Type[] LoadPluginTypeDirectory(string dirPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dirPath))
			{
				// This is the directory scan without attribute filtering, in the same exe-then-dll
				// order.
				throw new ArgumentNullException("dirPath");
			}

			// 読み込んだ値
			List<Type> pluginTypeList = new List<Type>();

			// 値分回す
			// exe
			foreach (string file in Directory.GetFiles(dirPath, "*.exe"))
			{
				pluginTypeList.AddRange(PluginLoader<TPlugin>.LoadPluginType(file, guid));
			}

			// dll
			foreach (string file in Directory.GetFiles(dirPath, "*.dll"))
			{
				pluginTypeList.AddRange(PluginLoader<TPlugin>.LoadPluginType(file, guid));
			}

			// 値をリターン
			return pluginTypeList.ToArray();
		}

		/// <summary>
		/// プラグインの型をディレクトリから読み込みます
		/// </summary>
		/// <param name="dirPath">ディレクトリパス</param>
		/// <returns>読み込んだプラグインタイプ</returns>
		public static Type[] LoadPluginTypeDirectory(string dirPath)
		{
			return PluginLoader<TPlugin>.LoadPluginTypeDirectory(dirPath, Guid.Empty);
		}

		#endregion

		#endregion


		#region CreatePluginInstance

		/// <summary>
		/// プラグインのインスタンスをアセンブリから作成します
		/// </summary>
		/// <param name="attType">属性の型</param>
		/// <param name="assembly">アセンブリ</param>
		/// <param name="guid">アダオンのＵＩＤ</param>
		/// <returns>読み込んだプラグインのインスタンス</returns>
		public static TPlugin[] CreatePluginInstance(Type attType, Assembly assembly, Guid guid)
		{
			if (assembly == null)
			{
				// The assembly is checked here as well, before LoadPluginType is called, so the
				// exception names this method's own argument.
				throw new ArgumentNullException("assembly");
			}

			// 戻り値
			List<TPlugin> pluginsInstanceList = new List<TPlugin>();

			// 読み込んだ型の配列
			Type[] pluginsType = PluginLoader<TPlugin>.LoadPluginType(attType, assembly, guid);

			// 型分回す
			foreach (Type type in pluginsType)
			{
				// コンストラクタ実行
				ConstructorInfo constructor = type.GetConstructor(new Type[] { });
				// LoadPluginType only returns types that have this constructor, so the lookup here
				// finds the same public parameterless constructor again.
				if (constructor != null)
				{
					try
					{
						// Invoke wraps any exception from the plugin's constructor in a
						// TargetInvocationException.
						object instance = constructor.Invoke(new object[] { });
						// The `as` cast gives null for a type matched through a same-named
						// interface that is not TPlugin itself. Such a type is dropped without an
						// error.
						TPlugin plugin = instance as TPlugin;
						if (plugin != null)
						{
							pluginsInstanceList.Add(plugin);
						}
					}
					catch (TargetInvocationException err)
					{
						// The plugin's own exception is rethrown, which ends the loop. Instances
						// already created in this call are not returned.
						throw err.InnerException;
					}
				}
			}

			// 値をリターン
			return pluginsInstanceList.ToArray();
		}

        /// <summary>
        /// プラグインのインスタンスをアセンブリから作成します
        /// </summary>
        /// <param name="attType">属性の型</param>
        /// <param name="assembly">アセンブリ</param>
        /// <returns>読み込んだプラグインのインスタンス</returns>
        public static TPlugin[] CreatePluginInstance(Type attType, Assembly assembly)
		{
            // Same creation with the GUID filter turned off.
            return PluginLoader<TPlugin>.CreatePluginInstance(attType, assembly, Guid.Empty);
		}

        #region T as type Load

        /// <summary>
        /// プラグインのインスタンスをアセンブリから作成します
        /// </summary>
        /// <param name="assembly">アセンブリ</param>
        /// <param name="guid">アダオンのＵＩＤ</param>
        /// <returns>読み込んだプラグインのインスタンス</returns>
        public static TPlugin[] CreatePluginInstance(Assembly assembly, Guid guid)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}

			// 戻り値
			List<TPlugin> pluginsInstanceList = new List<TPlugin>();

			// 読み込んだ型の配列
			Type[] pluginsType = PluginLoader<TPlugin>.LoadPluginType(assembly, guid);

			// 型分回す
			foreach (Type type in pluginsType)
			{
				// コンストラクタ実行
				ConstructorInfo constructor = type.GetConstructor(new Type[] { });
				if (constructor != null)
				{
					try
					{
						// This is the same construct-and-cast step as the attType overload, so a
						// same-named foreign interface is skipped in the same way.
						TPlugin plugin = constructor.Invoke(new object[] { }) as TPlugin;
						if (plugin != null)
						{
							pluginsInstanceList.Add(plugin);
						}
					}
					catch (TargetInvocationException err)
					{
						// A failing constructor stops creation for the whole assembly, as in the
						// attType overload.
						throw err.InnerException;
					}
				}
			}

			// 値をリターン
			return pluginsInstanceList.ToArray();
		}

        /// <summary>
        /// プラグインのインスタンスをアセンブリから作成します
        /// </summary>
        /// <param name="assembly">アセンブリ</param>
        /// <returns>読み込んだプラグインのインスタンス</returns>
        public static TPlugin[] CreatePluginInstance(Assembly assembly)
		{
            return CreatePluginInstance(assembly, Guid.Empty);
		}

        #endregion

        /// <summary>
		/// プラグインのインスタンスをDLLから作成します
		/// </summary>
		/// <param name="attType"></param>
		/// <param name="dllPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		/// <remarks>アセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstance(Type attType, string dllPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dllPath))
			{
				throw new ArgumentNullException("dllPath");
			}

			// 読み込み
			try
			{
				// The catch below also covers the CreatePluginInstance call. A plugin constructor
				// that throws BadImageFormatException therefore also ends in an empty array
				// instead of propagating.
				Assembly assembly = Assembly.LoadFile(dllPath);

				// アセンブリが存在した場合
				if (assembly != null)
				{
					// Any other exception from a plugin constructor propagates out of this method.
					return PluginLoader<TPlugin>.CreatePluginInstance(attType, assembly, guid);
				}
			}
			catch (BadImageFormatException)
			{
			}

			// 読み込めなかった場合は空を返す
			return new TPlugin[] { };
		}

		/// <summary>
		/// プラグインのインスタンスをDLLから作成します
		/// </summary>
		/// <param name="attType">属性の型</param>
		/// <param name="dllPath">.NETプラグインのパス</param>
		/// <returns>読み込んだプラグインのインスタンス</returns>
		/// <remarks>アセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstance(Type attType, string dllPath)
		{
			return PluginLoader<TPlugin>.CreatePluginInstance(attType, dllPath, Guid.Empty);
		}

		#region T as type Load

		/// <summary>
		/// プラグインのインスタンスをDLLから作成します
		/// </summary>
		/// <param name="dllPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		/// <remarks>アセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstance(string dllPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dllPath))
			{
				// Only a null or empty path is rejected. Missing or unreadable files fail inside
				// LoadFile.
				throw new ArgumentNullException("dllPath");
			}

			// 読み込み
			try
			{
				Assembly assembly = Assembly.LoadFile(dllPath);

				// アセンブリが存在した場合
				if (assembly != null)
				{
					return PluginLoader<TPlugin>.CreatePluginInstance(assembly, guid);
				}
			}
			catch (BadImageFormatException)
			{
			}

			// 読み込めなかった場合は空を返す
			return new TPlugin[] { };
		}

		/// <summary>
		/// プラグインのインスタンスをDLLから作成します
		/// </summary>
		/// <param name="dllPath">.NETプラグインのパス</param>
		/// <returns>読み込んだプラグインのインスタンス</returns>
		/// <remarks>アセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstance(string dllPath)
		{
			return PluginLoader<TPlugin>.CreatePluginInstance(dllPath, Guid.Empty);
		}

		#endregion

		/// <summary>
		/// プラグインのインスタンスをディレクトリから作成します
		/// </summary>
		/// <param name="attType">属性の型</param>
		/// <param name="dirPath">ディレクトリパス</param>
		/// <param name="guid">アダオンのＵＩＤ</param>
		/// <returns>読み込んだプラグインのインスタンス</returns>
		/// <remarks>実行できるアセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstanceDirectory(Type attType, string dirPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dirPath))
			{
				throw new ArgumentNullException("dirPath");
			}

			// 読み込んだ値
			List<TPlugin> pluginsInstance = new List<TPlugin>();

			// 実行できるアセンブリを探して、そこからインスタンスを作る
			// exe
			foreach (string file in Directory.GetFiles(dirPath, "*.exe"))
			{
				// A constructor that throws, in any file, aborts the whole directory scan, and the
				// instances gathered from earlier files are lost.
				pluginsInstance.AddRange(PluginLoader<TPlugin>.CreatePluginInstance(attType, file, guid));
			}

			// dll
			foreach (string file in Directory.GetFiles(dirPath, "*.dll"))
			{
				// Instances are returned in exe-then-dll file order, and within each file in type
				// order.
				pluginsInstance.AddRange(PluginLoader<TPlugin>.CreatePluginInstance(attType, file, guid));
			}

			// 値をリターン
			return pluginsInstance.ToArray();
		}

		/// <summary>
		/// プラグインのインスタンスをディレクトリから作成します
		/// </summary>
		/// <param name="attType">属性の型</param>
		/// <param name="dirPath">ディレクトリパス</param>
		/// <returns>読み込んだプラグインのインスタンス</returns>
		/// <remarks>実行できるアセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstanceDirectory(Type attType, string dirPath)
		{
			return PluginLoader<TPlugin>.CreatePluginInstanceDirectory(attType, dirPath, Guid.Empty);
		}

		#region T as type Load

		/// <summary>
		/// プラグインのインスタンスをディレクトリから作成します
		/// </summary>
		/// <remarks>アセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		/// <param name="dirPath"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static TPlugin[] CreatePluginInstanceDirectory(string dirPath, Guid guid)
		{
			// 変数初期化
			if (string.IsNullOrEmpty(dirPath))
			{
				throw new ArgumentNullException("dirPath");
			}

			// 読み込んだ値
			List<TPlugin> pluginsInstance = new List<TPlugin>();

			// 実行できるアセンブリを探して、そこからインスタンスを作る
			// exe
			foreach (string file in Directory.GetFiles(dirPath, "*.exe"))
			{
				// Same scan without attribute filtering, and a throwing constructor aborts it in
				// the same way.
				pluginsInstance.AddRange(PluginLoader<TPlugin>.CreatePluginInstance(file, guid));
			}

			// dll
			foreach (string file in Directory.GetFiles(dirPath, "*.dll"))
			{
				pluginsInstance.AddRange(PluginLoader<TPlugin>.CreatePluginInstance(file, guid));
			}

			// 値をリターン
			return pluginsInstance.ToArray();
		}

		/// <summary>
		/// プラグインのインスタンスをディレクトリから作成します
		/// </summary>
		/// <param name="dirPath">ディレクトリパス</param>
		/// <returns>読み込んだプラグインのインスタンス</returns>
		/// <remarks>アセンブリを探して見つけた場合は、
		/// アセンブリから型を探してインスタンスができた場合はそれを返します</remarks>
		public static TPlugin[] CreatePluginInstanceDirectory(string dirPath)
		{
			return PluginLoader<TPlugin>.CreatePluginInstanceDirectory(dirPath, Guid.Empty);
		}

		#endregion

		#endregion
	}
}
