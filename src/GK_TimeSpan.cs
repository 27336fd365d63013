/*
 * Time spans valued opposite to listing: TODAY 0, ALL_TIME 2.
 */
using UnityEngine;

public enum GK_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
