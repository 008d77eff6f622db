/*
 * Holds, for the Inspector, one array of enemy spawn points and one of addcall spawn points.
 */
using System;
using UnityEngine;

[Serializable]
public class CallArray {
	
	 public LevelManager.LevelSpawnPointer[] enemy_position;	
	 public LevelManager.LevelSpawnPointer[] addcall_position;
	
}
