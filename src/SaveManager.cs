/*
 * Persists campaign saves as XML. SaveContainer wraps an array of SaveElement, written as a
 * "Saves" element with one "Save" child each, and serializes itself with XmlSerializer.
 * SaveManager holds the current container and reads and writes "campain.xml" in
 * persistentDataPath.
 */
using System;
using UnityEngine;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

[System.Serializable]
public class SaveContainer {
    [XmlArray("Saves"),XmlArrayItem("Save")] // для сериализации
	public SaveElement[] campainSaver; 	// создаем дополнительную оболочку для сохранения массива
    public void Save(string path) {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        // FileMode.Create replaces any existing file at the path.
        using (var stream = new FileStream(path, FileMode.Create)) {
            serializer.Serialize(stream, this);
        }
    }

    /// <summary>
    /// The reader settings prohibit DTDs and set no resolver, so documents that declare a DTD are
    /// rejected and no external resources are fetched while loading.
    /// </summary>
    static XmlReaderSettings SafeSettings() {
        var settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return settings;
    }

    public static SaveContainer Load(string path) {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        using (var stream = new FileStream(path, FileMode.Open))
        using (var reader = XmlReader.Create(stream, SafeSettings())) {
            return serializer.Deserialize(reader) as SaveContainer;
        }
    }

    public static SaveContainer LoadFromText(string text) {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        using (var reader = XmlReader.Create(new StringReader(text), SafeSettings())) {
            return serializer.Deserialize(reader) as SaveContainer;
        }
    }
}

[System.Serializable]
public class SaveManager : MonoBehaviour {
    private static SaveManager _instance;
    /// <summary>
    /// The first read looks up a SaveManager in the scene and caches it; the result is null when
    /// none exists.
    /// </summary>
    public static SaveManager Instance {
        get {
            if (_instance == null)
                _instance = UnityEngine.Object.FindObjectOfType<SaveManager>();
            return _instance;
        }
    }

	public SaveContainer saveData;

	/// <summary>
	/// Any failure, such as a missing file or malformed XML, is swallowed and leaves saveData
	/// unchanged.
	/// </summary>
	public void LoadData() {
		try {
			saveData = SaveContainer.Load(Path.Combine(Application.persistentDataPath, "campain.xml"));
		} catch {
		}

	}

    /// <summary>
    /// saveData must be set first; this writes to the same path LoadData reads.
    /// </summary>
    public void SaveData() {
        saveData.Save(Path.Combine(Application.persistentDataPath, "campain.xml"));
    }

    public void Start() {
    }
}
