using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the station visuals; each station overrides what it shows.
/// </summary>
public class InstrumentVisualization : MonoBehaviour
{
	public virtual void SyncSlots(List<string> slots)
	{
	}

	public virtual void StartWork()
	{
	}

	public virtual void EndWork()
	{
	}

	public virtual void StartBurn()
	{
	}

	public virtual void EndBurn()
	{
	}
}
