using UnityEngine;

public class TODUtil {
	
	public TODUtil ()
	{
	}
	
	// Number of pixels per world unit.
	public static int PIXEL_TO_METER = 100;
	
	/// <summary>
	/// True when the centre distance, z included, is at most radian1 plus radian2, e.g. 1 and 2 hit
	/// at distance 3.
	/// </summary>
	public static bool circleHitCircle(Vector3 center1, float radian1, Vector3 center2, float radian2)
	{
		float distance = Vector3.Distance(center1, center2);
		
		float radians = radian1 + radian2;
		
		return distance <= radians;
	}
	
	public static float getScreenByPercent(float percent, float total)
	{
		return percent / 100 * total;
	}
	
}
