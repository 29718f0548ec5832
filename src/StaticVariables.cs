/*
 * Holds static state shared by the scripts across scenes. reset clears the movement and animation
 * flags and both carrot counts, and sets HorseSwitch back to true. It leaves the score, the ids
 * and the other counters as they are.
 */
using UnityEngine;

public class StaticVariables {

	public static bool isHorseMoving = false;
	public static int mScore = 0;
	public static bool isTouch = false;
	public static bool isTouchScreen = false;
	public static bool game_Pause = false;
	public static bool isHorseAnimatingJumporRearUp;
	public static bool isStandAnimRunning;
	public static  bool soundsEnabled = true;
	public static  int HorseId = 1;
	public static  int PonyId = 1;
	public static int MaxLevels = 10;
	/// <summary>
	/// True selects the Pony and PonyPivot tags; false selects Horse and HorsePivot.
	/// </summary>
	public static bool HorseSwitch = true;
	public static int ColliderCounter = 0;
	public static bool isFreeMode = false;
	public static int CrossHurdle = 0;
	public static int CarrotCountPony = 0;
	public static int CarrotCountHorse = 0;
	public static int TreeCount = 0;
	public static void reset() {
		isHorseMoving = false;
		isHorseAnimatingJumporRearUp = false;
		isStandAnimRunning = false;
		CarrotCountPony = 0;
		CarrotCountHorse = 0;
		HorseSwitch = true;
	}
}
