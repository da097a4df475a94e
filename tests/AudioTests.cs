/*
 * Checks the audio manager through the console lines captured by Play.Output: music, interface
 * sounds, a shared pool of effect sources, pausing, and sounds tied to a position or a transform.
 * Each test loads the Game scene first so that the manager and the scene's objects exist.
 */
using UnityEngine;
using Xunit;

public class AudioTests
{
	[Fact]
	public void MusicUiSoundsAndPause()
	{
		Play.Load("Game");
		string output = Play.Output(() =>
		{
			AudioManager.PlayMusic("GameMusic", 0.35f);
			AudioManager.PlayMusic("GameMusic", 0.35f, true);
			AudioManager.PlayMusic("MenuMusic");
			AudioManager.PlayUiSound("win");
			AudioManager.Pause();
		});
		// The second GameMusic call, even with its third argument true, prints no second
		// "GameMusic plays" line.
		Assert.Equal(1, Play.Count(output, "GameMusic plays"));
		Assert.Equal(1, Play.Count(output, "MenuMusic plays"));
		Assert.Equal(1, Play.Count(output, "win plays"));
		Assert.True(AudioListener.pause);
		AudioManager.Unpause();
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void EffectsShareEightSourcesAndUnknownNamesPlayNothing()
	{
		Play.Load("Game");
		string output = Play.Output(() =>
		{
			for (int i = 0; i < 9; i++)
				AudioManager.PlaySound("lose");
			AudioManager.PlaySound("nothing");
		});
		// Nine requests give eight lines because the ninth finds all eight sources busy.
		Assert.Equal(8, Play.Count(output, "lose plays"));
		// An unknown name prints itself in quotes and plays nothing, so the whole output holds
		// exactly eight " plays" lines.
		Assert.Contains("\"nothing\"", output);
		Assert.Equal(8, Play.Count(output, " plays"));

		// After 0.6 s of frames a source is free again.
		Engine.Frame(0.6f);
		Assert.Contains("lose plays", Play.Output(() => AudioManager.PlaySound("lose")));
	}

	[Fact]
	public void PositionalAndAttachedSoundsAreRemovedWhenDone()
	{
		Play.Load("Game");
		var stove = GameObject.Find("Stove");
		AudioManager.PlaySound("win", Vector3.zero);
		AudioManager.PlaySound("win", stove.transform, 2f);
		var looping = AudioManager.PlaySound("win", stove.transform);
		// The sound at a position shows a temporary "One shot audio" object.
		Assert.True(Play.Shown("One shot audio"));

		Engine.Frame(1f);
		// After one second that object is gone, and after 2.5 s in all the sound given 2 s is gone
		// too.
		Assert.False(Play.Shown("One shot audio"));
		Engine.Frame(1.5f);
		Assert.Same(looping, stove.GetComponent<AudioSource>());
		Assert.True(looping.isPlaying);
	}
}
