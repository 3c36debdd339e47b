/*
 * Computes the heading and pitch from one point to another, relative to a starting yaw. Rocket
 * reuses one instance every physics step and reads the public fields after calculParam.
 */
using UnityEngine;

public class Param2Point {
	
	public float angleXZ;
	public float angleXY;
	public float distanceXZ;
	public float distanceY;
	
	Vector3 vDiff;	
	
	public Param2Point(){
		vDiff = new Vector3(0,0,0);
	}
	
	public void calculParam(Vector3 p1, Vector3 p2, float initAngle){
        vDiff.x = p2.x - p1.x;
        vDiff.y = p2.y - p1.y;
        vDiff.z = p2.z - p1.z;

        distanceXZ = Mathf.Sqrt(vDiff.x * vDiff.x + vDiff.z * vDiff.z);
        distanceY = vDiff.y;

        if (distanceXZ == 0)
        {
            angleXZ = 0; angleXY = 0;
        }
        else
        {
            if (vDiff.x == 0) { 
                if (vDiff.z <= 0){
                    angleXZ = 180;
                }
                else{
                    angleXZ = 0;
                }
            }
            else{
                // Acos gives 0 to 180 degrees measured from +z, and a negative x mirrors this to
                // 180 to 360. For a difference of (-1, 0, 0), acos(0) is 90, which becomes 270.
                angleXZ = Mathf.Acos(vDiff.z / distanceXZ) * Mathf.Rad2Deg;
            }
            if (vDiff.x < 0){
                angleXZ = 360-angleXZ;
            }

            // The heading is made relative to initAngle and wrapped into [-180, 180]. For example,
            // 270 - 10 = 260, which becomes -100.
            angleXZ -= initAngle;
            if (angleXZ > 180){
                angleXZ -= 360;
            }
            if (angleXZ < -180){
                angleXZ += 360;
            }

            
            // Negated, so a point above p1 yields a negative angle. This matches Rocket comparing
            // it against its own x rotation.
            angleXY = -Mathf.Atan(distanceY / distanceXZ)* Mathf.Rad2Deg ;
        }
    }
	
	/// <summary>
	/// Returns the larger of the horizontal distance and the absolute vertical distance.
	/// </summary>
	public float maxDistance(){
		return Mathf.Max(distanceXZ,Mathf.Abs(distanceY));
	}
	
}
