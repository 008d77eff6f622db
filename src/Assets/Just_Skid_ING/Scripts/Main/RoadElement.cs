/*
 * Moves road segments as a linked chain. The head segment calls UpdateSelf, which moves it toward
 * -z by RoadController.roadspeed. Each attacher then places itself road_space_constant behind the
 * segment it is attached to, and repeats this down the chain. A segment that passes
 * RoadController.point_end is deactivated, hidden, parked and unlinked.
 */
using UnityEngine;

public class RoadElement : MonoBehaviour {
	
	public bool isActive = false;
	public MeshRenderer mesh;
	
	public RoadElement attached;
	public RoadElement attacher;
	
	public float road_space_constant;
	
	public void Activate(Vector3 position, RoadElement oattach){
		attached = null;
		attacher = oattach;
		transform.localPosition = position;
		isActive = true;
		mesh.enabled = true;
	}
	
	public void Activate(RoadElement attached, RoadElement oattach){
		this.attached = attached;
		attacher = oattach;
		isActive = true;
	}
	
	public void UpdateFromAttach(bool isGameRunning){
		// If attached is at z = 10 and road_space_constant is 5, this segment is placed at z = 5.
		transform.localPosition = attached.transform.position + new Vector3(0,0,-road_space_constant);
		
		if(attacher != null && attacher.isActive){
			attacher.UpdateFromAttach(isGameRunning);
		}
		
		if(isGameRunning){
			if(transform.position.z < RoadController.point_end){
				Deactivate();
			}
		}
	}
	
	public void UpdateSelf(){
		transform.localPosition -= new Vector3(0,0,RoadController.roadspeed*Time.deltaTime);
		
		if(attacher != null){
			attacher.UpdateFromAttach(true);
		}
	}

	public void Deactivate(){
		isActive = false;
		// Clears the back-link held by the segment in front, so that segment stops driving this
		// one.
		if(attached) attached.NullRecursive();
		attached = null;
		attacher = null;
		transform.position = new Vector3(-150,0,0);
		mesh.enabled = false;
	}
	
	public void NullRecursive(){
		attacher = null;
	}
	
	
}
