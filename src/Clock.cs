using UnityEngine;

/// <summary>
/// The puzzle clock the scenes share. It is not a MonoBehaviour: PaintScene calls Update every frame.
/// It counts up, or down from the duration, once StartCounting is called at the first input, and times
/// out when the duration has passed either way.
/// </summary>
public class Clock
{
	public enum ClockState { ResetState, CountingState, PausedState, StoppedState };
	public enum ClockDirection { UpDirection, DownDirection };

	private static Clock instance;

	private ClockState m_State = ClockState.ResetState;
	private ClockDirection m_Direction = ClockDirection.UpDirection;
	private float m_Duration;
	private float m_Elapsed;
	private bool m_bTimedOut;
	private bool m_bTimeOutAcknowledged;

	public static Clock Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Clock();
			}
			return instance;
		}
	}

	public ClockState GetClockState()
	{
		return m_State;
	}

	public void SetClockDirection(ClockDirection direction)
	{
		m_Direction = direction;
	}

	public void SetDuration(float seconds)
	{
		m_Duration = seconds;
	}

	public void StartCounting()
	{
		m_State = ClockState.CountingState;
	}

	public void Stop()
	{
		m_State = ClockState.StoppedState;
	}

	public void Reset()
	{
		m_State = ClockState.ResetState;
		m_Elapsed = 0;
		m_bTimedOut = false;
		m_bTimeOutAcknowledged = false;
	}

	/// <summary>
	/// The same button pauses and resumes, so this toggles.
	/// </summary>
	public void Pause()
	{
		if (m_State == ClockState.CountingState)
		{
			m_State = ClockState.PausedState;
		}
		else if (m_State == ClockState.PausedState)
		{
			m_State = ClockState.CountingState;
		}
	}

	public bool AllowPause()
	{
		return m_State == ClockState.CountingState || m_State == ClockState.PausedState;
	}

	public bool IsPaused()
	{
		return m_State == ClockState.PausedState;
	}

	public void Update()
	{
		if (m_State != ClockState.CountingState)
		{
			return;
		}
		m_Elapsed += Time.deltaTime;
		if (m_Duration > 0 && m_Elapsed >= m_Duration)
		{
			m_Elapsed = m_Duration;
			m_bTimedOut = true;
			m_State = ClockState.StoppedState;
		}
	}

	public bool IsTimedOut()
	{
		return m_bTimedOut;
	}

	public bool IsTimeOutAcknowledged()
	{
		return m_bTimeOutAcknowledged;
	}

	public void AcknowledgeTimeOut()
	{
		m_bTimeOutAcknowledged = true;
	}

	/// <summary>
	/// The seconds taken so far, whichever way the clock shows them.
	/// </summary>
	public int GetTime()
	{
		return (int)m_Elapsed;
	}

	/// <summary>
	/// What the clock shows: the time taken when counting up, the time left when counting down.
	/// </summary>
	public string GetTimeString()
	{
		return GetTimeFromSecondsString((m_Direction == ClockDirection.DownDirection) ? Mathf.CeilToInt(m_Duration - m_Elapsed) : (int)m_Elapsed);
	}

	/// <summary>
	/// Minutes and seconds, e.g. 75 gives "1:15".
	/// </summary>
	public static string GetTimeFromSecondsString(int seconds)
	{
		return (seconds / 60).ToString() + ":" + (seconds % 60).ToString("00");
	}
}
