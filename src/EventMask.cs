/*
 * Map mask that also stores a course ID, set through SetCourseID.
 */
using UnityEngine;

public class EventMask : MapMask
{
	
	protected short mCourseID;

    public EventMask()
	{
	}
	
	public void SetCourseID(short a_courseID)
	{
		mCourseID = a_courseID;
	}
}
