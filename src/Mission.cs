/*
 * Plain mission record; imprimir logs each field and every entry of missionPosition on its own
 * line under a dashed header.
 */
using UnityEngine;

public class Mission {

	public string nameHel;
	public string missionType;
	public string missionNumber;
	public string from_helipad;
	public string to_helipad;
	public string missionMode;
	public string[] missionPosition;

	public void imprimir(){
		string s = "--------------";
		s += "\n" + nameHel;
		s += "\n" + missionType;
		s += "\n" + missionNumber;
		s += "\n" + from_helipad;
		s += "\n" + to_helipad;
		s += "\n" + missionMode;
		for(int i = 0; i < missionPosition.Length; i++){
			s += "\n" + missionPosition[i];
		}
		Debug.Log (s);
	}

	public MissionModes MissionModeEnum	{
		// Parses on every read; Enum.Parse throws if missionMode is null or names no MissionModes
		// value.
		get{return (MissionModes)System.Enum.Parse(typeof(MissionModes),missionMode);}
	}
}
