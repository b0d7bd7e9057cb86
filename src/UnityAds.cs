/*
 * Declares plain enums for ad size, orientation, position, gender, month and mockup style. None
 * has explicit values, so each member counts up from 0.
 */
using UnityEngine;

public enum AdSize
{
	BANNER,
	IAB_MRECT,
	IAB_BANNER,
	IAB_LEADERBOARD,
	SMART_BANNER
};

public enum AdOrientation
{
	HORIZONTAL,
	VERTICAL
};

public enum AdHorizontalPosition
{
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT
};

public enum AdVerticalPosition
{
	CENTER_VERTICAL,
	TOP,
	BOTTOM
};


public enum AdGender
{
	UNKNOWN,
	MALE,
	FEMALE
};

public enum AdMonth
{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
};

public enum AdMockupStyle
{
	DARK,
	LIGHT
};
