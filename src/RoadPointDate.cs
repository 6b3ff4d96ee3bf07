/*
 * Snaps road pieces together by their end points. Each RoadPoint pairs two transforms, and
 * RoadPointDate holds a list of them. GetNestRoad finds the eligible piece whose ends lie closest
 * to this piece's ends, storing it in target and the closest pair in self and other. FixedRoad
 * then moves that piece so other lands on self.
 */
using UnityEngine;

[System.Serializable]
public class RoadPoint{

	public Transform p0;
	public Transform p1;

	/// <summary>
	/// Turns each end to face the other.
	/// </summary>
	public  void  Init(){
		p0.LookAt (p1);
		p1.LookAt (p0);
	}


	public  Vector3 GetCenterPosition(){
		return Vector3.Lerp (p0.position, p1.position, 0.5f);
	}

	/// <summary>
	/// Returns whichever end of roadPoint is closer to this p0; a tie returns roadPoint.p0.
	/// </summary>
	public Transform GetNestP0Point(RoadPoint roadPoint){
		if(Vector3.Distance (roadPoint.p0.position, p0.position)>  Vector3.Distance (roadPoint.p1.position, p0.position))
			return roadPoint.p1;
		return roadPoint.p0;
	
	
	}

	
}




public class RoadPointDate: MonoBehaviour {
	public bool isStart = false;
	public int roadCounts=2;
	public RoadPoint[] list=new RoadPoint[2];
	public Transform  other;
	public Transform  self;
	public RoadPointDate target;

	/// <summary>
	/// Returns the minimum distance over all four end pairings of every RoadPoint in both lists.
	/// </summary>
	public float ReturnNestDis(RoadPointDate roadDate){
	 // This start value acts as infinity and is returned unchanged if either list is empty.
	 float dis=100000;

	
		for(int i=0;i<roadDate.list.Length;i++){
			for(int j=0;j<list.Length;j++){

				if(Vector3.Distance(roadDate.list[i].p0.position,list[j].p0.position)<dis)
					dis=Vector3.Distance(roadDate.list[i].p0.position,list[j].p0.position);
			
				if(Vector3.Distance(roadDate.list[i].p0.position,list[j].p1.position)<dis)
					dis=Vector3.Distance(roadDate.list[i].p0.position,list[j].p1.position);
			
				if(Vector3.Distance(roadDate.list[i].p1.position,list[j].p0.position)<dis)
					dis=Vector3.Distance(roadDate.list[i].p1.position,list[j].p0.position);
			
				if(Vector3.Distance(roadDate.list[i].p1.position,list[j].p1.position)<dis)
					dis=Vector3.Distance(roadDate.list[i].p1.position,list[j].p1.position);
			}
		}

			return  dis;
	
	}

	public void  GetNestRoad(RoadPointDate[] list){
		float dis=100000;
		other=null; self=null;

		for(int i=0;i<list.Length;i++){
			RoadPointDate road=list[i];
			// Skips this piece and any piece already targeting it, so two pieces never pick each
			// other.
			if(road!=this&&road.target!=this){
				// other stays null until a candidate sets it, so the first eligible piece is taken
				// without comparison.
				if(other){
					float  newdis=ReturnNestDis(road);
					if(dis>newdis){
						dis=newdis;
						target=road;

						GetTwoPoint(road,out self,out other);

					}
				}else{
					dis=ReturnNestDis(road);
					target=road;
					GetTwoPoint(road,out self,out other);
				}
		    }

		}
	}

	public  void FixedRoad(){


		// A temporary pivot is placed on other, and other's parent is reparented under it. Moving
		// the pivot onto self carries the piece along; detaching and destroying the pivot leaves
		// the piece in its new place.
		GameObject tempPoint =new GameObject();
		tempPoint.transform.position=other.position;
		tempPoint.transform.rotation=other.rotation;


		other.transform.parent.parent=tempPoint.transform;
		tempPoint.transform.position=self.position;
		tempPoint.transform.rotation=self.rotation;
		tempPoint.transform.DetachChildren ();
		DestroyImmediate (tempPoint);



	}

	/// <summary>
	/// Runs the same search as ReturnNestDis but returns the closest pair, with other taken from
	/// roadDate and self from this list. Both stay null if nothing is nearer than 100000.
	/// </summary>
	public  void  GetTwoPoint( RoadPointDate roadDate,out Transform self,out Transform other){
		float dis=100000;
		self=null;
		other=null;
	
		for(int i=0;i<roadDate.list.Length;i++){
			for(int j=0;j<list.Length;j++){
				
				if(Vector3.Distance(roadDate.list[i].p0.position,list[j].p0.position)<dis){
					dis=Vector3.Distance(roadDate.list[i].p0.position,list[j].p0.position);
					other=roadDate.list[i].p0;
					self=list[j].p0;

				}
				
				if(Vector3.Distance(roadDate.list[i].p0.position,list[j].p1.position)<dis){
					dis=Vector3.Distance(roadDate.list[i].p0.position,list[j].p1.position);
					other=roadDate.list[i].p0;
					self=list[j].p1;
					
				}
				
				if(Vector3.Distance(roadDate.list[i].p1.position,list[j].p0.position)<dis){
					dis=Vector3.Distance(roadDate.list[i].p1.position,list[j].p0.position);
					other=roadDate.list[i].p1;
					self=list[j].p0;
					
				}
				
				if(Vector3.Distance(roadDate.list[i].p1.position,list[j].p1.position)<dis){
					dis=Vector3.Distance(roadDate.list[i].p1.position,list[j].p1.position);
					other=roadDate.list[i].p1;
					self=list[j].p1;
					
				}
			}
		}
		

	}

}
