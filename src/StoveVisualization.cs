/*
 * Shows a stove's working and burning states with two particle systems. Each is started or stopped
 * only when its playing state differs, and an unassigned one is skipped.
 */
using UnityEngine;

public class StoveVisualization : InstrumentVisualization
{
	[SerializeField]
	private ParticleSystem workParticle;
	[SerializeField]
	private ParticleSystem burnParticle;
	
	public override void StartWork()
	{
		if (workParticle != null)
		{
			if (!workParticle.isPlaying)
				workParticle.Play();
		}
	}
	
	public override void EndWork()
	{
		if (workParticle != null)
		{
			if (workParticle.isPlaying)
				workParticle.Stop();
		}
	}
	
	public override void StartBurn()
	{
		if (burnParticle != null)
		{
			if (!burnParticle.isPlaying)
				burnParticle.Play();
		}
	}
	
	public override void EndBurn()
	{
		if (burnParticle != null)
		{
			if (burnParticle.isPlaying)
				burnParticle.Stop();
		}
	}
}
