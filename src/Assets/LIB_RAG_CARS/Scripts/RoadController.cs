/*
 * Builds an endless road from pooled RoadElement prefabs chosen at random. Start creates one pool
 * list per prefab, and CreateRoadList chains pieces from point_start toward point_end, each
 * attached to the previous one. In LateUpdate, once the lead piece has moved one
 * road_space_constant below point_start, a new piece is fetched, placed that distance ahead and
 * linked in front, and UpdateSelf is called on the lead piece. Road speed lives in static fields
 * that LevelManager sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadController : MonoBehaviour {
	public static float point_start=1000;
	public static float point_end=-1000;
	public static float point_height=-4.2f;
	public static float roadspeed=0;
	public static float roadpreserver=0;

	public GameObject[] RoadArray;

	private RoadElement firstRoad;
	private RoadElement nextRoad;
	private RoadElement createdRoad;
	private List<List<RoadElement>> roadpool;

	/// <summary>
	/// One search cursor per prefab, so each lookup resumes after the piece handed out last.
	/// </summary>
	private int[] index_road;

	private int index;
	
	private int randomroad;

	void Start()
	{
		roadpreserver=roadspeed;
		roadpool=new List<List<RoadElement>>();
		index=0;
		while(index<RoadArray.Length)
		{
			roadpool.Add(new List<RoadElement>());
			index++;
		}

		index_road=new int[RoadArray.Length];
		CreateRoadList();
	}
	void LateUpdate()
	{
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME)
		{
			if(firstRoad.transform.position.z<(RoadController.point_start-firstRoad.road_space_constant))
			{
				randomroad=Random.Range(0,RoadArray.Length);
				createdRoad=FindRoadElement(randomroad,ref RoadArray,ref roadpool,ref index_road[randomroad]);

				createdRoad.Activate(firstRoad.transform.position+new Vector3(0,0,firstRoad.road_space_constant),firstRoad);
				firstRoad.Activate(createdRoad,firstRoad.attacher);
				firstRoad=createdRoad;
			}
			firstRoad.UpdateSelf();
		}
	}

	public void CreateRoadList()
	{
		int n_element=1;
		
		randomroad=Random.Range(0,RoadArray.Length);
		firstRoad=FindRoadElement(randomroad,ref RoadArray,ref roadpool,ref index_road[randomroad]);
		firstRoad.name+=n_element;
		firstRoad.Activate(new Vector3(0,point_height,point_start),null);

		nextRoad=firstRoad;
		// The loop adds pieces until the newest piece's z is at or below point_end.
		while(nextRoad.transform.position.z>point_end)
		{
			n_element++;
			randomroad=Random.Range(0,RoadArray.Length);
			createdRoad=FindRoadElement(randomroad,ref RoadArray,ref roadpool,ref index_road[randomroad]);
			createdRoad.name+=n_element;
			nextRoad.Activate(nextRoad.attached,createdRoad);
			createdRoad.Activate(nextRoad,null);
			createdRoad.UpdateFromAttach(false);
			nextRoad=createdRoad;
		}
	}



	public static void SetSpeed(float speed)
	{
		roadspeed=speed;
	}



	/// <summary>
	/// Round-robin pool lookup. It scans from cursor+1 to the end for an inactive piece, then from
	/// 0, and otherwise instantiates a new one and points the cursor at it. Example: with 3 pieces
	/// and cursor 1, it checks 2, then 0 and 1, then adds piece 3. The piece is returned inactive,
	/// and the caller activates it.
	/// </summary>
	private RoadElement FindRoadElement(int n_element,ref GameObject[] RoadObjects,ref List<List<RoadElement>> elements,ref int index)
	{
		index++;
		while(index<elements[n_element].Count)
		{
			if(index<elements[n_element].Count){
				if(!elements[n_element][index].isActive)
				{
					return elements[n_element][index];
				}
				index++;
			}
		}

		
		
		index=0;
		while(index<elements[n_element].Count)
		{
			if(!elements[n_element][index].isActive)
			{
				return elements[n_element][index];
			}
			index++;
		}
		
		
		
		
		
		  
		elements[n_element].Add(((GameObject)Instantiate(RoadObjects[n_element],new Vector3(0,0,0),Quaternion.identity)).GetComponent<RoadElement>());
		index=elements[n_element].Count-1;
		return elements[n_element][index];
	}






}
