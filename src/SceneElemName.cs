/*
 * Supplies fixed lists of scene element names, one for each environment (city, forest, Egyptian
 * desert, glacier), as string arrays of the kind ScenePoolMgr's constructors take as elemSet and
 * hand to CScenePool. Each method builds a new array on every call, so a caller may change the
 * returned array without affecting later calls, and the class holds no state.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// scene table - Table name
/// </summary>
public class SceneElemName {
	//City
	public string[] GetCityElem() {
		string[] elemSet = {
			"_building1", "_building2", "_building3", "_bridge", "_ground",
			"jinlou_1", "jinlou_2", "jinlou_3", "lou_1", "lou_2", "lou_3",
			"lou_4", "lou_5", "lou_6", "lou_7", "lou_8", "lou_9",
			"yuanjing", "_balloon", "_qiqiu"
		};
		return elemSet;
	}
	
	//Forest
	public string[] GetForest() {
		string[] elemSet = {
			"falls", "stoneDoor", "snake", "stump", "rock4"
		};
		return elemSet;
	}

	//EgyptDesert
	public string[] GetEgyptDesert() {
		string[] elemSet = {
			"pyramid", "door", "statueLion", "statueGuard", "statueDog", "shizhu1",
			"hall", "pyramidwall"
		};
		return elemSet;
	}
	
	//Glacier
	public string[] GetGlacier() {
		// The glacier set is the largest, with 28 names, and it shares "rock4" with the forest
		// set.
		string[] elemSet = {
			"ice0", "ice1", "ice2", "ice3", "ice4", "ice5",
			"Ice_floes1", "Ice_floes2", "Ice_floes3","Ice_floes4",
			"IceBridge", "Ice_thorn1", "Ice_thorn2",
			"little_ice1", "little_ice2", "little_ice3",
			"littleIce", "pine_tree1", "pine_tree2",
			"polarBear", "rock1", "rock2", "rock3", "rock4",
			"terrain_ice", "terrain_mountain", "terrain_sea", "terrain_snow"
		};
		return elemSet;
	}
	
}
