/*
 * Counts how many times the current pattern was finished, and writes or reads that count as a
 * four-byte integer inside the activity file.
 */
using UnityEngine;
using System;
using System.IO;

public class FinishKeeper : MonoBehaviour
{
	
	public int m_NumTimesFinished =0;
	
	
	void Start()
	{
	
	}
	
	
	void Update()
	{
	}
	
	
	public void DoFinish()
	{
		m_NumTimesFinished++;
	}
	
	
	public void ResetFinishes()
	{
		m_NumTimesFinished=0;
	}

	public void SaveFinishes(FileStream fileStream)
	{
		Debug.Log(m_NumTimesFinished + " Value ");
		
		byte[] a = System.BitConverter.GetBytes(m_NumTimesFinished);
		fileStream.Write(a,0,a.GetLength(0));

	}
	
	public void LoadFinishes(BinaryReader br)
	{
		m_NumTimesFinished=0;
		
		// Consumes exactly the four bytes SaveFinishes wrote, leaving the reader at the end.
		m_NumTimesFinished = System.BitConverter.ToInt32(br.ReadBytes(4),0);
	}
	
}
