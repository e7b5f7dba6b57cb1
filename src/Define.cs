/*
 * Holds the screen size of 480 by 800 as shared static values.
 */
using UnityEngine;

public static class Define {
	public static float SCREEN_WIDTH = 480.0f;
	public static float SCREEN_HEIGHT = 800.0f;
}
