using UnityEngine;

public class TODUtil {
	
	public TODUtil ()
	{
	}
	
	// Number of pixels per world unit.
	public static int PIXEL_TO_METER = 100;
	
	/// <summary>
	/// True when the centre distance, z included, is at most radius1 plus radius2, e.g. 1 and 2 hit
	/// at distance 3.
	/// </summary>
	public static bool circleHitCircle(Vector3 center1, float radius1, Vector3 center2, float radius2)
	{
		float distance = Vector3.Distance(center1, center2);
		
		float radii = radius1 + radius2;
		
		return distance <= radii;
	}
	
	public static float getScreenByPercent(float percent, float total)
	{
		return percent / 100 * total;
	}
	
}
