/*
 * Saves settings objects as XML through XmlSerializer, reads them back, and prebuilds serializer
 * assemblies on disk. Save writes to path plus "_", then deletes the old file and moves the new
 * one into place. Its caught I/O, security, XML and serialization failures become
 * SettingSerializerException. Load never throws for the same kinds of failure and falls back to a
 * new T instead. The CreateXmlSerializers overloads resolve a target DLL path, by default next to
 * the executable and named after the type's assembly, and regenerate that DLL when it is missing
 * or older than the executable.
 */
namespace DorteRa.Core
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Security;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	/// <summary>
	/// XMLをシリアライズします
	/// </summary>
	public class SettingSerializer
	{
        /// <summary>
        /// XML保存
        /// </summary>
        /// <typeparam name="T">保存する型</typeparam>
        /// <param name="path">保存するパス</param>
        /// <param name="t">保存する型のインスタンス</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="t"/>がヌル参照</exception>
        /// <exception cref="DorteRa.Core.SettingSerializerException">保存に失敗</exception>
        /// <remarks>一応一時ファイルに保存してから,移動させる。</remarks>
        public static void Save<T>(string path, T t)
            where T : class, new()
        {
            // The class and new() constraints match those on Load, so any type saved here can be
            // read back or defaulted.
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }

            // 一時ファイルのパス
            var tempPath = path + "_";

            // 一時ファイルに保存する
            try
            {
                // typeof(T), as Load uses, so the file reads back.
                XmlSerializer xs = new XmlSerializer(typeof(T));
                // For "settings.xml" the temporary file is "settings.xml_". FileMode.Create
                // truncates any leftover from an earlier attempt.
                using (FileStream fs = new FileStream(tempPath, FileMode.Create))
                {
                    xs.Serialize(fs, t);
                }
            }
            catch (UnauthorizedAccessException err)
            {
                if (File.Exists(tempPath))
                {
                    // The partial temporary file is removed before rethrowing, so a failed save
                    // leaves only the previous file, if there was one.
                    File.Delete(tempPath);
                }
                throw new SettingSerializerException("保存に失敗しました｡", err);
            }
            catch (SecurityException err)
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
                throw new SettingSerializerException("保存に失敗しました｡", err);
            }
            catch (IOException err)
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
                throw new SettingSerializerException("保存に失敗しました｡", err);
            }
            catch (XmlException err)
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
                throw new SettingSerializerException("保存に失敗しました｡", err);
            }
            catch (InvalidOperationException err)
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
                throw new SettingSerializerException("保存に失敗しました｡", err);
            }

            // 以前存在したファイルの削除
            if (File.Exists(path))
            {
                try
                {
                    // The old file has to be removed first, because File.Move(string, string)
                    // throws IOException when the destination already exists.
                    File.Delete(path);
                }
                catch (IOException err)
                {
                    throw new SettingSerializerException("保存に失敗しました｡", err);
                }
                catch (UnauthorizedAccessException err)
                {
                    throw new SettingSerializerException("保存に失敗しました｡", err);
                }
            }

            // すべて成功したら目的ファイルに移動する
            File.Move(tempPath, path);
        }


        /// <summary>
		/// XMLを読み込む
		/// </summary>
		/// <typeparam name="T">読み込む型</typeparam>
		/// <param name="path">読み込む場所</param>
		/// <returns>デシリアライズの値</returns>
		public static T Load<T>(string path)
			where T : class, new()
		{
			T result = null;

			// 読み込み
			try
			{
				// Reading goes through an XmlDocument and then an XmlNodeReader, so the whole file
				// is parsed before deserialization starts.
				XmlSerializer xs = new XmlSerializer(typeof(T));
				XmlDocument doc = new XmlDocument();
				// With no resolver, no external DTDs or entities are fetched while the file loads.
				doc.XmlResolver = null;
				// Whitespace text nodes are kept, so string values with line breaks come back
				// unchanged.
				doc.PreserveWhitespace = true; // 改行のコードをそのままにするかどうかを指定する。
				doc.Load(path);
				using (XmlNodeReader reader = new XmlNodeReader(doc.DocumentElement))
				{
					// A root element that does not match T makes Deserialize throw
					// InvalidOperationException, which is caught below, leaving result null.
					result = xs.Deserialize(reader) as T;
				}
			}
			// ファイルにアクセスできない
			catch (UnauthorizedAccessException)	{}
			// セキュリティエラー
			catch (SecurityException) { }
			// IO 操作エラー
			catch (IOException) { }
			// パースエラー
			catch (XmlException) { }
			// 操作エラー
			catch (InvalidOperationException) { }

			// 設定データが取得できた場合
			if (result != null)
			{
				// A missing file throws FileNotFoundException, which is an IOException, so a first
				// run gets new T() rather than an error.
				return result;
			}

			// 取得できてなかったらnew()する
			return new T();
		}

		/// <summary>
		/// Serializerを作ります
		/// </summary>
		/// <param name="type">作るSerializerの型</param>
		public static void CreateXmlSerializers(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			CreateXmlSerializers(new Type[] { type });
		}

		/// <summary>
		/// Serializer一括で作ります
		/// </summary>
		/// <param name="types">作るSerializerの型</param>
		public static void CreateXmlSerializers(Type[] types)
		{
			// Only the first element is null-checked, because its assembly names the output file
			// for every type in the array.
			if (types == null || types.Length == 0 || types[0] == null)
			{
				throw new ArgumentNullException("types");
			}

			// For a type from assembly "Foo", the output is StartupPath\Foo.XmlSerializers.dll,
			// which is the name XmlSerializer looks for when it loads pregenerated serializers.
			CreateXmlSerializers(Assembly.GetAssembly(types[0]), types);
		}

		/// <summary>
		/// Serializerを作ります
		/// </summary>
		/// <param name="assembly">Serializerを作るAssembly</param>
		/// <param name="type">Serializerのタイプ</param>
		public static void CreateXmlSerializers(Assembly assembly, Type type)
		{
			CreateXmlSerializers(assembly, new Type[] { type });
		}

		/// <summary>
		/// Serializerを作ります
		/// </summary>
		/// <param name="path">Serializerを作るAssemblyのパス</param>
		/// <param name="type">Serializerのタイプ</param>
		public static void CreateXmlSerializers(string path, Type type)
		{
			CreateXmlSerializers(path, new Type[] { type });
		}

		/// <summary>
		/// Serializerを作ります
		/// </summary>
		/// <param name="assembly">Serializerを作るAssembly</param>
		/// <param name="types">Serializerのタイプ</param>
		public static void CreateXmlSerializers(Assembly assembly, Type[] types)
		{
			if (types == null)
			{
				throw new ArgumentNullException("types");
			}

			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}

			// Serializerのパスを作ります
			string serializerPath = Application.StartupPath + "\\" + assembly.GetName().Name + ".XmlSerializers.dll";

			// Serializer作ります
			CreateXmlSerializers(serializerPath, types);
		}

		/// <summary>
		/// Serializer一括で作ります
		/// </summary>
		/// <param name="path">Serializerを作るAssemblyのパス</param>
		/// <param name="types">Serializerのタイプ</param>
		public static void CreateXmlSerializers(string path, Type[] types)
		{
			if (types == null)
			{
				throw new ArgumentNullException("types");
			}

			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("assembly");
			}

			// ファイルが存在する場合
			if (File.Exists(path))
			{
				// 作った日時と実行ファイルの作られた日時を比べる
				// 実行ファイルの方が新しかったら削除する
				try
				{
					// If the executable was written after the DLL, the DLL is deleted so that the
					// next block rebuilds it. A DLL that is newer than the executable is reused.
					if (File.GetLastWriteTime(Application.ExecutablePath) > File.GetLastWriteTime(path))
					{
						File.Delete(path);
					}
				}
				catch (UnauthorizedAccessException e)
				{
					throw new SettingSerializerException("古いSerializerの削除に失敗しました。", e);
				}
				catch (IOException e)
				{
					throw new SettingSerializerException("古いSerializerの削除に失敗しました。", e);
				}
			}

			// ファイルが存在しない場合
			if (File.Exists(path) == false)
			{
				try
				{
					// 型からInfo取得
					List<XmlMapping> xmlMappingList = new List<XmlMapping>();
					foreach (Type type in types)
					{
						// ImportTypeMapping throws InvalidOperationException for a type that
						// XmlSerializer cannot map. That exception is wrapped below.
						xmlMappingList.Add(new XmlReflectionImporter().ImportTypeMapping(type));
					}

					// オプション
					CompilerParameters parameters = new CompilerParameters();
					// Not generating in memory makes the compiler write the serializer assembly to
					// OutputAssembly.
					parameters.GenerateInMemory = false;												// メモリー上で作成するか
					parameters.IncludeDebugInformation = false;											// デバッグ情報を含めるか
					parameters.OutputAssembly = path;													// 書き込むファイル
					// Intermediate files go to the current directory, and keepFiles set to false
					// removes them after compilation.
					parameters.TempFiles = new TempFileCollection(Environment.CurrentDirectory, false);	// 保持するか
					parameters.ReferencedAssemblies.AddRange(new string[] { });							// 参照ファイルを追加する

					// 作成script作成
					XmlSerializer.GenerateSerializer(types, xmlMappingList.ToArray(), parameters);
				}
				catch (InvalidOperationException e)
				{
					// Both mapping and generation failures surface to the caller as
					// SettingSerializerException.
					throw new SettingSerializerException("Serializerの作成に失敗しました。", e);
				}
			}
		}
	}
}
