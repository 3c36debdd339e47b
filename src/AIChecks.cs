/*
 * Picks the next target point for an AI driver from the transforms under this object. The chain of
 * checkpoints is linked through nextId, and AIMain walks it.
 */
using UnityEngine;

public class AIChecks : MonoBehaviour  {

	public AIChecks nextId;
	public float minDistanceOK = 20;
	private Transform[] allPos;
	#region MarkOverride	

	/// <summary>
	/// Index 0 of allPos is this object's own transform, so only indices 1 and up count as
	/// choosable points. Mode 0 picks one of them at random. Mode 1 picks the one nearest to
	/// lastGoal on the XZ plane.
	/// </summary>
	public Vector3 getGoal(int mode, Vector3 lastGoal){
		if (allPos.Length>1){
			if (mode == 2) {
				// The integer Random.Range excludes its max, so this yields 0 or 1.
				mode = Random.Range(0,2);
			}

			if (nextId == null){
				// The last checkpoint is always random.
				mode = 0;
			}

			if (mode==0){
				//virage random
				int numCheck = Random.Range(1, allPos.Length);
				return allPos[numCheck].position;
			}
			else {
				//goal le plus proche
				float dist = Vector2.Distance(new Vector2(allPos[1].position.x,allPos[1].position.z),new Vector2(lastGoal.x,lastGoal.z));
				int idproche = 1;
				for (int i = 2; i < allPos.Length; i++) {
					float distCompare = Vector2.Distance(new Vector2(allPos[i].position.x,allPos[i].position.z),new Vector2(lastGoal.x,lastGoal.z));
					if (distCompare < dist) {
						dist = distCompare;
						idproche = i;
					}//dernier if
				}//for

				return allPos[idproche].position;
			}

		}//check de check > 1
		else if (allPos.Length==1){ 
			return allPos[0].position;
		}
		return Vector3.zero;
	}

	#endregion

	void Awake () {
		allPos = gameObject.GetComponentsInChildren<Transform>();
	}
}
