// Stand-in for SnagitCommonDotNet.Utilities.Wrappers' serializers: ISerializer<T>/XmlFileSerializer<T> (an object to and from an XML file or string) and ISettingsSerializer<T>/XmlSettingsSerializer<T> (a settings file in the user settings folder, migrated from older files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
	public interface ISerializer<T> where T : class
	{
		/// <summary>Writes obj as XML to fileName; append adds to an existing file instead of replacing it.</summary>
		void Serialize(string fileName, bool append, T obj);

		/// <summary>Reads an object from XML text.</summary>
		T DeserializeXml(string xml);
	}

	public interface ISettingsSerializer<T> where T : class
	{
		/// <summary>
		/// Reads fileName from the user settings folder. When it is missing, the first of
		/// legacyFileNames found there is passed to updateLegacyFile (which rewrites it in place),
		/// read, and saved as fileName. Every object read is passed to afterLoad. Null when no file
		/// could be read.
		/// </summary>
		T MigrateAndDeserialize(string fileName, Action<T> afterLoad, List<string> legacyFileNames, Action<string> updateLegacyFile);

		/// <summary>Writes obj to fileName in the user settings folder.</summary>
		void Serialize(string fileName, T obj);
	}

	public class XmlFileSerializer<T> : ISerializer<T> where T : class
	{
		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

		public void Serialize(string fileName, bool append, T obj)
		{
			using (var writer = new StreamWriter(fileName, append))
			{
				Serializer.Serialize(writer, obj);
			}
		}

		public T DeserializeXml(string xml)
		{
			using (var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
			{
				return (T)Serializer.Deserialize(reader);
			}
		}
	}

	public class XmlSettingsSerializer<T> : ISettingsSerializer<T> where T : class
	{
		private readonly ISnagitPaths _paths;
		private readonly IFileAccessor _fileAccessor;
		private readonly XmlFileSerializer<T> _serializer = new XmlFileSerializer<T>();

		public XmlSettingsSerializer(ISnagitPaths paths, IFileAccessor fileAccessor)
		{
			_paths = paths;
			_fileAccessor = fileAccessor;
		}

		public T MigrateAndDeserialize(string fileName, Action<T> afterLoad, List<string> legacyFileNames, Action<string> updateLegacyFile)
		{
			var path = Path.Combine(_paths.UserSettingsDirectory, fileName);
			if (File.Exists(path))
			{
				return Load(path, afterLoad);
			}

			foreach (var legacyFileName in legacyFileNames ?? new List<string>())
			{
				var legacyPath = Path.Combine(_paths.UserSettingsDirectory, legacyFileName);
				if (!File.Exists(legacyPath))
				{
					continue;
				}

				updateLegacyFile?.Invoke(legacyPath);
				var migrated = Load(legacyPath, afterLoad);
				if (migrated != null)
				{
					Serialize(fileName, migrated);
				}
				return migrated;
			}

			return null;
		}

		public void Serialize(string fileName, T obj)
		{
			// The text is written as UTF-8, so it carries no declaration naming another encoding.
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
			{
				new XmlSerializer(typeof(T)).Serialize(writer, obj);
			}
			_fileAccessor.WriteAllText(Path.Combine(_paths.UserSettingsDirectory, fileName), text.ToString());
		}

		/// <summary>A file that does not hold a T reads as null.</summary>
		private T Load(string path, Action<T> afterLoad)
		{
			T result;
			try
			{
				result = _serializer.DeserializeXml(_fileAccessor.ReadAllText(path));
			}
			catch (InvalidOperationException)
			{
				return null;
			}
			catch (XmlException)
			{
				return null;
			}

			if (result != null)
			{
				afterLoad?.Invoke(result);
			}
			return result;
		}
	}
}
