/*
 * Names the twelve months zero-based, so JANUARY is 0 and DECEMBER 11.
 */
using UnityEngine;

public enum AndroidMonth {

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
}
