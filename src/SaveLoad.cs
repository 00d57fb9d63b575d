using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// What the game keeps between runs; a first start has level 1 and ten empty records.
/// </summary>
public class SaveData {
	public int color;
	public int level = 1;
	public float[] levelData = new float[10];
	public int progress;
	public bool mute;
	public int turboBooster;
	public int quickStart;
	public int freePass;
	public int numCoins;
}

/// <summary>
/// Reads and writes the SaveData as XML in a file under Application.persistentDataPath.
/// </summary>
public class SaveLoad {
	public SaveData data = new SaveData();

	string FilePath () {
		return Path.Combine(Application.persistentDataPath, "save.xml");
	}

	public void Load () {
		if(!File.Exists(FilePath())) return;
		using(FileStream stream = File.OpenRead(FilePath())) {
			data = (SaveData) new XmlSerializer(typeof(SaveData)).Deserialize(stream);
		}
	}

	public void Save () {
		using(FileStream stream = File.Create(FilePath())) {
			new XmlSerializer(typeof(SaveData)).Serialize(stream, data);
		}
	}
}
