/*
 * Shows the wash station's working and burning states with two particle systems, playing or
 * stopping each only when its state differs. Unlike the stove version, both fields must be
 * assigned.
 */
using UnityEngine;

public class WashVisualization : InstrumentVisualization
{
	[SerializeField]
	private ParticleSystem workParticle;
	[SerializeField]
	private ParticleSystem burnParticle;
	
	public override void StartWork()
	{
		if (!workParticle.isPlaying)
			workParticle.Play();
	}
	
	public override void EndWork()
	{
		if (workParticle.isPlaying)
			workParticle.Stop();
	}
	
	public override void StartBurn()
	{
		if (!burnParticle.isPlaying)
			burnParticle.Play();
	}
	
	public override void EndBurn()
	{
		if (burnParticle.isPlaying)
			burnParticle.Stop();
	}
}
