/*
 * Wraps an ArrayList of string arguments passed with state messages. Argments exposes the live
 * list, so callers clear and index it directly.
 */
using UnityEngine;
using System.Collections;

public class StateArgment
{
	private ArrayList m_aArgments;
	
	public StateArgment()
	{
		m_aArgments = new ArrayList();
	}
	
	public ArrayList Argments
	{
		get	{ return m_aArgments;}
	}
	
	public void AddArgment( string iArgment )
	{
		m_aArgments.Add(iArgment);
	}
}
