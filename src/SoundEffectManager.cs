using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays and stops the game's sound effects by name. There is no audio device: a sound that plays
/// is written to the log as "Sound: name", and nothing plays while the profile has sound switched
/// off. A sound counts as playing from its start until it is stopped or the sounds are reset.
/// </summary>
public class SoundEffectManager {

	public const string MINIMAL_TILES_SOUND = "MinimalTilesSound";
	public const string LOW_FREE_TILE_SOUND = "LowFreeTileSound";

	/// <summary>
	/// Free rooms left on the board at which the warnings start: LowFreeTileSound at 3 or fewer,
	/// MinimalTilesSound instead at 1 or none.
	/// </summary>
	public const int LOW_FREE_TILES = 3;
	public const int MINIMAL_FREE_TILES = 1;

	private List<string> _playingSounds = new List<string>();

	private static SoundEffectManager instance;

	private SoundEffectManager() {
		Messenger.AddListener(Messages.HANDLE_RESET, handleReset);
	}

	public static SoundEffectManager Instance {
		get {
			if(instance == null) {
				instance = new SoundEffectManager();
			}
			return instance;
		}
	}

	public void playSoundByName(string soundName) {
		playSoundByNameWithPitch(soundName, 1.0f);
	}

	/// <summary>
	/// Plays with the pitch raised or lowered from normal by pitchOffset, e.g. -0.7 plays at 0.3.
	/// </summary>
	public void playSoundByName(string soundName, float pitchOffset) {
		playSoundByNameWithPitch(soundName, 1.0f + pitchOffset);
	}

	public void playSoundByName(string soundName, int priority, float volume) {
		play(soundName);
	}

	public void playSoundByNameWithPitch(string soundName, float pitch) {
		play(soundName);
	}

	public void stopSoundByName(string soundName) {
		_playingSounds.Remove(soundName);
	}

	private bool isPlaying(string soundName) {
		return _playingSounds.Contains(soundName);
	}

	/// <summary>
	/// Starts or stops the low free rooms warning for GameModel's count of free rooms; a warning
	/// already playing is not started again.
	/// </summary>
	public void checkTilesLeftSound() {
		int freeTiles = GameModel.Instance.numFreeTiles;

		if(freeTiles <= MINIMAL_FREE_TILES) {
			stopSoundByName(LOW_FREE_TILE_SOUND);
			if(!isPlaying(MINIMAL_TILES_SOUND)) {
				playSoundByName(MINIMAL_TILES_SOUND);
			}
		}
		else if(freeTiles <= LOW_FREE_TILES) {
			stopSoundByName(MINIMAL_TILES_SOUND);
			if(!isPlaying(LOW_FREE_TILE_SOUND)) {
				playSoundByName(LOW_FREE_TILE_SOUND);
			}
		}
		else {
			stopSoundByName(MINIMAL_TILES_SOUND);
			stopSoundByName(LOW_FREE_TILE_SOUND);
		}
	}

	/// <summary>
	/// Stops every sound, before a scene change or a level restart.
	/// </summary>
	public void handleReset() {
		_playingSounds.Clear();
	}

	private void play(string soundName) {
		if(!PlayerProfileModel.Instance.soundEnabled) {
			return;
		}
		if(!_playingSounds.Contains(soundName)) {
			_playingSounds.Add(soundName);
		}
		Debug.Log("Sound: " + soundName);
	}
}
